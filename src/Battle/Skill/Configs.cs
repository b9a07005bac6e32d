using System.Collections.Generic;

/// <summary>
/// Row of skillConfigs. Times are seconds; Effects are effect ids run when the skill is cast (or,
/// for a passive skill, when attributes are refreshed).
/// </summary>
public class SkillConfig : IWeight
{
    public string ID;
    public string Name;
    public string Icon;
    public int Weight { get; set; }
    public int MaxLevel;
    public CastType CastType;
    public SkillType SkillType;
    public float Range;
    public float PreCastTime;
    public float CastTime;
    public float SpasticityTime;
    public float CD;
    public List<int> Effects = new List<int>();
}

/// <summary>
/// Row of effectConfigs. Type names the effect class (301 = Bs.Emitter_Effect_301,
/// 1 = Bs.Modifier_Effect_1). Target: 0 = the caster's side, 1 = enemies. Value is a percentage,
/// plus LevelValue per skill level above 1. ProjectoleId (0 = none) and Buff are ids in the other
/// tables.
/// </summary>
public class EffectConfig
{
    public const int TARGET_ENEMY = 1;

    public int Type;
    public int Target;
    public float Value;
    public float LevelValue;
    public int ProjectoleId;
    public List<int> Buff = new List<int>();
}

/// <summary>
/// Row of buffConfigs. Time 0 = never expires; Effect are effect ids; Range and Angle shape the
/// warning sector of an Attack buff.
/// </summary>
public class BuffConfig
{
    public int ID;
    public BuffType Type;
    public BuffEffectType EffectType;
    public ExecuteTime Occasion;
    public float Time;
    public float Interval;
    public float Range;
    public float Angle;
    public List<int> Effect = new List<int>();
}

/// <summary>
/// Row of projectileConfigs. Res and BlastFX are "null" for none. ProjectileType and
/// BulletDisappearType are bit sets (ProjectileType, BulletDisappearType).
/// </summary>
public class ProjectileConfig
{
    public string Res;
    public float Speed;
    public float Time;
    public float RotateAngle;
    public float MaxLength;
    public int ProjectileType;
    public int BulletDisappearType;
    public string BlastFX;
}

/// <summary>
/// Row of weaponConfigs, keyed by weapon type.
/// </summary>
public class WeaponConfig
{
    public string Res;
    public int MotionType;
    public int WeaponType;
}
