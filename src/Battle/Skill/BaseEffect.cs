using System.Collections.Generic;

/// <summary>
/// Base of the effect classes in Bs; effects hold no state, so one instance serves all.
/// </summary>
public class BaseEffect
{
    public virtual void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
    {
    }

    public virtual void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
    {
    }

    public virtual void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
    {
    }

    /// <summary>
    /// A living target on the side the effect is for (Target: 0 the source's camp, 1 another
    /// camp); stun does not take on a stun-immune target.
    /// </summary>
    protected bool ValidTarget(BaseEntity source, BaseEntity target, EffectConfig effect)
    {
        RoleStatusComponent status = target.GetComponent<RoleStatusComponent>();
        if (status != null && status.isDead)
        {
            return false;
        }

        if (effect.Type == 102 && status != null && status.immuneStun > 0)
        {
            return false;
        }

        CampElementComponent sourceCamp = source.GetComponent<CampElementComponent>();
        CampElementComponent targetCamp = target.GetComponent<CampElementComponent>();
        bool sameCamp = sourceCamp == targetCamp || (sourceCamp != null && targetCamp != null && sourceCamp.Camp == targetCamp.Camp);

        return effect.Target == EffectConfig.TARGET_ENEMY ? !sameCamp && targetCamp != null : sameCamp;
    }

    /// <summary>
    /// The effect's percentage of baseValue: Value + LevelValue per level above 1, e.g. 100 attack
    /// with Value 20 and LevelValue 5 at level 3 gives 30.
    /// </summary>
    protected float GetFinalValue(float baseValue, EffectConfig effect, int level)
    {
        return baseValue * (effect.Value + effect.LevelValue * (level - 1)) / 100f;
    }

    /// <summary>
    /// Adds the effect's buffs to the target and returns them (null when the target is dead). A
    /// buff the target already has from this skill is refreshed; a debuff does not take on a
    /// target immune to debuffs.
    /// </summary>
    protected virtual List<BuffInfo> GetBuffByEffect(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
    {
        BuffComponent buffComponent = target.GetComponent<BuffComponent>();
        RoleStatusComponent status = target.GetComponent<RoleStatusComponent>();
        if (status != null && status.isDead)
        {
            return null;
        }

        List<BuffInfo> buffs = new List<BuffInfo>();
        for (int i = 0; i < effect.Buff.Count; i++)
        {
            int buffId = effect.Buff[i];
            BuffConfig config = skill.GetBuffConfigById(buffId);
            if (config.Type == BuffType.Defbuff && status != null && status.immuneDeBuff > 0)
            {
                continue;
            }

            float time = config.Time == 0 ? float.MaxValue : config.Time;
            BuffInfo buff = buffComponent.buffs.Find(b => b.skill == skill && b.config.ID == buffId);
            if (buff != null)
            {
                buff.time = time;
                buffs.Add(buff);
                continue;
            }

            buff = new BuffInfo();
            buff.source = source;
            buff.target = target;
            buff.skill = skill;
            buff.config = config;
            for (int j = 0; j < config.Effect.Count; j++)
            {
                buff.effectConfig.Add(skill.GetEffectConfigById(config.Effect[j]));
            }
            buff.time = time;
            buff.interval = config.Interval;
            buffComponent.AddBuff(buff);
            buffs.Add(buff);
        }
        return buffs;
    }
}
