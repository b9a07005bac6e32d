namespace Logic.Battle.Data
{
    public enum BattleType
    {
        PvP,
        Boss
    }

    public enum BattleModelType
    {
        Primary
    }
}

/// <summary>
/// Numbered as BattleType, so the two compare as ints: PVE is the boss battle.
/// </summary>
public enum BATTLE_TYPE
{
    PVE = 1
}

/// <summary>
/// Defeat and every state after it mean the battle is over.
/// </summary>
public enum BattleState
{
    Ready,
    Fighting,
    Defeat,
    Victory
}

public enum CastType
{
    ACTIVE = 1,
    PASSIVE = 2
}

/// <summary>
/// normal: the normal attack (sped up by attack speed); common: any other skill.
/// </summary>
public enum SkillType
{
    normal = 0,
    common = 1
}

/// <summary>
/// When a buff's effects run: ADD when the buff is added (undone when it goes), ATTACK_BEFORE on each
/// bullet its owner fires, INTERVAL every Interval seconds.
/// </summary>
public enum ExecuteTime
{
    ADD = 1,
    ATTACK_BEFORE = 2,
    INTERVAL = 3
}

public enum BuffType
{
    Buff = 1,
    Defbuff = 2
}

public enum BuffEffectType
{
    Attack = 1,
    Attribute = 2,
    Status = 3
}

/// <summary>
/// Bits of ProjectileConfig.ProjectileType; BULLET marks the projectiles shown with a warning.
/// </summary>
public enum ProjectileType
{
    NORMAL = 1,
    BULLET = 2
}

/// <summary>
/// Bits of ProjectileConfig.BulletDisappearType.
/// </summary>
public enum BulletDisappearType
{
    HitTarget = 1
}

public enum DamageType
{
    Normal
}

/// <summary>
/// Every name but None is an Animator trigger.
/// </summary>
public enum MotionState
{
    None,
    Stand,
    Run,
    Attack,
    Skill,
    Die
}

public enum ModelRotationType
{
    y
}
