/*
 * Counts up the target's immuneDeBuff when it is a BattleEntity and passes ValidTarget, whether
 * from a skill cast or a buff trigger. RemoveBuff lowers it by one.
 */
namespace Bs
{
    public class Modifier_Effect_107 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;


            if (target is BattleEntity)
            {
                RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
                // Being a counter, the value reflects how many active grants exist; two grants
                // give 2.
                data.immuneDeBuff++;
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
                data.immuneDeBuff++;
                data.commit();
            }
        }
        
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            // Each call takes off one, without the ValidTarget check used when applying.
            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.immuneDeBuff--;
            data.commit();
        }
    }
}
