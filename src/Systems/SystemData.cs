/// <summary>
/// Tab the hero-and-gear screen opens on: 0 heroes, 1 gear.
/// </summary>
public class RoleAndEquipData : IData
{
    public int initIndex;

    public RoleAndEquipData(int initIndex)
    {
        this.initIndex = initIndex;
    }
}

public class WeaponSkinSystemData : IData
{
    public int defaultWeaponType;
}

public class RoleOrWeapSkinTrialData : IData
{
    public BattleType battleType;
    public BattleModelType battleModelType;

    public RoleOrWeapSkinTrialData(TrialConfig trialConfig, BattleType battleType, BattleModelType battleModelType)
    {
        this.battleType = battleType;
        this.battleModelType = battleModelType;
    }
}

public class SkillTrialData : IData
{
    public BattleType battleType;
    public BattleModelType battleModelType;

    public SkillTrialData(BattleType battleType, BattleModelType battleModelType)
    {
        this.battleType = battleType;
        this.battleModelType = battleModelType;
    }
}

public class BattleModelData : IData
{
    public BattleModelData(GameApp app, BattleType battleType)
    {
    }
}
