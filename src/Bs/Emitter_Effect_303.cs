/*
 * Fires a bullet from the caster's right gun toward the skill's target point, flattened onto the
 * horizontal plane. Life is range over bullet speed, and normal attacks also scale the speed by
 * attack speed. When the skill has targets, the bullet homes on the first one with a
 * TraceMoveAction that turns by the configured RotateAngle. With no targets it flies straight with
 * a DirectionMoveAction. Effect buffs and the caster's ATTACK_BEFORE buffs are then applied to the
 * bullet.
 */
using System;
using UnityEngine;

namespace Bs
{
    public class Emitter_Effect_303 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent attr = source.GetComponent<AttributeComponent>();
            BulletComponent bullets = source.GetComponent<BulletComponent>();
            BuffComponent buffs = source.GetComponent<BuffComponent>();
            HeroModelComponent model = source.GetComponent<HeroModelComponent>();

            BulletEntity bullet = new BulletEntity(source, skill, effect);
            bullet.lifeTime = skill.skillConfig.Range / bullet.config.Speed;
            bullet.commit();
            bullet.GetComponent<AttributeComponent>().attack.roleValue = GetFinalValue(attr.attackValue, effect, skill.level);
            MoveComponent bullet_move = bullet.GetComponent<MoveComponent>();
            // The direction comes from the aim point, not the caster's facing, so a shot can leave
            // at an angle to where the caster looks.
            bullet_move.forward = getDirection(source, skill);            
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
            //记录目标  
            if (skill.skillTarget.Count > 0)
            {
                // Only skillTarget[0] is traced; any further targets in the list are not used by
                // this bullet.
                bullet.GetAction<TraceMoveAction>().perFrameAngle = bullet.config.RotateAngle;
                bullet.GetAction<TraceMoveAction>().target = skill.skillTarget[0];
                bullet.GetAction<TraceMoveAction>().isComplete = false;
                bullet.GetAction<TraceMoveAction>().duration = bullet.lifeTime;
                bullet.AddAction(bullet.GetAction<TraceMoveAction>());
            }
            else
            {
                bullet.GetAction<DirectionMoveAction>().isComplete = false;
                bullet.GetAction<DirectionMoveAction>().duration = bullet.lifeTime;
                bullet.AddAction(bullet.GetAction<DirectionMoveAction>());
            }
            GetBuffByEffect(source, bullet, skill,  effect);
            for (int i = 0; i < buffs.buffs.Count; i++)
            {
                if (buffs.buffs[i].config.Occasion == ExecuteTime.ATTACK_BEFORE)
                {
                    SkillExecutor.ExecuteBuff(source, bullet, buffs.buffs[i]);
                }
            }
         
        }
        /// <summary>
        /// Builds the aim vector from the gun to the target point with height removed: gun (0,1,0)
        /// and target (3,5,4) give (3,0,4), normalized to (0.6,0,0.8). A target straight above or
        /// below the gun leaves a near-zero vector, which Unity's normalized turns into zero.
        /// </summary>
        private static Vector3 getDirection(BaseEntity source, SkillInfo skill)
        {
            HeroModelComponent heroModelComponent = source.GetComponent<HeroModelComponent>();
            Vector3 targetPoint = skill.targetPoint;
            Vector3 dir = targetPoint - heroModelComponent.rightGunPos;
            dir.y = 0;
            dir = dir.normalized;
            return dir;
        }
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {

        }
        
        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {

        }
    }
}
