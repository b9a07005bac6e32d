/*
 * Builds a boss-fight reward from the player's damage rank (args[0]) and resolves with it at once.
 * The rank selects an item whose Param lists box ids. Each box draws one weighted entry among
 * those matching the user's level, or with no level range, and entries with a non-zero item id
 * become rewards.
 */
using System.Collections.Generic;

public class GetBossResultCmd : MsgCmd
{
	/// <summary>
	/// Static and cleared on each call, so the returned rewardList is the same list object that the
	/// next call clears.
	/// </summary>
	static List<RewardInfo> boxDefines = new List<RewardInfo>();

	public GetBossResultCmd(GameApp _app) : base(_app)
	{

	}

	public override RSG.IPromise<object> Send(params object[] args)
	{
		RSG.Promise<object> promise = new RSG.Promise<object>();

		RewardData rewardData = new RewardData();
		boxDefines.Clear();

		DamageStatisticSelementComponent damageStatisticSelementComponent = (DamageStatisticSelementComponent) args[0];
		int itemId = app.configData.bossRankConfigs[damageStatisticSelementComponent.Rank].ItemId;
		ItemConfig itemConfig = app.configData.itemConfig[itemId];

		int boxCount = itemConfig.Param.Count;
		for (int i = 0; i < boxCount; i++)
		{
			//根据宝箱表找到对应的配置id,从配置表里打开宝箱给玩家发放道具
			BoxConfig boxConfig = Utils.GetItemByWeight(app.configData.boxByBoxIdConfigs[itemConfig.Param[i]].FindAll((box) => { return box.LevelRange.Count == 0 || box.LevelRange.IndexOf(app.appData.userInfo.level) >= 0; }));

			//道具Id不是0则执行事情
			if (0 != boxConfig.ItemId)
			{
				boxDefines.Add(new RewardInfo()
				{
					ItemId = boxConfig.ItemId,
					Count = boxConfig.ItemNum,
					Level = boxConfig.Level,
					Quality = boxConfig.Quality,
				});
			}
		}

		rewardData.rewardList = boxDefines;
		// Icon holds the box type as an integer string.
		rewardData.boxType = int.Parse(itemConfig.Icon);
		rewardData.getType = 1;
		rewardData.rewardType = (int) RewardType.DISCARD;

		promise.Resolve(rewardData);

		return promise;
	}
}
