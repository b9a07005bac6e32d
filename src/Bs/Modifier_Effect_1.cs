/*
 * Raises a valid target's attack by an amount that GetFinalValue computes from its role plus
 * equipment attack. A skill hit adds to skillValue directly. A buff adds to buffValue through
 * KeepBuffAmount, and RemoveBuff subtracts what TakeBuffAmount hands back.
 */
namespace Bs
{
    public class Modifier_Effect_1 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {            
            if (!ValidTarget(source, target, effect))
                return;
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            // The base is role plus equipment only, so skill and buff bonuses never feed into
            // later boosts; role 100 and equipment 20 give GetFinalValue a base of 120.
            float temp = GetFinalValue(data.attack.roleValue + data.attack.equipValue, effect, skill.level);
            // Each call adds again, so two skill hits on the same target add twice.
            data.attack.skillValue += temp;
            data.attack.commit();
        }
        
        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            float temp = GetFinalValue(data.attack.roleValue + data.attack.equipValue, effect, skill.level);
            data.attack.buffValue += KeepBuffAmount(target, skill, effect, temp);
            data.attack.commit();
        }
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            AttributeComponent data = target.GetComponent<AttributeComponent>();
            // Takes off what the buff added, even if the base or the skill level changed meanwhile.
            float temp = TakeBuffAmount(target, skill, effect);
            data.attack.buffValue -= temp;
            data.attack.commit();
        }
    }
}
