/*
 * Places a stationary bullet at the skill's target point that holds position through a
 * KeepPosAction for the projectile config's Time. Its attack is the caster's raw attackValue,
 * without GetFinalValue scaling. After the bullet is registered with the caster, the effect's
 * buffs and the caster's ATTACK_BEFORE buffs are applied to it.
 */
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_304 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            MoveComponent move = source.GetComponent<MoveComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();

            BulletEntity bullet = new BulletEntity(source, skill, effect);
            // Life comes from the projectile's own Time, so range and speed play no part here.
            bullet.lifeTime = bullet.config.Time;
            bullet.commit();
            bullet.GetComponent<AttributeComponent>().attack.roleValue = attr.attackValue;
            MoveComponent bullet_move= bullet.GetComponent<MoveComponent>();
            bullet_move.forward = move.forward;
            // Spawning at targetPoint rather than at the gun puts the bullet where the skill was
            // aimed. Forward is still copied from the caster.
            bullet_move.pos = skill.targetPoint;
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
        }

        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {

        }
        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
     
        }
    }
}
