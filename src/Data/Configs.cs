/*
 * Row types for the general tables, filled by Json.NET through ConfigData.ReadTable; a row that
 * omits a list field keeps its empty list.
 */
using System.Collections.Generic;

public class ItemConfig
{
    public int ID;
    public ItemType Type;
    public string Icon;
    public List<int> Param = new List<int>();
    public int Quality;
    public int Fight;
    public EquipType EquipType;
    public CareerType Career;
    public int WeaponType;
    public List<int> AttrTypes = new List<int>();
    public List<float> AttrValues = new List<float>();
}

public class RoleConfig
{
    public int ID;
    public string Name;
    public string Desc;
    public string Icon;
    public int Quality;
    public CareerType Career;
    public List<int> UnlockCondition = new List<int>();
    public int ConditionValue;
    public int Vedio;
    public string Body;
    public string Head;
    /// <summary>
    /// Skill config ids; SkillUtils.InitRoleSkills and battle entity creation give each one at
    /// level 1.
    /// </summary>
    public List<string> Skills = new List<string>();
    public List<float> Attributes = new List<float>();
    /// <summary>
    /// Key into weaponConfigs, which sets the weapon on the battle entity's hero model.
    /// </summary>
    public int WeaponType;
}

public class BoxConfig : IWeight
{
    public int ItemId;
    public int ItemNum;
    public int Level;
    public int Quality;
    /// <summary>
    /// A property, as IWeight requires, unlike the plain fields around it.
    /// </summary>
    public int Weight { get; set; }
    public List<int> LevelRange = new List<int>();
}

public class PlayerExpConfig
{
    public int ID;
    public int Exp;
    public List<int> LevelReward = new List<int>();
    public List<int> LevelRewardNums = new List<int>();
    public List<int> VedioRewards = new List<int>();
    public List<int> VedioRewardNums = new List<int>();
}

public class SignConfig
{
    public List<int> Items = new List<int>();
    public List<int> Nums = new List<int>();
    public string Icon;
    public string Tips;
    public string TipsBack;
    public string Effect;
    public string SignedIcon;
    public string SignedTips;
    public string SignedTipsBack;
    public string SignedEffect;
}

public class TipsConfig
{
    public string Tips;
}

public class BossRankConfig
{
    public int ItemId;
}

public class TrialConfig
{
    public int RoleId;
}

public class DanConfig
{
    public int ID;
    public int Star;
    public string Icon;
    public string Name;
}

public class ShopConfig
{
    public CurrencyType Currency;
}

public class RankConfig
{
}
