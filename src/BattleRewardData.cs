/// <summary>
/// Plain record of one battle reward: its id, type and count.
/// </summary>
public class BattleRewardData
{
	public int id;
	public int type;
	public int num;
}
