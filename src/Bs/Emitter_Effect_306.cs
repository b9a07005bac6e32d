/*
 * Drops a stationary bullet at a random point around the skill's target point. It does so both
 * when the skill is cast and when a buff carrying this effect fires, since both entry points
 * forward to ExecuteToTarget. The bullet holds position for the projectile config's Time and
 * carries the caster's unscaled attack. Effect buffs and the caster's ATTACK_BEFORE buffs are
 * applied first. Then, if the projectile type has the BULLET bit, a sector warning built from the
 * bullet's Attack-type buff goes to the caster's WarnComponent.
 */
using System;
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_306 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            ExecuteToTarget(source, target, skill,effect);
        }

        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {
            ExecuteToTarget(source, target, skill, effect);
        }

        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            MoveComponent move = source.GetComponent<MoveComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();

            BulletEntity bullet = new BulletEntity(source, skill, effect);
            bullet.lifeTime = bullet.config.Time;
            bullet.commit();
            bullet.GetComponent<AttributeComponent>().attack.roleValue = attr.attackValue;
            MoveComponent bullet_move= bullet.GetComponent<MoveComponent>();
            bullet_move.forward = move.forward;
            // The drop point comes from Utils.GetRandomPointInRange around targetPoint with bounds
            // 0 and the skill Range, so repeated casts at one aim point can land in different
            // places.
            bullet_move.pos = Utils.GetRandomPointInRange(skill.targetPoint, 0, skill.skillConfig.Range);
            bullet_move.commit();
            bullet.commit();
            bullets.addBullet(bullet);
            bullets.commit();

            bullet.GetAction<KeepPosAction>().isComplete = false;
            bullet.GetAction<KeepPosAction>().duration = bullet.lifeTime;
            bullet.AddAction(bullet.GetAction<KeepPosAction>());
            GetBuffByEffect(source, bullet, skill,  effect);            
            for (int i = 0; i < buffs.buffs.Count; i++)
            {
                if (buffs.buffs[i].config.Occasion == ExecuteTime.ATTACK_BEFORE)
                {
                    SkillExecutor.ExecuteBuff(source, bullet, buffs.buffs[i]);
                }
            }
            // The BULLET bit of ProjectileType turns on a warning area. It is checked after buffs are
            // attached because the area shape comes from the bullet's Attack-type buff.
            if((bullet.config.ProjectileType & (int)ProjectileType.BULLET)>0)
            {
                WarnComponent warn = source.GetComponent<WarnComponent>();
                //可显示扇形警示区域
                BuffInfo buff = bullet.GetComponent<BuffComponent>().GetBuffBySkillAndType(skill,BuffEffectType.Attack);
                FrontSectorInfo indicateInfo = new FrontSectorInfo();
                // The sector is centred on the bullet's random drop point, not on targetPoint. It
                // opens along the caster's facing, with the buff's Range as radius and its Angle
                // as width.
                indicateInfo.SetData(bullet_move.pos,buff.config.Range, move.forward, buff.config.Angle);//根据技能配置的警示范围参数设置警示信息
                bullet.indicateInfo = indicateInfo;
                warn.addCastNoProperty(bullet);//警示显示
                warn.commit();
            }
        }

    }
}
