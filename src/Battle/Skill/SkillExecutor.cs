/*
 * Maps each numeric effect type to one shared BaseEffect instance, made by reflection on first use
 * and cached, and sends casts, buff runs and buff removals to it. A cast walks the skill's effect
 * ids and picks targets by Target; a buff run or removal walks the effect configs its BuffInfo
 * carries.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Runs effects through their classes: EffectConfig.Type n names Bs.Emitter_Effect_n or
/// Bs.Modifier_Effect_n.
/// </summary>
public static class SkillExecutor
{
    /// <summary>
    /// One instance per type for the whole run, so per-buff state such as BaseEffect's kept buff
    /// amounts is shared by all entities and skills.
    /// </summary>
    private static Dictionary<int, BaseEffect> effects = new Dictionary<int, BaseEffect>();

    public static BaseEffect GetEffect(int type)
    {
        BaseEffect effect;
        if (!effects.TryGetValue(type, out effect))
        {
            // Type.GetType with a bare namespace-qualified name searches only the calling assembly
            // and the core library; an Emitter class wins when both names exist.
            Type effectType = Type.GetType("Bs.Emitter_Effect_" + type) ?? Type.GetType("Bs.Modifier_Effect_" + type);
            effect = (BaseEffect)Activator.CreateInstance(effectType);
            effects[type] = effect;
        }
        return effect;
    }

    /// <summary>
    /// Casts the skill: each of its effects runs on the caster (Target 0) or on each skill target
    /// (Target 1).
    /// </summary>
    public static void ExecuteSkill(BaseEntity source, SkillInfo skill)
    {
        foreach (int id in skill.skillConfig.Effects)
        {
            EffectConfig effect = skill.GetEffectConfigById(id);
            if (effect.Target == EffectConfig.TARGET_ENEMY)
            {
                // ToArray copies the targets, so an effect that changes skillTarget does not break
                // this loop.
                foreach (BaseEntity target in skill.skillTarget.ToArray())
                {
                    ExecuteSkill(source, target, skill, effect);
                }
            }
            else
            {
                ExecuteSkill(source, source, skill, effect);
            }
        }
    }

    public static void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
    {
        GetEffect(effect.Type).ExecuteSkill(source, target, skill, effect);
    }

    public static void ExecuteBuff(BaseEntity source, BaseEntity target, BuffInfo buff)
    {
        foreach (EffectConfig effect in buff.effectConfig)
        {
            GetEffect(effect.Type).ExecuteBuff(source, target, buff.skill, effect);
        }
    }

    public static void RemoveBuff(BaseEntity source, BaseEntity target, BuffInfo buff)
    {
        foreach (EffectConfig effect in buff.effectConfig)
        {
            GetEffect(effect.Type).RemoveBuff(source, target, buff.skill, effect);
        }
    }
}
