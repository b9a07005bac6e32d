/*
 * Attaches each buff listed in the effect to the target, using its own GetBuffByEffect that
 * filters before adding. Skill casts and buff triggers both reach it after ValidTarget, and a
 * bullet source is swapped for its owner. The filter skips debuffs on an invincible target and any
 * buff the target already holds for the same skill and id.
 */
using System;
using System.Collections.Generic;

namespace Bs
{
    public class Modifier_Effect_1002 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;

            GetBuffByEffect(source, target, skill,  effect);
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            if (source is BulletEntity)
            {
                BulletEntity bullet = source as BulletEntity;
                BaseEntity owner = bullet.source;
                GetBuffByEffect(owner, target, skill, effect);                
            }
            else
            {
                GetBuffByEffect(source, target, skill, effect);
            }        
        }     

        protected override List<BuffInfo> GetBuffByEffect(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {
            List<BuffInfo> buffs = new List<BuffInfo>();
            BuffComponent the_buff = target.GetComponent<BuffComponent>();
            RoleStatusComponent model = target.GetComponent<RoleStatusComponent>();
            // Returns null, not an empty list, when the target has no BuffComponent or is dead. A
            // target without RoleStatusComponent is treated as alive and not invincible.
            if (null == the_buff || (null != model && model.isDead))
            {
                return null;
            }

            for (int i = 0; i < effect.Buff.Count; i++)
            {
                BuffConfig buff_config = skill.GetBuffConfigById(effect.Buff[i]);
                if (buff_config.Type == BuffType.Defbuff && model != null && model.invincible > 0)
                {
                    continue;
                }
                // An existing buff with the same skill and id is neither stacked nor refreshed.
                if (the_buff.HasBuffBySkill(skill,effect.Buff[i]))
                {
                    continue;
                }
                BuffInfo buff = new BuffInfo();
                buff.source = source;
                buff.target = target;
                buff.skill = skill;
                buff.skill.skillConfig = skill.skillConfig;
                buff.skill.effects = skill.effects;
                buff.skill.buffConfigs = skill.buffConfigs;
                buff.skill.projectileConfigs = skill.projectileConfigs;
                buff.config = buff_config;
                for (int j=0;j<buff.config.Effect.Count;j++)
                {
                    buff.effectConfig.Add(skill.GetEffectConfigById(buff.config.Effect[j]));
                }
                // A configured Time of 0 means the buff never runs out by time: it gets
                // float.MaxValue.
                buff.time = buff.config.Time == 0 ? float.MaxValue : buff.config.Time;
                buff.interval = buff.config.Interval;
                buff.commit();
                the_buff.AddBuff(buff);
                the_buff.commit();
                // The returned list holds only the buffs actually added, and is empty when every
                // one was skipped.
                buffs.Add(buff);
            }
            return buffs;

        }
    }
}
