/*
 * Spawns a bullet at the caster's right gun that follows the caster for the skill's CastTime,
 * through a FollowMoveAction whose source is the caster. Its attack is GetFinalValue over the
 * caster's attack value. Unlike the straight emitters, the bullet is added to the caster's
 * BulletComponent only after the effect's buffs and the caster's ATTACK_BEFORE buffs have been
 * applied to it.
 */
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_302 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            MoveComponent move = source.GetComponent<MoveComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();
            HeroModelComponent model = source.GetComponent<HeroModelComponent>();

            BulletEntity bullet = new BulletEntity(source, skill, effect);
            // Life equals the cast time rather than range over speed, so it matches the follow
            // action's duration set below.
            bullet.lifeTime = skill.skillConfig.CastTime;
            bullet.commit();
            bullet.GetComponent<AttributeComponent>().attack.roleValue = GetFinalValue(attr.attackValue, effect, skill.level);

            MoveComponent bullet_move = bullet.GetComponent<MoveComponent>();
            bullet_move.pos = model.rightGunPos;
            bullet_move.forward = move.forward;
            bullet_move.commit();

            // The caster is the entity followed. The bullet's forward is copied from the caster
            // but never multiplied by a speed.
            bullet.GetAction<FollowMoveAction>().source = source;
            bullet.GetAction<FollowMoveAction>().duration = skill.skillConfig.CastTime;
            bullet.GetAction<FollowMoveAction>().isComplete = false;
            bullet.AddAction(bullet.GetAction<FollowMoveAction>());
            GetBuffByEffect(source, bullet, skill,  effect);
            for (int i = 0; i < buffs.buffs.Count; i++)
            {
                if (buffs.buffs[i].config.Occasion == ExecuteTime.ATTACK_BEFORE)
                {
                    SkillExecutor.ExecuteBuff(source, bullet, buffs.buffs[i]);
                }
            }
            
            bullets.addBullet(bullet);
            bullets.commit();
     
        }

        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {

        }

        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {

        }
    }
}
