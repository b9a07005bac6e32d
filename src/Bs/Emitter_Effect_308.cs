/*
 * Lobs a bullet from the caster's right gun along a curve toward the skill's aim point. Horizontal
 * velocity is the flattened aim direction times bullet speed, and a CurveMoveAction adds an upward
 * start speed sized to the flight time. For projectile type 3, flight time is distance to the
 * first target over speed, or MaxLength over speed when there is no target; other types keep
 * lifeTime. Effect buffs and the caster's ATTACK_BEFORE buffs are applied after the curve is
 * queued.
 */
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_308 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();
            HeroModelComponent model = source.GetComponent<HeroModelComponent>();
            BulletEntity bullet = new BulletEntity(source, skill, effect);
            // Only type 3 takes its life from config Time; this is an exact value match, not a bit
            // test.
            if (bullet.config.ProjectileType == 3)
            {
                bullet.lifeTime = bullet.config.Time;
            }
            bullet.GetComponent<AttributeComponent>().attack.roleValue = GetFinalValue(attr.attackValue, effect, skill.level);
            MoveComponent bullet_move = bullet.GetComponent<MoveComponent>();
            Vector3 dir = getDirection(source, skill);            
            bullet_move.forward = dir * bullet.config.Speed;
            bullet_move.pos = model.rightGunPos;
            bullet_move.commit();
            bullets.addBullet(bullet);
            bullets.commit();

            CurveMoveAction curve = bullet.GetAction<CurveMoveAction>();
            curve.isComplete = false;
            curve.duration = bullet.lifeTime;
            if (skill.skillTarget.Count > 0)
            {
                if (bullet.config.ProjectileType == 3)
                {
                    // Example: a target 12 away at Speed 6 gives a duration of 2, and horizontal
                    // travel at 6 per unit covers the 12 in that time.
                    curve.duration = (Vector3.Distance(bullet_move.pos, skill.skillTarget[0].GetComponent<MoveComponent>().pos)) / bullet.config.Speed;
                }
            }
            else if (bullet.config.ProjectileType == 3)
            {
                curve.duration = bullet.config.MaxLength / bullet.config.Speed;
            }
            // 4.9 is half of 9.8. If the curve pulls down at 9.8, an upward speed of 4.9 times the
            // duration brings the bullet back to launch height when the duration ends. A duration
            // of 2 gives an up speed of 9.8.
            curve.InitUpSpeed = new Vector3(0, 4.9f * curve.duration, 0);
            bullet.AddAction(curve);
            
            GetBuffByEffect(source, bullet, skill, effect);
            for (int i = 0; i < buffs.buffs.Count; i++)
            {
                if (buffs.buffs[i].config.Occasion == ExecuteTime.ATTACK_BEFORE)
                {
                    SkillExecutor.ExecuteBuff(source, bullet, buffs.buffs[i]);
                }
            }

        }

        private static Vector3 getDirection(BaseEntity source, SkillInfo skill)
        {
            HeroModelComponent heroModelComponent = source.GetComponent<HeroModelComponent>();
            Vector3 targetPoint = skill.targetPoint;
            Vector3 dir = targetPoint - heroModelComponent.rightGunPos;
            dir.y = 0;
            dir = dir.normalized;
            return dir;
        }

        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {

        }

        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill, EffectConfig effect)
        {

        }
    }
}
