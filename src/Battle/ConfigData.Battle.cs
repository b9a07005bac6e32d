/*
 * Loads the battle tables into dictionaries keyed by id, reading each by name through ReadTable.
 * Skill configs use string ids and the rest use int ids. As a partial method, LoadBattle has an
 * effect only if another part of ConfigData declares and calls it.
 */
using System.Collections.Generic;

public partial class ConfigData
{
    public Dictionary<string, SkillConfig> skillConfigs;
    public Dictionary<int, EffectConfig> effectConfigs;
    public Dictionary<int, BuffConfig> buffConfigs;
    public Dictionary<int, ProjectileConfig> projectileConfigs;
    public Dictionary<int, AIConfig> aiConfigs;
    public Dictionary<int, WeaponConfig> weaponConfigs;

    partial void LoadBattle()
    {
        skillConfigs = ReadTable<Dictionary<string, SkillConfig>>("skillConfigs");
        effectConfigs = ReadTable<Dictionary<int, EffectConfig>>("effectConfigs");
        buffConfigs = ReadTable<Dictionary<int, BuffConfig>>("buffConfigs");
        projectileConfigs = ReadTable<Dictionary<int, ProjectileConfig>>("projectileConfigs");
        aiConfigs = ReadTable<Dictionary<int, AIConfig>>("aiConfigs");
        weaponConfigs = ReadTable<Dictionary<int, WeaponConfig>>("weaponConfigs");
    }
}
