using RSG;
using UnityEngine;

/// <summary>
/// Grants a reward to the player: coins and diamonds to userInfo, heroes to roleData (collected,
/// ready to claim, for rewardType 0; unlocked for rewardType 1; a status is never lowered),
/// every other item to itemData; saves what changed and flies the coin and diamond effects. Its
/// popup view is not in this fragment, so it leaves the stage once granted.
/// </summary>
public class RewardSystem : BaseSystem
{
    private RewardData rewardData;

    public RewardSystem(RewardData rewardData)
    {
        this.rewardData = rewardData;
    }

    public override IPromise DoStart()
    {
        bool coins = false, diamonds = false, items = false, roles = false;
        UserInfo userInfo = app.appData.userInfo;
        foreach (RewardInfo reward in rewardData.rewardList)
        {
            if (app.configData.roleConfig.ContainsKey(reward.ItemId))
            {
                RoleInfo role = app.appData.roleData.GetRoleInfoById(reward.ItemId);
                int status = (int)(rewardData.rewardType == 0 ? ROLE_STATU.COLLECTED : ROLE_STATU.UNLOCK);
                if (role.status < status)
                {
                    role.status = status;
                    role.commit();
                    roles = true;
                }
                continue;
            }
            ItemConfig config = app.configData.itemConfig[reward.ItemId];
            if (config.Type == ItemType.Coin)
            {
                userInfo.coin += reward.Count;
                coins = true;
            }
            else if (config.Type == ItemType.Diamond)
            {
                userInfo.diamonds += (int)reward.Count;
                diamonds = true;
            }
            else if (config.Type == ItemType.Equip)
            {
                // Each piece of gear is an item of its own, with the level and quality it was rolled with.
                for (int i = 0; i < (int)reward.Count; i++)
                {
                    ItemInfo equip = ItemUtils.CreateItem(app, reward.ItemId, 1);
                    equip.level = reward.Level;
                    equip.quality = reward.Quality;
                }
                items = true;
            }
            else
            {
                ItemInfo item = app.appData.itemData.GetItemByConfigId(reward.ItemId);
                if (item == null)
                {
                    ItemUtils.CreateItem(app, reward.ItemId, (int)reward.Count);
                }
                else
                {
                    item.count += (int)reward.Count;
                    app.appData.itemData.AddItem(item);
                }
                items = true;
            }
        }
        if (items)
        {
            app.appData.itemData.commit();
            new SaveItemInfoCmd(app).Send();
        }
        if (roles)
        {
            app.appData.roleData.changeProperty(RoleData.ROLE_CHANGE);
            app.appData.roleData.commit();
            new SaveRoleInfoCmd(app).Send();
        }
        if (coins || diamonds)
        {
            new SaveUserInfoCmd(app).Send();
        }
        if (coins) userInfo.changeProperty("show-coin-effect", Vector3.zero);
        if (diamonds) userInfo.changeProperty("show-diamond-effect", Vector3.zero);
        userInfo.commit();
        stage.RemoveBean(this);
        return base.DoStart();
    }
}
