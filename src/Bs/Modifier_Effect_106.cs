/*
 * Counts up the target's immuneStun when it is a BattleEntity and passes ValidTarget, on cast or
 * on buff trigger. RemoveBuff lowers it by one.
 */
namespace Bs
{
    public class Modifier_Effect_106 : BaseEffect
    {
        public override void ExecuteSkill(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            if (!ValidTarget(source, target, effect))
                return;

            if (target is BattleEntity)
            {
                RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
                // Two overlapping grants leave the counter at 2, so one removal still leaves it at
                // 1.
                data.immuneStun++;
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
                data.immuneStun++;
                data.commit();
            }
        }
        
        public override void RemoveBuff(BaseEntity source, BaseEntity target, SkillInfo skill,EffectConfig effect)
        {
            // Removal runs without ValidTarget or a type check, taking off one per call.
            RoleStatusComponent data = target.GetComponent<RoleStatusComponent>();
            data.immuneStun--;
            data.commit();
        }
    }
}
