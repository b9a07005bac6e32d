/*
 * Applies the effect of a bought product to local game data. It resolves with RewardData for
 * product_1 and with null for every other id. product_3 and product_4 hide the banner and refresh
 * account status, and product_4 also stores the time. product_2 raises every role below status 2
 * to 2, and product_6 sets every weapon skin to state 2. product_1 builds a list of rewards from
 * sign-in days, newbie equipment and three fixed items, expanding chests into rolled box contents.
 */
using RSG;
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

public class IAPProductCmd : MsgCmd
{
    public IAPProductCmd(GameApp _app) : base(_app)
    {
    }

    public override string GetMain()
    {
        return "";
    }

    public override string GetSub()
    {
        return "";
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        string productId = args[0] as string;
        RewardData data = null;
        switch (productId)
        {
            case "product_3":
                app.adSystem.HideBanner();
                app.appData.accountInfo.ChangeStatus();
                app.appData.accountInfo.commit();
                break;
            case "product_1":
                data = new RewardData();
                List<RewardInfo> rewards = new List<RewardInfo>();
                data.getType = 0;
                data.rewardList = rewards;
                data.boxType = 0;
                // There is one pass per sign-in day so far, from day 1 through signInfo.day, so a
                // day value of 0 adds nothing.
                for (int i = 1; i <= app.appData.signInfo.day; i++)
                {
                    app.configData.signConfig.TryGetValue(i, out var cfg);
                    // Only the first item of the day's config decides the handling. If that item
                    // is unknown the whole day is skipped, and if it is a chest every item of that
                    // day is rolled as a box, so Items [chest, coin] rolls both ids.
                    app.configData.itemConfig.TryGetValue(cfg.Items[0], out var item);
                    if (item != null)
                    {
                        for (int it = 0, ct = cfg.Items.Count; it < ct; it++)
                        {
                            RewardInfo r = new RewardInfo();
                            r.Count = cfg.Nums[it];
                            r.ItemId = cfg.Items[it];
                            if (item.Type == ItemType.Chest)
                            {
                                // A chest count of n rolls its box lists n times, adding the
                                // rolled contents rather than the chest itself.
                                getRewardInfo((int)r.Count, r.ItemId, data);
                            }
                            else
                            {
                                rewards.Add(r);
                            }
                        }
                    }
                }
                //新手装备
                for (int j = 0; j < app.appData.userInfo.newbieEquipTime; j++)
                {
                    // Config ids start at 1020, one per newbieEquipTime, so a value of 2 reads
                    // 1020 and 1021. Each Param entry of those items names a box to roll.
                    var it = app.configData.itemConfig[1020 + j];
                    for (int jt = 0; jt < it.Param.Count; jt++)
                    {
                        // Boxes are filtered to those with no level range or whose range lists the
                        // player's current level. A roll with ItemId 0 adds nothing.
                        var b = Utils.GetItemByWeight(app.configData.boxByBoxIdConfigs[it.Param[jt]].FindAll(box => { return box.LevelRange.Count == 0 || (box.LevelRange.IndexOf(app.appData.userInfo.level) >= 0); }));
                        if (b.ItemId != 0)
                        {
                            RewardInfo r = new RewardInfo();
                            r.ItemId = b.ItemId;
                            r.Count = (BigInteger)b.ItemNum;
                            r.Level = b.Level;
                            r.Quality = b.Quality;
                            rewards.Add(r);
                        }
                    }
                }
                // mul scales the three fixed rewards and is stored as IAP_Product2_Reward_Count,
                // which IAPRewardCmd counts up to 7. With mul 1 the grant is 3, 5 and 3.
                int mul = 1;
                RewardInfo info = new RewardInfo();
                info.ItemId = 20006;
                info.Count = (BigInteger)(3 * mul);
                info.Level = 0;
                info.Quality = 0;
                rewards.Add(info);
                info = new RewardInfo();
                info.ItemId = 20002;
                info.Count = (BigInteger)(5 * mul);
                info.Level = 0;
                info.Quality = 0;
                rewards.Add(info);
                info = new RewardInfo();
                info.ItemId = 20001;
                info.Count = (BigInteger)(3 * mul);
                info.Level = 0;
                info.Quality = 0;
                rewards.Add(info);
                app.appData.userInfo.IAP_Product2_Reward_Count = mul;
                new SaveItemInfoCmd(app).Send();
                new SaveUserInfoCmd(app).Send();
                break;
            case "product_2":
                app.appData.roleData.roles.ForEach(r => {
                    if (r.status < 2)
                    {
                        r.status = 2;
                        r.commit();
                    }
                });
                new SaveRoleInfoCmd(app).Send();
                break;
            case "product_4":
                // The purchase moment is stored as local-time DateTime.Now ticks.
                app.appData.userInfo.IAP_Ad_Wipe_Time = DateTime.Now.Ticks;
                new SaveUserInfoCmd(app).Send();
                app.adSystem.HideBanner();
                app.appData.accountInfo.ChangeStatus();
                app.appData.accountInfo.commit();
                break;
            case "product_6":
                foreach (var item in app.appData.weaponSkinData.weaponSkins)
                {
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        item.Value[i].state = 2;
                        item.Value[i].commit();
                    }
                }
                new SaveWeaponSkinDataCmd(app).Send();
                break;
            default:
                break;
        }
        // The promise is already resolved when returned, so Then handlers run as soon as they are
        // attached.
        p.Resolve(data);
        return p;
    }

    /// <summary>
    /// Rolls the chest's box lists count times and appends each roll with a non-zero item. A count
    /// of 0 adds nothing, and an itemId missing from itemConfig makes the indexer throw.
    /// </summary>
    private void getRewardInfo(int count, int itemId, RewardData data)
    {
        var cfg = app.configData.itemConfig[itemId];
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < cfg.Param.Count; j++)
            {
                RewardInfo r = new RewardInfo();
                var b = Utils.GetItemByWeight(app.configData.boxByBoxIdConfigs[cfg.Param[j]].FindAll(box => { return box.LevelRange.Count == 0 || (box.LevelRange.IndexOf(app.appData.userInfo.level) >= 0); }));
                if (b.ItemId != 0)
                {
                    r.ItemId = b.ItemId;
                    r.Count = (BigInteger)b.ItemNum;
                    r.Level = b.Level;
                    r.Quality = b.Quality;
                    data.rewardList.Add(r);
                }
            }
        }
    }

    public override void Receive(params object[] args)
    {
    }
}
