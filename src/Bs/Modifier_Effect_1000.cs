/*
 * Attaches the effect's buffs to a valid target, both on skill cast and when a buff fires.
 */
namespace Bs
{
    public class Modifier_Effect_1000 : BaseEffect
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

            // When a bullet triggers the buff, its owner becomes the buff source, so the resulting
            // buffs are credited to the shooter rather than the projectile.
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

    }
}
