/*
 * Only the buff path is overridden: a valid target gets the effect's buffs through
 * GetBuffByEffect.
 */
namespace Bs
{
    public class Modifier_Effect_1001 : BaseEffect
    {

        public override void ExecuteBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            GetBuffByEffect(source, target, skill, effect);
        }
    }
}
