/*
 * Raises a valid target's cure value by an amount that GetFinalValue computes from its role plus
 * equipment cure. A skill hit adds to skillValue directly. A buff adds to buffValue through
 * KeepBuffAmount, and RemoveBuff subtracts what TakeBuffAmount returns.
 */
namespace Bs
{
    public class Modifier_Effect_11 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            // The base excludes existing skill and buff bonuses, so boosts never compound; role 40
            // and equipment 10 give GetFinalValue a base of 50.
            float temp = GetFinalValue(data.cure.roleValue + data.cure.equipValue, effect, skill.level);
            // Each call adds again, so repeated skill hits keep stacking onto skillValue.
            data.cure.skillValue += temp;
            data.cure.commit();
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            float temp = GetFinalValue(data.cure.roleValue + data.cure.equipValue, effect, skill.level);
            data.cure.buffValue += KeepBuffAmount(target, skill, effect, temp);
            data.cure.commit();        
        }
      
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            // Takes off what the buff added, even if the base or the skill level changed meanwhile.
            float temp = TakeBuffAmount(target, skill, effect);
            data.cure.buffValue -= temp;
            data.cure.commit();
        }
    }
}
