/*
 * Holds one owned skill's state and the configs SkillUtils gathered for it, so effects look up
 * effect, buff and projectile rows by id from the skill alone.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill an entity owns: its level, cooldown, aim, and the configs its effects need.
/// </summary>
public class SkillInfo : IData
{
    public const string SKILL_INTERRUPT = "skill-interrupt";

    public string id;
    public int level;

    /// <summary>
    /// Seconds of cooldown left.
    /// </summary>
    public float CD;

    public SkillConfig skillConfig;

    public Dictionary<int, EffectConfig> effects = new Dictionary<int, EffectConfig>();
    public Dictionary<int, BuffConfig> buffConfigs = new Dictionary<int, BuffConfig>();
    public Dictionary<int, ProjectileConfig> projectileConfigs = new Dictionary<int, ProjectileConfig>();

    public Vector3 targetPoint;
    /// <summary>
    /// Read by SkillExecutor.ExecuteSkill: each Target 1 effect runs once per entity in this list.
    /// </summary>
    public List<BaseEntity> skillTarget = new List<BaseEntity>();

    public SkillInfo(string id, int level)
    {
        this.id = id;
        this.level = level;
    }

    /// <summary>
    /// Null when the id is not among the configs gathered for this skill; the buff and projectile
    /// lookups below behave the same.
    /// </summary>
    public EffectConfig GetEffectConfigById(int id)
    {
        EffectConfig config;
        effects.TryGetValue(id, out config);
        return config;
    }

    public BuffConfig GetBuffConfigById(int id)
    {
        BuffConfig config;
        buffConfigs.TryGetValue(id, out config);
        return config;
    }

    public ProjectileConfig GetProjectileConfigById(int id)
    {
        ProjectileConfig config;
        projectileConfigs.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Raises SKILL_INTERRUPT through changeProperty, as AccountInfo.ChangeStatus does for its own
    /// key.
    /// </summary>
    public void SkillBeInterrupt()
    {
        changeProperty(SKILL_INTERRUPT);
    }
}
