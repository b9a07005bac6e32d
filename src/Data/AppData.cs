/*
 * Builds the player's saved state at startup: each stored part is read from local storage as JSON
 * by key, falling back to the newPlayer table, then linked to its config rows by id and committed.
 * Config data must already be loaded, since items, roles, skills, shops and dan rewards all index
 * it. Sign, task, merge, shop, dan and rank data are built fresh on every load rather than read
 * back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class AppData
{
    public UserInfo userInfo;
    public GuideData guideData;
    public ItemData itemData;
    public RoleData roleData;
    public LevelRewardData levelRewardData = new LevelRewardData();
    public AccountInfo accountInfo;
    public SignInfo signInfo;
    public ShopItemsData shopItemsData;
    public TaskData taskData;
    public RankData rankData;
    public MergeData mergeData;
    public WeaponSkinData weaponSkinData;
    public DanRewardData danRewardData;

    public void Load(GameApp app)
    {
        ConfigData config = app.configData;
        NewPlayerConfig newPlayer = ConfigData.ReadTable<NewPlayerConfig>("newPlayer");

        userInfo = Read(app, "user_info", newPlayer.userInfo);
        userInfo.selectRoleId = userInfo.roldId;
        userInfo.commit();

        guideData = Read(app, "guide_data", newPlayer.guideData);
        guideData.commit();

        itemData = Read(app, "item_data", newPlayer.itemData);
        // Each item's config is set from its configId; an id absent from itemConfig throws
        // KeyNotFoundException.
        itemData.items.ForEach(i => i.config = config.itemConfig[i.configId]);
        itemData.commit();

        roleData = Read(app, "role_data", newPlayer.roleData);
        roleData.roles.ForEach(r =>
        {
            r.config = config.roleConfig[r.roleId];
            r.equipInfos.ForEach(e =>
            {
                if (e.itemInfo != null)
                {
                    e.itemInfo.config = config.itemConfig[e.itemInfo.configId];
                }
                e.commit();
            });
            r.commit();
            // Skills go on before attributes are refreshed, so the refresh sees the role's skills.
            SkillUtils.InitRoleSkills(app, r);
            AttributeUtils.RefreshAllAttribute(r);
        });
        roleData.commit();

        weaponSkinData = Read(app, "weapon_skin_data", newPlayer.weaponSkinData);

        accountInfo = Read(app, "account_info", new AccountInfo());
        // From here on, every AccountInfo.ChangeStatus call sends a SaveAccountInfoCmd.
        accountInfo.regist(AccountInfo.STATUS_CHANGE, args => new SaveAccountInfoCmd(app).Send());

        signInfo = new SignInfo();
        taskData = new TaskData();
        mergeData = new MergeData();

        shopItemsData = new ShopItemsData();
        foreach (var shop in config.shopConfigs.Values)
        {
            ShopItemInfo info = new ShopItemInfo();
            info.config = shop;
            shopItemsData.shopItemDatas.Add(info);
        }

        danRewardData = new DanRewardData();
        foreach (var dan in config.danConfigs.Values)
        {
            DanRewardInfo info = new DanRewardInfo();
            info.config = dan;
            danRewardData.list.Add(info);
        }

        rankData = new RankData();
        // Each career starts with a single entry, the player's own, at the newPlayer rank, filed
        // under the rank type rankData holds now.
        var byCareer = new Dictionary<CareerType, List<RankInfo>>();
        foreach (CareerType career in Enum.GetValues(typeof(CareerType)))
        {
            RankInfo own = new RankInfo();
            own.Rank = newPlayer.rank;
            own.commit();
            byCareer[career] = new List<RankInfo> { own };
        }
        rankData.rankByType[rankData.RankType] = byCareer;
        // E.g. rankRewardHours 24 puts the reward time one day after this load.
        rankData.RewardTime = DateTime.Now.AddHours(newPlayer.rankRewardHours);
    }

    static T Read<T>(GameApp app, string key, T defaults)
    {
        string json = app.localStorageSystem.GetString(key);
        // An empty or missing value returns the defaults object itself, not a copy.
        return string.IsNullOrEmpty(json) ? defaults : JsonConvert.DeserializeObject<T>(json);
    }
}

public class NewPlayerConfig
{
    public UserInfo userInfo;
    public GuideData guideData;
    public ItemData itemData;
    public RoleData roleData;
    public WeaponSkinData weaponSkinData;
    public int rank;
    public int rankRewardHours;
}
