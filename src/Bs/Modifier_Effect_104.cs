/*
 * Interrupts a BattleEntity target by calling CleanAction, on skill cast or buff trigger. This
 * happens only when ValidTarget passes and the target's status reports it can be interrupted. No
 * RemoveBuff is defined here, so the effect has no undo step.
 */
namespace Bs
{
    public class Modifier_Effect_104 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;

            ExecuteToTarget(source, target, skill, effect);
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            ExecuteToTarget(source, target, skill, effect);
        }
        
        private void ExecuteToTarget(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            // Targets that are not BattleEntity are ignored.
            if (target is BattleEntity)
            {
                RoleStatusComponent roleStatus = target.GetComponent<RoleStatusComponent>();
                //有打断抵抗向值,则跳过清除出手
                if (roleStatus.isCanInterrupt())
                {                    
                    target.CleanAction();
                }
            }
        }     
    }
}
