/*
 * Makes the target invincible through a counter. Each valid application adds one and each
 * RemoveBuff takes one off, so overlapping sources keep it raised until all are removed. The buff
 * filter in Modifier_Effect_1002 skips Defbuff types while the counter is above zero.
 */
namespace Bs
{
    public class Modifier_Effect_101 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;
            RoleStatusComponent  data = target.GetComponent<RoleStatusComponent>();
            data.invincible++;
        } 
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            RoleStatusComponent  data = target.GetComponent<RoleStatusComponent>();
            data.invincible++;
        }
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.invincible--;
        }
    }
}
