/// <summary>
/// Condition true when the map's enemy count is at or below MustFightCount; for example, 3 allows
/// fighting with 2 enemies.
/// </summary>
public class CON_ForceBattle : BTPrecondition
{
	public override bool IsTrue(BTWorkData wData)
	{
		var battleEntity = wData.As<AIEntityWorkingData>();

		return battleEntity.player.aIConfig.MustFightCount >= battleEntity.battleData.mapInfo.enemyCount;
	}
}
