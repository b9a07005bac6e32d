/*
 * Drives one row of the level reward list, showing a free reward and an ad-gated video reward for
 * one level. setData binds a LevelRewardInfo and subscribes to its "state-change" notification. It
 * draws red dots, progress line, icons and chest shake from the state (free) and state2 (video)
 * claimed flags, compared with the player's level. Clicks on reached rows grant a hero or items;
 * item rewards expand boxes into weighted random contents, save through SaveLevelRewardCmd and
 * open a RewardSystem popup. The one-key button plays a rewarded ad and then claims every reached
 * free reward at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Logic.Battle.Data;
using RH;
using RSG;
using UnityEngine;
using UnityEngine.UI;

public class LevelRewardItemMediator : BaseMediator
{
    [SerializeField]
    private LevelRewardInfo rewardData;//rewardinfo
    [SerializeField]
    private Image   icon_free;//免费的
    [SerializeField]
    private Image   icon_video;//视频的
    [SerializeField]
    private Text  num_free;//免费数量
    [SerializeField]
    private Text  num_video;//视频数量
    [SerializeField]
    private Button btn_nomal;
    [SerializeField]
    private Button btn_video;
    [SerializeField]
    private GameObject    red_free;
    [SerializeField]
    private GameObject    red_video;
    [SerializeField]
    private GameObject    line;
    [SerializeField]
    private Text  levelNode;
    [SerializeField]
    private GameObject    getBtnNode;
    [SerializeField]
    private Image cricleImage;
    [SerializeField]
    private Text unlockTxt;
    [SerializeField]
    private Text lockTxt;
    [SerializeField]
    private GameObject vedio_unlock;
    [SerializeField]
    private GameObject free_unlock;
    [SerializeField]
    private GameObject free_effect;
    [SerializeField]
    private GameObject vedio_effect;
    [SerializeField]
    private GameObject free_cover;
    [SerializeField]
    private GameObject vedio_cover;
    [SerializeField]
    private Image free_finish;
    [SerializeField]
    private Image vedio_finish;
    [SerializeField]
    private Animation effect;
    [SerializeField]
    private Animation boxShake1;
    [SerializeField]
    private Animation boxShake2;
    /// <summary>
    /// Handles to each box's "shake" clip, fetched in setData and used by setImg to start or reset
    /// the chest shake.
    /// </summary>
    private AnimationState shake1;
    private AnimationState shake2; 
    /// <summary>
    /// btnOneKey is bound to BtnAllAdReceive in DoInit. ImgAd and OneKeyAdImg are ad markers shown
    /// or hidden in setData.
    /// </summary>
    public  Button btnOneKey;
    public  GameObject ImgAd;
    public  GameObject OneKeyAdImg;
    
    public override IPromise DoInit()
    {
        app.touchSystem.Regist(btnOneKey,BtnAllAdReceive);
        return base.DoInit();
    }
    //set每一项数据
    public void setData(LevelRewardInfo data)
    {
        // The clip handles must be fetched here, before setImg runs, because setImg reads and
        // resets them.
        shake1 = boxShake1["shake"];
        shake2 = boxShake2["shake"];
        this.rewardData = data;
        this.rewardData.regist("state-change", OnUpdateUI);
        levelNode.text = rewardData.ID.ToString();
        // Counts are shown only when configured. On hero rows setImg then overwrites both texts
        // with hero names.
        if (rewardData.config.LevelRewardNums.Count > 0)
        {
            num_free.text = rewardData.config.LevelRewardNums[0].ToString();
        }
        if (rewardData.config.VedioRewardNums.Count > 0)
        {
            num_video.text = rewardData.config.VedioRewardNums[0].ToString();
        }
        
        // CheckIsUnLocked returns the video reward role's status, or -1 when that reward is not a
        // role. Status 1 or more marks the free reward claimed, and 2 or more also marks the video
        // reward. With -1 neither flag changes.
        if (CheckIsUnLocked() >= 1)
        {
            rewardData.state = true;
            if (CheckIsUnLocked() >= 2)
            {
                rewardData.state2 = true;
            }
        }
        setRed(rewardData);
        setLine(rewardData);
        setImg(rewardData);
        registerBtn(rewardData);
        // The ad markers are hidden while IsAdWipe reports true.
        ImgAd.SetActive(!app.adSystem.IsAdWipe());
        OneKeyAdImg.SetActive(!app.adSystem.IsAdWipe());
    }

    /// <summary>
    /// Runs on each "state-change" notification from rewardData and redraws dots, line and icons.
    /// Button listeners are not added again here.
    /// </summary>
    private void OnUpdateUI(params object[] args)
    {
        setRed(rewardData);
        setLine(rewardData);
        setImg(rewardData);
    }
    //设置红点
    private void setRed(LevelRewardInfo data)
    {
        // Covers follow the claimed flags whatever the level. Dots, glows and lock marks depend on
        // whether the player's level has reached this row's ID.
        free_cover.SetActive(data.state);
        vedio_cover.SetActive(data.state2);
        if (data.ID <= app.appData.userInfo.level)
        {
            red_free.SetActive(!data.state);
            red_video.SetActive(!data.state2);
            free_effect.SetActive(!data.state);
            vedio_effect.SetActive(!data.state2);
            free_unlock.SetActive(false);
            vedio_unlock.SetActive(false);
        }else{
            red_free.SetActive(false);
            red_video.SetActive(false);
            free_effect.SetActive(false);
            vedio_effect.SetActive(false);
            free_unlock.SetActive(true);
            vedio_unlock.SetActive(true);
        }
    }
    //设置线
    private void setLine(LevelRewardInfo data)
    {
        line.SetActive(data.ID <= app.appData.userInfo.level);
        // The one-key button appears only on the row for the current level, and only while
        // CheckRewardState finds a reached row with an unclaimed free reward.
        getBtnNode.SetActive(data.ID == app.appData.userInfo.level && CheckRewardState());
        if (data.ID <= app.appData.userInfo.level)
        {
            cricleImage.sprite = app.assetSystem.LoadLevelRewardAsset("di_level");
            // The glow plays on reached rows until their free reward is claimed.
            effect.gameObject.SetActive(!data.state);
            effect.Play();
        }else{
            cricleImage.sprite = app.assetSystem.LoadLevelRewardAsset("di_level_gray");
            effect.gameObject.SetActive(false);
        }
        free_finish.gameObject.SetActive(data.state);
        vedio_finish.gameObject.SetActive(data.state2);
    }
    //设置图片
    private void setImg(LevelRewardInfo data)
    {
        // Rows with no free reward keep their current icons.
        if (data.config.LevelReward.Count <= 0)
        {
            return;
        }
        // If the free reward's first ID is in roleConfig, the row is drawn as a hero row and
        // VedioRewards[0] is also read from roleConfig. Otherwise icons come from itemConfig, and
        // an ID found in neither leaves that icon unchanged.
        ItemConfig itemconfig;
        //判断是英雄还是 道具
        if (app.configData.roleConfig.ContainsKey(data.config.LevelReward[0]))
        {
            //英雄
            RoleConfig roleConfig = app.configData.roleConfig[data.config.LevelReward[0]];
            icon_free.sprite = app.assetSystem.LoadRoleIconAsset(roleConfig.Icon);
            icon_free.SetNativeSize();
            icon_free.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            icon_free.transform.localPosition = new Vector3(0, 42, 1);
            this.num_free.text = roleConfig.Name;
            // roleConfig is reassigned here to the ad reward. This path assumes VedioRewards[0] is
            // also a hero ID.
            roleConfig = app.configData.roleConfig[data.config.VedioRewards[0]];
            icon_video.sprite = app.assetSystem.LoadRoleIconAsset(roleConfig.Icon);
            icon_video.SetNativeSize();
            icon_video.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            icon_video.transform.localPosition = new Vector3(0, 42, 1);
            unlockTxt.gameObject.SetActive(true);
            lockTxt.gameObject.SetActive(true);
            this.num_video.text = roleConfig.Name;
            // Hero rows never shake. Each clip is sampled at time 0 and then disabled, which snaps
            // the boxes back to their rest pose.
            shake1.time = 0;
            boxShake1.Sample();
            shake1.enabled = false;
            shake2.time = 0;
            boxShake2.Sample();
            shake2.enabled = false;
        }
        else
        {
            unlockTxt.gameObject.SetActive(false);
            lockTxt.gameObject.SetActive(false);
            itemconfig = null;
            if (app.configData.itemConfig.ContainsKey(data.config.LevelReward[0]))
            {
                //图片设置元素
                itemconfig = app.configData.itemConfig[data.config.LevelReward[0]];
                icon_free.sprite = app.assetSystem.LoadItemIconAsset(itemconfig.Icon);
                icon_free.SetNativeSize();
                icon_free.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                icon_free.transform.localPosition = new Vector3(0, 22, 1);
                // A free chest shakes only while its row is reached and unclaimed. Otherwise it is
                // reset the same way as on hero rows.
                if (itemconfig.Type == Logic.Battle.Data.ItemType.Chest && data.ID <= app.appData.userInfo.level&& !data.state)
                {
                    shake1.enabled = true;
                }
                else
                {
                    shake1.time = 0;
                    boxShake1.Sample();
                    shake1.enabled = false;
                    
                }
            }
            // VedioRewards is indexed without a count check, so it must hold at least one entry.
            if (app.configData.itemConfig.ContainsKey(data.config.VedioRewards[0]))
            {

                //图片设置元素
                itemconfig = app.configData.itemConfig[data.config.VedioRewards[0]];
                icon_video.sprite = app.assetSystem.LoadItemIconAsset(itemconfig.Icon);
                icon_video.SetNativeSize();
                icon_video.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                icon_video.transform.localPosition = new Vector3(0, 22, 1);
                if (itemconfig.Type == Logic.Battle.Data.ItemType.Chest && data.ID <= app.appData.userInfo.level && !data.state2)
                {
                    shake2.enabled = true;
                }
                else
                {
                    shake2.time = 0;
                    boxShake2.Sample();
                    shake2.enabled = false;
                }
            }
        }
    }
    //按钮点击事件
    private void registerBtn(LevelRewardInfo data)
    {
        // Listeners are attached only for rows the player has reached, so higher rows ignore
        // clicks.
        if (data.ID <= app.appData.userInfo.level)
        {
            btn_nomal.onClick.AddListener(onFreeClick);
            btn_video.onClick.AddListener(onVideoClick);
        }
    }
    /// <summary>
    /// Claims the free reward once; the event key is 7100 plus the config ID, so config ID 3 gives
    /// "7103". Item lookup comes before the role lookup, the reverse of setImg's order.
    /// </summary>
    private void onFreeClick(){
        if (rewardData.state)
        {
            return;
        }
        app.cpsSystem.EventRequest((7100+rewardData.config.ID).ToString(),"1");
        if (app.configData.itemConfig.ContainsKey(rewardData.config.LevelReward[0]))
        {
            //图片设置元素
            ItemConfig itemconfig = app.configData.itemConfig[rewardData.config.LevelReward[0]];
            BtnReceiveClick((int)itemconfig.Type);
        }else if (app.configData.roleConfig.ContainsKey(rewardData.config.LevelReward[0]))
        {
            getRoleReward(false);
        }
    }
    private void onVideoClick(){
        if (rewardData.state2) {
            return;
        }
        // A status of 0 blocks the video reward. A status of -1, meaning the video reward is not a
        // role, lets it through.
        if (CheckIsUnLocked() == 0)
        {
            app.tipsSystem.Show("先解锁英雄");
            return;
        }
        // Rewards are granted only when the callback reports isOver. The event key is then 7200
        // plus the config ID, and index 1 makes BtnReceiveClick use the video lists.
        app.adSystem.PlayRewardedVideoAd(1, (bool isOver, int adType) =>
        {
            if (isOver)
            {
                app.cpsSystem.EventRequest((7200 + rewardData.config.ID).ToString(), "1");
                if (app.configData.itemConfig.ContainsKey(rewardData.config.VedioRewards[0]))
                {
                    //图片设置元素
                    ItemConfig itemconfig = app.configData.itemConfig[rewardData.config.VedioRewards[0]];
                    BtnReceiveClick((int)itemconfig.Type, 1);
                }else if (app.configData.roleConfig.ContainsKey(rewardData.config.VedioRewards[0]))
                {
                    getRoleReward(true);
                }
            }
        });
    }
    //检测角色是否已经解锁
    private int CheckIsUnLocked(){
        
        // Looks up roleData only when VedioRewards[0] is a role ID. Callers treat 0 as locked and
        // -1 as not a hero reward.
        if (app.configData.roleConfig.ContainsKey(rewardData.config.VedioRewards[0]))
        {
            int roleID =  rewardData.config.VedioRewards[0];
            RoleInfo info = app.appData.roleData.GetRoleInfoById(roleID);
            return info.status;
        }
        return -1;
    }

    //角色获得
    private void getRoleReward(bool isVideo)
    {
        // Grants only the first ID and count of the chosen list. The claimed flag is set on the
        // list entry at index ID - 1, which relies on entry n sitting at index n - 1.
        int count = isVideo ? rewardData.config.VedioRewardNums[0] : rewardData.config.LevelRewardNums[0];
        int id = isVideo ? rewardData.config.VedioRewards[0] : rewardData.config.LevelReward[0];
        List<RewardInfo> rewardList = new List<RewardInfo>();
        RewardInfo info = new RewardInfo();
        info.Count = count;
        info.ItemId = id;
        rewardList.Add(info);
        if (isVideo)
        {
            app.appData.levelRewardData.list[rewardData.ID - 1].state2 = true;
        }else{
            app.appData.levelRewardData.list[rewardData.ID - 1].state = true;
        }
        rewardData.commit();
        var rd = new RewardData();
        // rewardType is 1 for the video reward and 0 for the free one. Unlike GetItemReward, the
        // popup is added right away.
        rd.rewardType = isVideo ? 1 : 0;
        rd.getType = 0;
        rd.rewardList = rewardList;
        stage.AddSystem(new RewardSystem(rd));
    }
    //设置宝箱
    private void BtnReceiveClick(int type,int index = 0)
    {
        // Coin, diamond, chest and prop types all go to GetItemReward, and any other type grants
        // nothing. index 0 selects the free lists; any other value selects the video lists.
        switch (type)
        {
            //getItemReward
            case (int)ItemType.Coin:
            case (int)ItemType.Diamond:
            case (int)ItemType.Chest:
            case (int)ItemType.Prop:
            {
                GetItemReward(index);
                break;
            }

        }
    }
    
    //获得道具奖励
    private void GetItemReward(int index)
    {
        List<RewardInfo>     rewardList = new List<RewardInfo>();
        int level = app.appData.userInfo.level;
        int rewardType = 0;
        int boxType = 0;
        // Walks the reward ID list together with its count list, so both must have the same
        // length. IDs 1001 and 1002 are boxes: getRewardInfo opens them into their contents and
        // they set rewardType to 1. Other IDs are added as they are.
        if (index == 0)
        {
            int count = rewardData.config.LevelReward.Count;
            for (int i = 0; i < count; i++)
            {
                RewardInfo info = new RewardInfo();
                info.Count = rewardData.config.LevelRewardNums[i];
                info.ItemId = rewardData.config.LevelReward[i];
                // Since this is overwritten on each pass, boxType reflects the last entry only:
                // 1001 if its ID is 1001, else 1002.
                boxType = info.ItemId == 1001 ? 1001 : 1002;
                app.appData.levelRewardData.list[rewardData.ID - 1].state = true;
                rewardData.commit();
                if (info.ItemId == 1001 || info.ItemId == 1002)
                {
                    rewardType = 1;
                    //获取箱子物品奖励
                    getRewardInfo(rewardData.config.LevelRewardNums[i], info.ItemId, rewardList);
                }
                else
                {
                    rewardList.Add(info);
                }
            }

            // The level is padded to two digits, so level 7 gives "7107" and level 12 gives
            // "7112".
            string levelStr = level < 10 ? "0" + level : level.ToString();
            app.cpsSystem.EventRequest("71" + levelStr, "1");
        }
        else
        {
            int count = rewardData.config.VedioRewards.Count;
            for (int i = 0; i < count; i++)
            {
                RewardInfo info = new RewardInfo();
                info.Count = rewardData.config.VedioRewardNums[i];
                info.ItemId = rewardData.config.VedioRewards[i];
                boxType = info.ItemId == 1001 ? 1001 : 1002;
                app.appData.levelRewardData.list[rewardData.ID - 1].state2 = true;
                rewardData.commit();
                if (info.ItemId == 1001 || info.ItemId == 1002)
                {
                    rewardType = 1;
                    //获取箱子奖励
                    getRewardInfo(rewardData.config.VedioRewardNums[i], info.ItemId, rewardList);
                }
                else
                {
                    rewardList.Add(info);
                }
            }
            // Same padding with the "72" prefix for the video claim, so level 7 gives "7207".
            string levelStr = level < 10 ? "0" + level : level.ToString();
            app.cpsSystem.EventRequest("72" + levelStr, "1");
        }

        //领取红点变更
        new SaveLevelRewardCmd(app).Send().Then(v =>
        {
            // The popup opens only after SaveLevelRewardCmd resolves. If that promise is rejected,
            // this callback never runs.
            RewardData rd = new RewardData();
            rd.getType = rewardType;
            rd.rewardList = rewardList;
            rd.boxType = boxType;
            stage.AddSystem(new RewardSystem(rd));
        });
    }
    //获取 成 箱子 数值
    private void getRewardInfo(int count,int itemId,List<RewardInfo> list)
    {
        // Opens count boxes of itemId. For each box and each box-group ID in the item's Param, the
        // candidates are filtered to those with no LevelRange or a LevelRange that lists the
        // current level. One candidate is then picked by weight. A pick with ItemId 0 adds
        // nothing, so count 2 with three Param entries yields at most 6 rewards.
        ItemConfig itemconfig = app.configData.itemConfig[itemId];
        for (int j = 0; j < count; j++)
        {
            for (int i = 0; i < itemconfig.Param.Count; i++)
            {
                RewardInfo info = new RewardInfo();
                BoxConfig boxconfig = Utils.GetItemByWeight(
                app.configData.boxByBoxIdConfigs[itemconfig.Param[i]].FindAll(box => box.LevelRange.Count == 0  ||  box.LevelRange.IndexOf(app.appData.userInfo.level)>=0));
                //宝箱奖励为空
                if (boxconfig.ItemId != 0)
                {
                    info.ItemId = boxconfig.ItemId;
                    info.Count = boxconfig.ItemNum;
                    info.Level = boxconfig.Level;
                    info.Quality = boxconfig.Quality;
                    list.Add(info);
                }

            }
        }
    }
    //一键领取
    private void BtnAllAdReceive()
    {
        // After a completed ad, claims the free reward of every reached, unclaimed row in list
        // order and stops at the row whose ID equals the level. Video rewards are not touched.
        app.adSystem.PlayRewardedVideoAd(1,(bool isOver, int adType) =>
        {
            if (isOver)
            {
                app.cpsSystem.EventRequest("7004", "1");
                getBtnNode.SetActive(false);
                List<RewardInfo>     rewardList = new List<RewardInfo>();
                int listCount = app.appData.levelRewardData.list.Count;
                int level = app.appData.userInfo.level;
                int rewardtype = 0;
                for (int i = 0; i < listCount; i++)
                {
                    LevelRewardInfo data = app.appData.levelRewardData.list[i];
                    int datacount = data.config.LevelReward.Count;
                    if (data.ID <= level && !data.state)
                    {
                        for (int j = 0; j < datacount; j++)
                        {
                            // The row is flagged claimed before its items are collected, so
                            // CheckRewardState and later passes skip it.
                            data.state = true;
                            data.commit();
                            if (data.config.LevelReward[j] == 1001 || data.config.LevelReward[j]  == 1002)
                            {
                                rewardtype = 1;
                                //获取箱子奖励
                                for (int n = 0; n < data.config.LevelRewardNums[j]; n++)
                                {
                                    // Box IDs are opened here in the same way as getRewardInfo:
                                    // one weighted pick per Param entry per box, keeping only
                                    // picks with a non-zero ItemId.
                                    ItemConfig itemconfig = app.configData.itemConfig[data.config.LevelReward[j]];
                                    for (int k = 0; k < itemconfig.Param.Count; k++)
                                    {
                                        BoxConfig boxconfig = Utils.GetItemByWeight(
                                        app.configData.boxByBoxIdConfigs[itemconfig.Param[k]].FindAll(box => box.LevelRange.Count == 0  ||  box.LevelRange.IndexOf(app.appData.userInfo.level)>=0));
                                        //宝箱奖励为空
                                        if (boxconfig.ItemId != 0)
                                        {
                                            RewardInfo info = new RewardInfo();
                                            info.ItemId = boxconfig.ItemId;
                                            info.Count = boxconfig.ItemNum;
                                            info.Level = boxconfig.Level;
                                            info.Quality = boxconfig.Quality;
                                            rewardList.Add(info);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                RewardInfo info = new RewardInfo();
                                info.ItemId = data.config.LevelReward[j];
                                info.Count = data.config.LevelRewardNums[j];
                                rewardList.Add(info);
                            }

                            // One event is sent per reward entry, keyed by the player's level
                            // rather than the row's ID.
                            string levelStr = level < 10 ? "0" + level : level.ToString();
                            app.cpsSystem.EventRequest("71" + levelStr, "1");
                        }
                    }

                    if (data.ID == level)
                    {
                        break;
                    }
                }

                // When no row had anything to claim, nothing is saved and no popup opens.
                if (rewardList.Count > 0)
                {
                    //领取红点变更
                    new SaveLevelRewardCmd(app).Send().Then(v =>
                    {
                        RewardData rd = new RewardData();
                        rd.getType = rewardtype;
                        rd.rewardList = rewardList;
                        stage.AddSystem(new RewardSystem(rd));
                    });
                }
            }
        });
    }
    
    //设置领取按钮为否
    private bool CheckRewardState()
    {
        // Returns true as soon as any row at or below the player's level has its free reward
        // unclaimed. Video flags are not checked.
        int listCount = app.appData.levelRewardData.list.Count;
        int level = app.appData.userInfo.level;
        for (int i = 0; i < listCount; i++)
        {
            LevelRewardInfo data = app.appData.levelRewardData.list[i];
            if (data.ID <= level && !data.state)
            {
                return true;
            }
        }
        return false;
    }
    
    public override IPromise DoStart()
    {
        
        return base.DoStart();
    }
    public override IPromise DoStop()
    {
        // Unsubscribes before the row is destroyed, so later state changes are not delivered to a
        // destroyed object.
        rewardData.unregist("state-change", OnUpdateUI);
        Destroy(gameObject);
        return base.DoStop();
    }

    private void onCloseClick(){
        stage.RemoveBean(system);
    }
}
