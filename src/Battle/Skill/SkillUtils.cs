/// <summary>
/// Builds SkillInfos from the config tables.
/// </summary>
public static class SkillUtils
{
    /// <summary>
    /// The skill gets all its configs here, so its effects can find every row they need without
    /// reaching the config tables.
    /// </summary>
    public static SkillInfo InitSkill(GameApp app, string configId, int level, SkillConfig config)
    {
        SkillInfo skill = new SkillInfo(configId, level);
        skill.skillConfig = config;
        InitSkillEffects(app, skill);
        return skill;
    }

    /// <summary>
    /// Gathers every effect, buff and projectile config the skill reaches, through buffs of buffs.
    /// </summary>
    public static void InitSkillEffects(GameApp app, SkillInfo skill)
    {
        foreach (int effectId in skill.skillConfig.Effects)
        {
            AddEffect(app.configData, skill, effectId);
        }
    }

    private static void AddEffect(ConfigData configData, SkillInfo skill, int effectId)
    {
        // Stops repeats and cycles: the effect is stored before its buffs are walked, so a buff
        // that lists this effect again returns here.
        if (skill.effects.ContainsKey(effectId))
        {
            return;
        }

        // A missing id throws KeyNotFoundException; the same holds for the projectile, buff and
        // skill lookups below.
        EffectConfig effect = configData.effectConfigs[effectId];
        skill.effects[effectId] = effect;

        if (effect.ProjectoleId != 0)
        {
            skill.projectileConfigs[effect.ProjectoleId] = configData.projectileConfigs[effect.ProjectoleId];
        }

        foreach (int buffId in effect.Buff)
        {
            // A buff already gathered has had its effects walked, so it is skipped. E.g. effect 10
            // with buff 5, whose effect 11 also lists buff 5, ends with effects {10, 11} and buffs
            // {5}.
            if (skill.buffConfigs.ContainsKey(buffId))
            {
                continue;
            }

            BuffConfig buff = configData.buffConfigs[buffId];
            skill.buffConfigs[buffId] = buff;
            foreach (int id in buff.Effect)
            {
                AddEffect(configData, skill, id);
            }
        }
    }

    /// <summary>
    /// Gives the role its config's skills (RoleConfig.Skills) at level 1.
    /// </summary>
    public static void InitRoleSkills(GameApp app, RoleInfo info)
    {
        SkillComponent skillComponent = info.GetComponent<SkillComponent>();
        foreach (string id in info.config.Skills)
        {
            skillComponent.AddSkill(InitSkill(app, id, 1, app.configData.skillConfigs[id]));
        }
    }
}
