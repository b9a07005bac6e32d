/*
 * Declares enums with explicit integer values, so casts such as (EquipType)pos or
 * (int)ROLE_STATU.UNLOCK depend on these exact numbers.
 */
namespace Logic.Battle.Data
{
    public enum ItemType
    {
        Coin = 1,
        Diamond = 2,
        Chest = 3,
        Equip = 4,
        Boss_Ticket = 5,
        Prop = 6
    }
}

public enum CurrencyType
{
    Free = 1,
    Vedio = 2,
    Coin = 3,
    Diamond = 4
}

public enum CareerType
{
    Warrior = 1,
    Archer = 2,
    Wizard = 3
}

public enum ROLE_STATU
{
    /// <summary>
    /// 0 is the default of an int field, so a role whose status was never set reads as LOCK.
    /// </summary>
    LOCK = 0,
    COLLECTED = 1,
    UNLOCK = 2,
    UNLOCK_USE = 3
}

public enum UNLOCK_COND
{
    LEVEL = 1,
    SIGN = 2,
    FRAGMENT = 3
}

public enum OrderState
{
    Delivery = 1,
    Complete = 2
}

public enum EquipType
{
    Weapon = 0,
    Helm = 1,
    Clothes = 2,
    Shoes = 3,
    Jewelry = 4
}

public enum RewardType
{
    DISCARD = 2
}

public enum RankType
{
    Day = 0
}
