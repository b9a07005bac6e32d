/*
 * Stuns a valid target by raising its stun counter and calling CleanAction on it, on skill cast or
 * buff trigger.
 */
namespace Bs
{
    public class Modifier_Effect_102 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.stun++;
            data.commit();
            // CleanAction runs on every application, even when the target was already stunned.
            target.CleanAction();
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.stun++;
            data.commit();
            target.CleanAction();
        }
        
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            // The guard keeps the counter from dropping below zero; two overlapping stuns need two
            // removals before it reaches zero.
            if(data.stun>0)
            {
                data.stun--;
                data.commit();
            }
        }
    }
}
