/*
 * Counts up the target's immuneHitMotion when it is a BattleEntity and passes ValidTarget, on cast
 * or on buff trigger. RemoveBuff counts it down.
 */
namespace Bs
{
    public class Modifier_Effect_105 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            if (target is BattleEntity)
            {
                RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
                // A counter rather than a flag lets several sources grant the immunity at once; it
                // stays raised until each has been removed.
                data.immuneHitMotion++;
                data.commit();
            }
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;


            if (target is BattleEntity)
            {
                RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
                data.immuneHitMotion++;
                data.commit();
            }
        }
        
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            // Each removal takes off one, pairing with one earlier application.
            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.immuneHitMotion--;
            data.commit();
        }
    }
}
