/*
 * Spawns a bullet at the caster's right gun, facing where the caster faces, and drives it with a
 * StretchMoveAction for the projectile config's Time. The attack value is copied from the caster
 * unscaled. The bullet is added to the caster's BulletComponent before the effect's buffs and the
 * caster's ATTACK_BEFORE buffs are applied to it.
 */
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_305 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            MoveComponent move = source.GetComponent<MoveComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();
            HeroModelComponent model = source.GetComponent<HeroModelComponent>();

            BulletEntity bullet = new BulletEntity(source, skill, effect);
            bullet.lifeTime = bullet.config.Time;
            bullet.commit();
            bullet.GetComponent<AttributeComponent>().attack.roleValue = attr.attackValue;
            MoveComponent bullet_move= bullet.GetComponent<MoveComponent>();
            // Forward is the caster's facing as-is, with no speed multiplier, unlike the
            // straight-flying emitters.
            bullet_move.forward = move.forward;
            bullet_move.pos = model.rightGunPos;
            bullet_move.commit();
            bullet.commit();
            bullets.addBullet(bullet);
            bullets.commit();

            // The stretch lasts exactly lifeTime, keeping the action and the bullet's life in
            // step.
            bullet.GetAction<StretchMoveAction>().isComplete = false;
            bullet.GetAction<StretchMoveAction>().duration = bullet.lifeTime;
            bullet.AddAction(bullet.GetAction<StretchMoveAction>());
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

        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {

        }
    }
}
