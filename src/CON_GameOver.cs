/// <summary>
/// Condition true once the battle state is Defeat or any later enum value.
/// </summary>
public class CON_GameOver : BTPrecondition
{
	public override bool IsTrue(BTWorkData wData)
	{
		var battleEntity = wData.As<AIEntityWorkingData>();

		return battleEntity.battleData.state >= BattleState.Defeat;
	}
}
