/// <summary>
/// Same range test using SkillSearchRange_3: range 10 allows squared distance 100, so a target
/// exactly 10 units away still passes, since the test is inclusive.
/// </summary>
public class CON_EnemyNearBy_Skill_3 : CON_Base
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
		float radius = battleEntity.player.aIConfig.SkillSearchRange_3 * battleEntity.player.aIConfig.SkillSearchRange_3;

		return UnityEngine.Vector3.SqrMagnitude(me - pos) <= radius;
	}
}
