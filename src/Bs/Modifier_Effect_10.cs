/*
 * Raises a valid target's critical value by an amount that GetFinalValue computes from its role
 * plus equipment critical. A skill hit adds to skillValue. A buff adds to buffValue through
 * KeepBuffAmount, and RemoveBuff takes back what TakeBuffAmount returns.
 */
namespace Bs
{
    public class Modifier_Effect_10 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;

            AttributeComponent data = target.GetComponent<AttributeComponent>();
            // Only role plus equipment form the base; for role 10 and equipment 5, GetFinalValue
            // works on 15, ignoring existing skill or buff bonuses.
            float temp = GetFinalValue(data.critical.roleValue + data.critical.equipValue, effect, skill.level);
            data.critical.skillValue += temp;
            data.critical.commit();
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            AttributeComponent data = target.GetComponent<AttributeComponent>();
            float temp = GetFinalValue(data.critical.roleValue + data.critical.equipValue, effect, skill.level);
            data.critical.buffValue += KeepBuffAmount(target, skill, effect, temp);
            data.critical.commit();
        }
        
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {

            // No ValidTarget check here, so removal does not depend on the conditions that gated
            // applying.
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            // Takes off what the buff added, even if the base or the skill level changed meanwhile.
            float temp = TakeBuffAmount(target, skill, effect);
            data.critical.buffValue -= temp;
            data.critical.commit();
        }
    }
}
