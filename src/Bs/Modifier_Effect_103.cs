/*
 * Gives a target resistance to interruption by counting up immuneInterrupt, only when the target
 * is a BattleEntity and passes ValidTarget. RemoveBuff counts it down again.
 */
namespace Bs
{
    public class Modifier_Effect_103 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;

            // Targets that are not BattleEntity are left untouched even when ValidTarget passed.
            if (target is BattleEntity)
            {
                RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
                data.immuneInterrupt++;                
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
                data.immuneInterrupt++;
                data.commit();
            }
        }
        
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            // Each removal takes off exactly one, so overlapping applications need matching
            // removals.
            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.immuneInterrupt--;
            data.commit();
        }
    }
}
