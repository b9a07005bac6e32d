/// <summary>
/// Plain record holding the user's current ranking after a battle.
/// </summary>
public class BattleRewardResultData
{
	public int CurUserRanking;
}
