/// <summary>
/// Same range test using SkillSearchRange_2; a missing target or one outside the safe area fails
/// before distance is checked, so range 3 passes at 3 units only inside it.
/// </summary>
public class CON_EnemyNearBy_Skill_2 : CON_Base
{
	public override bool IsTrue(BTWorkData wData)
	{
		var battleEntity = wData.As<AIEntityWorkingData>();
		GetTarget(battleEntity);

		if (target == null || !battleEntity.battleData.entityComponent.isInSafeArea(target.GetComponent<MoveComponent>().pos))
		{
			return false;
		}

		UnityEngine.Vector3 me = target.GetComponent<MoveComponent>().pos;
		UnityEngine.Vector3 pos = battleEntity.player.GetComponent<MoveComponent>().pos;
		float radius = battleEntity.player.aIConfig.SkillSearchRange_2 * battleEntity.player.aIConfig.SkillSearchRange_2;

		return UnityEngine.Vector3.SqrMagnitude(me - pos) <= radius;
	}
}
