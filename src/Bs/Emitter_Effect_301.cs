/*
 * Fires a straight-flying bullet from the caster's right gun along the caster's current facing.
 * The bullet lives for skill range divided by bullet speed. Its attack comes from GetFinalValue
 * over the caster's attack value, and a DirectionMoveAction drives it for its whole life. The
 * bullet is registered with the caster's BulletComponent first. GetBuffByEffect then runs with the
 * bullet as target, and finally each ATTACK_BEFORE buff of the caster runs against it.
 */
using System;
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_301 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            MoveComponent move = source.GetComponent<MoveComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();
            HeroModelComponent model = source.GetComponent<HeroModelComponent>();

            BulletEntity bullet = new BulletEntity(source, skill, effect);
            // Example: Range 10 and Speed 5 give a lifeTime of 2.
            bullet.lifeTime = skill.skillConfig.Range / bullet.config.Speed;
            bullet.commit();
            bullet.GetComponent<AttributeComponent>().attack.roleValue = GetFinalValue(attr.attackValue, effect, skill.level);
            MoveComponent bullet_move= bullet.GetComponent<MoveComponent>();
            bullet_move.forward = move.forward;
            // Normal attacks also scale by attack speed: Speed 5 with attackSpeedValue 1.2
            // multiplies forward by 6. Other skill types multiply by Speed alone.
            if(skill.skillConfig.SkillType== SkillType.normal)
            {
                bullet_move.forward *= bullet.config.Speed * attr.attackSpeedValue;
            }
            else
            {
                bullet_move.forward *= bullet.config.Speed;
            }
            bullet_move.pos = model.rightGunPos;
            bullet_move.commit();
            bullets.addBullet(bullet);
            bullets.commit();

            bullet.GetAction<DirectionMoveAction>().isComplete = false;
            bullet.GetAction<DirectionMoveAction>().duration = bullet.lifeTime;
            bullet.AddAction(bullet.GetAction<DirectionMoveAction>());
            GetBuffByEffect(source, bullet, skill,  effect);    
            // Only the caster's buffs whose Occasion is ATTACK_BEFORE run, each once, with the
            // bullet as their target.
            for (int i = 0; i < buffs.buffs.Count; i++)
            {
                if (buffs.buffs[i].config.Occasion == ExecuteTime.ATTACK_BEFORE)
                {
                    SkillExecutor.ExecuteBuff(source, bullet, buffs.buffs[i]);
                }
            }
        }

        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {

        }
       
        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {

        }
    }
}
