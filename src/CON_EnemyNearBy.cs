/// <summary>
/// Behavior-tree condition true when the target from GetTarget is inside the safe area and within
/// the AI's maximum search range of this player; squared distances are compared to avoid a square
/// root.
/// </summary>
public class CON_EnemyNearBy : CON_Base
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
		float radius = battleEntity.player.aIConfig.GetMaxSearchRange() * battleEntity.player.aIConfig.GetMaxSearchRange();

		return UnityEngine.Vector3.SqrMagnitude(me - pos) <= radius;
	}
}
