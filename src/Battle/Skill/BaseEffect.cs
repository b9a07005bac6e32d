using System.Collections.Generic;

/// <summary>
/// Base of the effect classes in Bs; one instance serves all, keeping only what each ADD buff added.
/// </summary>
public class BaseEffect
{
    private Dictionary<(BaseEntity, SkillInfo, EffectConfig), float> buffAmounts = new Dictionary<(BaseEntity, SkillInfo, EffectConfig), float>();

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
    /// Notes the amount a buff adds to its target and returns it, so that removal takes off the same
    /// amount even when the base it was scaled from or the skill level has changed since.
    /// </summary>
    protected float KeepBuffAmount(BaseEntity target, SkillInfo skill, EffectConfig effect, float amount)
    {
        float kept;
        buffAmounts.TryGetValue((target, skill, effect), out kept);
        buffAmounts[(target, skill, effect)] = kept + amount;
        return amount;
    }

    /// <summary>
    /// The amount the buff added to its target (0 when it added none), forgotten once taken.
    /// </summary>
    protected float TakeBuffAmount(BaseEntity target, SkillInfo skill, EffectConfig effect)
    {
        float amount;
        buffAmounts.Remove((target, skill, effect), out amount);
        return amount;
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
