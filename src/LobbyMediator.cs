/*
 * Drives the lobby screen: it routes button taps to handlers that open other screens through
 * stage.AddSystem, and it keeps coins, diamonds, level, experience, rank tier, rank number,
 * sign-in, boss tickets and red-dot markers in step with the app data. DoInit registers tap
 * handlers and data-change listeners and starts remote icon and flag fetches. DoStart advances the
 * guide index, refreshes every display once and joins the update system. DoStop removes all of
 * those, including the per-entry listeners that the shop and level-reward checks attach. Between
 * these, secondUpdate ticks the rank countdown and OnDrag turns the role model.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LobbyMediator : BaseMediator, IDragHandler, UpdateAble
{
    /// <summary>
    /// The same rect is shifted in Awake by both the banner height and the notch height.
    /// </summary>
    [SerializeField] private RectTransform adapter;
    
    [SerializeField] private Button startGame;
    [SerializeField] private Button startBossGame;
    [SerializeField] private Image BossTickImg;
    [SerializeField] private Text BossTick;
    [SerializeField] private Image BossFre;
    [SerializeField] private Button addCoin;
    [SerializeField] private Button addDiamond;
    [SerializeField] private Button setting;
    [SerializeField] private Button moreGame;
    [SerializeField] private Button levelReward;
    [SerializeField] private Button shop;
    [SerializeField] private Button equip;
    [SerializeField] private Button hero;
    [SerializeField] private Button task;
    [SerializeField] private Button sign;
    [SerializeField] private Button sign2;
    [SerializeField] private Image sing2Back;
    [SerializeField] private Image sign2Image;
    [SerializeField] private Image signTips;
    [SerializeField] private Text signTipsTxt;
    [SerializeField] private Button dan;
    [SerializeField] private Button newbie;
    [SerializeField] private Image newbieIcon;
    [SerializeField] private Text newbieText;
    [SerializeField] private Button weaponSkin;
    [SerializeField] private Image weaponIcon;
    [SerializeField] private Text coinTxt;
    [SerializeField] private Text diamondTxt;
    [SerializeField] private Button dial;
    [SerializeField] private Text rankTxt;
    [SerializeField] private Text rankTime;
    [SerializeField] private Button rank;
    [SerializeField] private Text lvTxt;
    [SerializeField] private Image expBar;
    [SerializeField] private Text danTxt;
    [SerializeField] private GameObject starGrid;
    [SerializeField] private Image starImg;
    [SerializeField] private GameObject RoleImage;
    [SerializeField] private Image lv_red;
    [SerializeField] private Image sign_red;
    [SerializeField] private Image dial_red;
    [SerializeField] private Image shop_red;
    [SerializeField] private Image task_red;
    [SerializeField] private Image equip_red;
    [SerializeField] private Image hero_red;
    [SerializeField] private Animation level_reward_ani;
    public Button IAP;
    public Image IapIcon;
    public Button download;
    public Button extraGame;
    public Image extraIcon;

    /// <summary>
    /// Tick timestamps of the last accepted click, used for a 3-second throttle; they start at 0
    /// (year 1), so the first click always passes.
    /// </summary>
    private long yiDaoClickTime;
    private long shouYouClickTime;

    /// <summary>
    /// The rank entry whose "rank-change" listener is attached; it is swapped when the role changes
    /// and detached in DoStop.
    /// </summary>
    private RankInfo currentRankInfo;

    private void Awake()
    {
        //设置怪兽底部广告内容距离边界Config.BannerHeight高度
        ScreenAdapter.BottomAdapter(adapter, -Config.BannerHeight);
        //设置怪兽顶部刘海区域距离边界Config.NotchHeight高度,包括广告。
        ScreenAdapter.TopAddAdapter(adapter, -Config.NotchHeight);
    }

    public override IPromise DoInit()
    {
        //点击PVP
        app.touchSystem.Regist(startGame, startGameClick);
        //点击BOSS
        app.touchSystem.Regist(startBossGame, startBossGameClick);
        //点击加金币
        app.touchSystem.Regist(addCoin, addCoinClick);
        //点击加钻石
        app.touchSystem.Regist(addDiamond, addDiamondClick);
        //升级奖励
        app.touchSystem.Regist(levelReward, levelRewardClick);
        //商城
        app.touchSystem.Regist(shop, shopClick);
        //装备
        app.touchSystem.Regist(equip, equipClick);
        //英雄
        app.touchSystem.Regist(hero, heroClick);
        //设置
        app.touchSystem.Regist(setting, settingClick);
        //更多游戏
        app.touchSystem.Regist(moreGame, moreGameClick);
        //每日任务
        app.touchSystem.Regist(task, taskClick);
        //签到有礼
        app.touchSystem.Regist(sign, signClick);
        //签到有礼
        app.touchSystem.Regist(sign2,signClick);
        //段位奖励
        app.touchSystem.Regist(dan, danClick);
        //点击大转盘
        app.touchSystem.Regist(dial, onDialBtnClick);

        app.touchSystem.Regist(newbie, OnNewbieClick);

        app.touchSystem.Regist(rank, rankClick);

        app.touchSystem.Regist(weaponSkin, OnSkinClick);

        // Each registration here has a matching unregist in DoStop; adding a listener without one
        // leaves it attached after the lobby stops.
        app.appData.userInfo.regist(UserInfo.COIN_CHANGE, OnCoinChange);
        app.appData.userInfo.regist("diamond-change", OnDiamondChange);
        // Level and experience both feed the bar, so both events go to OnExpChange.
        app.appData.userInfo.regist(UserInfo.LEVEL_CHANGE, OnExpChange);
        app.appData.userInfo.regist(UserInfo.EXP_CHANGE, OnExpChange);
        app.appData.userInfo.regist(UserInfo.RANK_CHANGE, OnDanChange);
        app.appData.userInfo.regist(UserInfo.SELECT_ROLE_CHANGE, OnSelectRoleChange);

        app.appData.taskData.regist(TaskData.TASK_LIST_CHANGE, OnTaskChange);
        //服务器下发背包信息
        app.appData.itemData.regist("item-change", OnItemChange);

        app.appData.signInfo.regist(SignInfo.DAY_CHANGE, OnSignRewardChange);
        app.appData.userInfo.regist(UserInfo.DIAL_FREE_COUNT, OnDialRewardChange);

        app.appData.userInfo.regist(UserInfo.NEWBIE_EQUIP_TIME, onNewbieEquipChange);

        //更多游戏开关
        moreGame.gameObject.SetActive(app.platformSystem.platformInfo.IsShowMoreGameBtn);

        app.touchSystem.Regist(IAP, IapClick);
        app.touchSystem.Regist(extraGame, extraGameClick);
        app.touchSystem.Regist(download,downLoadClick);
        //读取轻度游戏图片
        new ImageMsgCmd(app).Send("https://assets.example/cjqmx/extra_icon_ldwz.png").Then(delegate(Sprite texture)
        { 
            app.cpsSystem.EventRequest("910024","1");
            this.extraIcon.GetComponent<Image>().overrideSprite = texture;
        });
        //读取是否显示IAP
        IAP.gameObject.SetActive(Config.isIAP);
        // Visibility comes from Config.isIAP; this fetch only replaces the icon image.
        new ImageMsgCmd(app).Send("https://assets.example/cjqmx/iap_icon.png").Then(delegate(Sprite texture)
        {
            app.cpsSystem.EventRequest("910000", "1");
            this.IapIcon.GetComponent<Image>().overrideSprite = texture;
        });
        // 读取是否显示下载免广告
        new TextMsgCmd(app).Send("https://assets.example/cjqmx/download_lock.txt").Then(delegate(string t)
        {
            // Any text other than "0" switches downLoadClick to opening DownloadGameSystem instead
            // of starting a download.
            downLoadLock = t;
        }); 

        //显示小人
        Invoke(nameof(showRoleImage), 0.1f);
        return base.DoInit();
    }

    /// <summary>
    /// Stays "0" until the remote text arrives, so an early click takes the direct-download path.
    /// </summary>
    private string downLoadLock = "0";

    private void IapClick()
    {
        app.cpsSystem.EventRequest("910019", "1");
        stage.AddSystem(new IAPSystem());
    }

    private void extraGameClick()
    {
        // Example: an accepted click at 10.0 s sets the stamp; a click at 12.0 s (2 s later)
        // returns, and one at 13.5 s passes.
        if ((DateTime.Now - new DateTime(yiDaoClickTime)).TotalSeconds < 3) return;
        yiDaoClickTime = DateTime.Now.Ticks;

        // State 1 starts the download and counts it; state 2 only shows an in-progress tip; any
        // other state does nothing, though the click still resets the throttle.
        switch (app.platformSystem.getDownloadState(3))
        {
            case 1:
                app.appData.userInfo.downloadYiDaoCount++;
                app.cpsSystem.EventRequest("910022", "1");
                app.platformSystem.reportEvent("skip_press");
                app.platformSystem.downloadApk(3);
                break;
            case 2:
                app.tipsSystem.Show("正在下载中...");
                break;
        }
    }

    public void downLoadClick()
    {
        if (downLoadLock.Equals("0"))
        {
            // Uses its own stamp, so this throttle does not interact with extraGameClick.
            if ((DateTime.Now - new DateTime(shouYouClickTime)).TotalSeconds < 3) return;
            shouYouClickTime = DateTime.Now.Ticks;
            switch (app.platformSystem.getDownloadState(2))
            {
                case 1:
                    app.appData.userInfo.downloadShouYouCount++;
                    app.cpsSystem.EventRequest("910018", "1");
                    app.platformSystem.reportEvent("skip_press2");
                    app.platformSystem.downloadApk(2);
                    break;
                case 2:
                    app.tipsSystem.Show("正在下载中...");
                    break;
            }
        }
        else
        {
            stage.AddSystem(new DownloadGameSystem());
        }
    }
    public override IPromise DoStart()
    {
        // At most one guide milestone is applied per DoStart: index 2 becomes 4, 5 becomes 6, 7
        // becomes 9, and 9 or above is left alone; each change is saved and committed.
        if (app.appData.guideData.guideIndex < 4)
        {
            app.appData.guideData.guideIndex = 4;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
        }
        else if (app.appData.guideData.guideIndex < 6)
        {
            app.appData.guideData.guideIndex = 6;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
        }
        else if (app.appData.guideData.guideIndex < 9)
        {
            app.appData.guideData.guideIndex = 9;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
        }

        // Listeners fire only on later changes, so every display is filled once here;
        // OnLvRewardChange and OnShopRewardChange also attach the per-entry listeners that DoStop
        // later removes.
        OnCoinChange();
        OnDiamondChange();
        OnExpChange();
        OnDanChange();
        OnLvRewardChange();
        OnSignRewardChange();
        OnDialRewardChange();
        OnShopRewardChange();
        OnTaskChange();
        OnItemChange();
        onNewbieEquipChange();
        OnSelectRoleChange();
        // Registration makes secondUpdate run, which keeps the rank countdown text current.
        app.updateSystem.regist(this);
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        // Cancels the pending showRoleImage call if the lobby stops within its delay.
        CancelInvoke();
        app.updateSystem.unregist(this);
        app.appData.userInfo.unregist(UserInfo.LEVEL_CHANGE, OnExpChange);
        app.appData.userInfo.unregist(UserInfo.EXP_CHANGE, OnExpChange);
        app.appData.userInfo.unregist(UserInfo.COIN_CHANGE, OnCoinChange);
        app.appData.userInfo.unregist("diamond-change", OnDiamondChange);
        app.appData.userInfo.unregist(UserInfo.RANK_CHANGE, OnDanChange);
        app.appData.userInfo.unregist(UserInfo.SELECT_ROLE_CHANGE, OnSelectRoleChange);
        app.appData.taskData.unregist(TaskData.TASK_LIST_CHANGE, OnTaskChange);
        app.appData.signInfo.unregist(SignInfo.DAY_CHANGE, OnSignRewardChange);
        app.appData.userInfo.unregist(UserInfo.DIAL_FREE_COUNT, OnDialRewardChange);
        app.appData.userInfo.unregist(UserInfo.NEWBIE_EQUIP_TIME, onNewbieEquipChange);

        app.appData.itemData.unregist("item-change", OnItemChange);


        // These loops undo the per-entry registrations made inside checkedShopFree and
        // checkLvRedPoint.
        var num = app.appData.shopItemsData.shopItemDatas.Count;
        for (var i = 0; i < num; i++)
        {
            var shopInfo = app.appData.shopItemsData.shopItemDatas[i];
            if (shopInfo != null) shopInfo.unregist(ShopItemInfo.ITEM_CHANGE, OnShopRewardChange);
        }

        num = app.appData.levelRewardData.list.Count;
        for (var i = 0; i < num; i++)
        {
            var lvRewardInfo = app.appData.levelRewardData.list[i];
            if (lvRewardInfo != null) lvRewardInfo.unregist("state-change", OnLvRewardChange);
        }

        if (currentRankInfo != null) currentRankInfo.unregist("rank-change", OnRankChange);

        return base.DoStop();
    }

    private void OnCoinChange(object[] args = null)
    {
        // Coins are formatted by BigNumUtils with 2 as the second argument; the destroyed check
        // skips the write once the text object is gone.
        if (!coinTxt.IsDestroyed()) coinTxt.text = BigNumUtils.ToString(app.appData.userInfo.coin, 2);
    }

    private void OnDiamondChange(object[] args = null)
    {
        diamondTxt.text = app.appData.userInfo.diamonds.ToString();
    }

    private void OnExpChange(object[] args = null)
    {
        lvTxt.text = app.appData.userInfo.level.ToString();
        // Level is used as a 1-based index, so row level-1 holds the experience needed. Example:
        // level 3, exp 150, row 2 Exp 300 gives fill 0.5; the float cast avoids integer division.
        var needExp = app.appData.levelRewardData.list[app.appData.userInfo.level - 1].config.Exp;
        expBar.fillAmount = (float) app.appData.userInfo.exp / needExp;
    }

    private void OnDanChange(object[] args = null)
    {
        // The tier row is found by matching its config ID to the user's Dan value.
        var danRew = app.appData.danRewardData.list.Find(reward => reward.config.ID == app.appData.userInfo.Dan);
        var starImgIcon = 1;
        // The stars of an earlier call are cleared first, so the grid shows only the current tier's.
        for (var i = 0; i < starGrid.transform.childCount; i++)
        {
            var star = starGrid.transform.GetChild(i);
            if (star != starImg.transform) Destroy(star.gameObject);
        }
        // One star per star slot of the tier; slots up to DanStar use sprite 1 and the rest sprite
        // 2. Example: Star 3 and DanStar 2 give 1, 1, 2.
        for (var i = 1; i <= danRew.config.Star; i++)
        {
            // Clones of the template are activated one by one; the template itself is skipped by
            // the clearing loop above.
            var lobbyIcon = Instantiate(starImg, starGrid.transform);
            starImgIcon = app.appData.userInfo.DanStar >= i ? 1 : 2;
            lobbyIcon.sprite = app.assetSystem.LoadLobbySpriteAsset("lobby_star" + starImgIcon);
            lobbyIcon.gameObject.SetActive(true);
        }

        dan.transform.GetComponent<Image>().sprite = app.assetSystem.LoadDanIconAsset(danRew.config.Icon, false);
        danTxt.text = danRew.config.Name;
        dan.gameObject.SetActive(true);
    }

    private void OnSelectRoleChange(object[] args = null)
    {
        var roleInfo = app.appData.roleData.GetRoleInfoById(app.appData.userInfo.roldId);

        // The old entry's listener is removed first so a role change does not leave it driving
        // rankTxt.
        if (currentRankInfo != null) currentRankInfo.unregist("rank-change", OnRankChange);

        // The entry list is chosen by the current rank type and the role's career, and the entry
        // with a null config is the one tracked.
        currentRankInfo = app.appData.rankData.rankByType[app.appData.rankData.RankType][roleInfo.config.Career]
            .Find(info => info.config == null);
        currentRankInfo.regist("rank-change", OnRankChange);
        // Called directly so the text shows the new entry's rank without waiting for an event.
        OnRankChange();
    }

    private void OnRankChange(object[] args = null)
    {
        rankTxt.text = currentRankInfo.Rank.ToString();
    }

    private void OnLvRewardChange(object[] args = null)
    {
        // The red dot and the animation share one visibility flag; Play is called in both cases.
        var isShowLvRed = checkLvRedPoint();
        lv_red.gameObject.SetActive(isShowLvRed);
        level_reward_ani.gameObject.SetActive(isShowLvRed);
        level_reward_ani.Play();
    }

    private void OnSignRewardChange(object[] args = null)
    {
        // Signed-in today means lastSignTime, read as ticks, falls on the current day; the red dot
        // shows only when fewer than 7 days are done and today is not yet signed.
        var isSign = Utils.SameDay(DateTime.Now, new DateTime(app.appData.signInfo.lastSignTime));
        sign_red.gameObject.SetActive(app.appData.signInfo.day < 7 && !isSign);

        // Signed days show today's config, otherwise the next day's. Example: day 3 unsigned shows
        // day 4; day 7 signed shows 7; day 7 unsigned gives 8 and hides everything.
        var day = isSign ? app.appData.signInfo.day : app.appData.signInfo.day + 1;

        if (day <= 7)
        {
            var signConfig = app.configData.signConfig[day];
            if (isSign)
            {
                // The literal text "null" in a config field means no special icon or tip, so the
                // plain sign button is used instead of sign2.
                sign.gameObject.SetActive(signConfig.SignedIcon == "null");
                sign2.gameObject.SetActive(signConfig.SignedIcon != "null");
                signTips.gameObject.SetActive(signConfig.SignedTips != "null");
                // activeSelf reflects the SetActive call just above, so the tip is filled only
                // when it was switched on.
                if (signTips.gameObject.activeSelf)
                {
                    signTipsTxt.text = signConfig.SignedTips;
                    signTips.sprite = app.assetSystem.LoadLobbySpriteAsset(signConfig.SignedTipsBack);
                }

                if (sign2.gameObject.activeSelf)
                {
                    sing2Back.sprite = app.assetSystem.LoadLobbySpriteAsset(signConfig.SignedEffect);
                    sign2Image.sprite = app.assetSystem.LoadLobbySpriteAsset(signConfig.SignedIcon);
                    sign2Image.SetNativeSize();
                }
            }
            else
            {
                sign.gameObject.SetActive(signConfig.Icon == "null");
                sign2.gameObject.SetActive(signConfig.Icon != "null");
                signTips.gameObject.SetActive(signConfig.Tips != "null");
                if (signTips.gameObject.activeSelf)
                {
                    signTipsTxt.text = signConfig.Tips;
                    signTips.sprite = app.assetSystem.LoadLobbySpriteAsset(signConfig.TipsBack);
                }

                if (sign2.gameObject.activeSelf)
                {
                    sing2Back.sprite = app.assetSystem.LoadLobbySpriteAsset(signConfig.Effect);
                    sign2Image.sprite = app.assetSystem.LoadLobbySpriteAsset(signConfig.Icon);
                    sign2Image.SetNativeSize();
                }
            }
        }
        else
        {
            sign.gameObject.SetActive(false);
            sign2.gameObject.SetActive(false);
            signTips.gameObject.SetActive(false);
        }
    }

    private void OnDialRewardChange(object[] args = null)
    {
        // The dial dot shows when free spins remain or the item with config ID 20001 has a
        // positive count; OnItemChange repeats this so inventory changes also update it.
        var ticketItem = app.appData.itemData.items.Find(item => item.config.ID == 20001);
        dial_red.gameObject.SetActive(app.appData.userInfo.dialFree > 0 ||
                                      (ticketItem != null && ticketItem.count > 0));
    }

    private void OnShopRewardChange(object[] args = null)
    {
        var isShowShopRed = checkedShopFree();
        shop_red.gameObject.SetActive(isShowShopRed);
    }

    private void OnTaskChange(object[] args = null)
    {
        task_red.gameObject.SetActive(app.appData.taskData.HasCompletedTask());
    }

    private void onNewbieEquipChange(object[] args = null)
    {
        newbie.gameObject.SetActive(app.appData.userInfo.IsShowNewbieEquip());
        // A time of 0 always shows the first set; otherwise parity picks the set. Example: 4 gives
        // "xinshoutaozhuang", 3 gives "shipintao".
        if (app.appData.userInfo.newbieEquipTime == 0)
        {
            newbieIcon.GetComponent<Image>().sprite = app.assetSystem.LoadLobbySpriteAsset("xinshoutaozhuang");
            newbieText.text = "新手套装";
        }
        else
        {
            newbieIcon.GetComponent<Image>().sprite =
                app.assetSystem.LoadLobbySpriteAsset(app.appData.userInfo.newbieEquipTime % 2 == 0
                    ? "xinshoutaozhuang"
                    : "shipintao");
            newbieText.text = app.appData.userInfo.newbieEquipTime % 2 == 0 ? "新手套装" : "极品首饰";
        }
    }

    private void OnItemChange(object[] args = null)
    {
        var info = app.appData.roleData.GetRoleInfoById(app.appData.userInfo.roldId);
        var showEquipRed = false;
        // For each equipment slot, candidates of that slot's type for the role's career are
        // checked; the dot shows if a slot is empty while candidates exist, or its item's fight is
        // below the best candidate's. The first hit ends the loop.
        for (var i = 0; i < info.equipInfos.Count; i++)
        {
            var type = EquipInfo.GetTypeByPos(i);
            var equips = app.appData.itemData.GetEquipByTypeAndCareer(type, info.config.Career);
            if (equips.Count > 0)
            {
                if (info.equipInfos[i].itemInfo == null)
                {
                    showEquipRed = true;
                    break;
                }

                // Sorted by fight descending, so equips[0] is the strongest candidate.
                equips.Sort((a, b) => b.fight - a.fight);
                if (info.equipInfos[i].itemInfo.fight < equips[0].fight)
                {
                    showEquipRed = true;
                    break;
                }
            }
        }

        equip_red.gameObject.SetActive(showEquipRed);

        var ticketItem = app.appData.itemData.items.Find(item => item.config.ID == 20001);
        dial_red.gameObject.SetActive(app.appData.userInfo.dialFree > 0 ||
                                      (ticketItem != null && ticketItem.count > 0));

        // A stored date of today means the daily free boss try is used, so the remaining count of
        // item 20006 is shown ("0" if absent); otherwise the free badge is shown.
        var isTips = Utils.SameDay(app.localStorageSystem.GetDate("boss_ticket_time"), DateTime.Now);
        if (isTips)
        {
            BossFre.gameObject.SetActive(false);
            BossTickImg.gameObject.SetActive(true);
            // 剩余次数
            var bossTicket = app.appData.itemData.items.Find(item => item.config.ID == 20006);
            BossTick.text = bossTicket == null ? "0" : bossTicket.count.ToString();
        }
        else
        {
            BossFre.gameObject.SetActive(true);
            BossTickImg.gameObject.SetActive(false);
            // 剩余次数
            BossTick.text = "";
        }
    }

    private void showRoleImage()
    {
        RoleImage.SetActive(true);
    }

    public void startGameClick()
    {
        // The battle-scene flag is set before entering; reaching guide step 10 also closes it,
        // saves and reports it.
        app.appData.mergeData.isInBattleScene = true;
        if (app.appData.guideData.isInStep(10))
        {
            app.appData.guideData.closeIndex = 10;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
            app.cpsSystem.EventRequest("23", "1");
        }

        BattleFlowUtils.EnterPvp(app);
    }

    private void startBossGameClick()
    {
        // The first boss attempt each day is free; its date is stored before the battle starts,
        // which also flips OnItemChange to show the ticket count.
        if (!Utils.SameDay(app.localStorageSystem.GetDate("boss_ticket_time"), DateTime.Now))
        {
            // 免费挑战一次
            app.localStorageSystem.SetDate("boss_ticket_time", DateTime.Now);
            app.appData.mergeData.isInBattleScene = true;
            app.cpsSystem.ExtraRequest("51001", "1");
            BattleFlowUtils.TrialAndBattle(app, BattleType.Boss, BattleModelType.Primary);
            return;
        }

        var ticketItem = app.appData.itemData.GetItemByType(ItemType.Boss_Ticket);
        if (ticketItem != null && ticketItem.count > 0)
        {
            // The ticket is spent, committed and saved before the battle begins.
            ticketItem.count -= 1;
            ticketItem.commit();
            new SaveItemInfoCmd(app).Send();
            app.appData.mergeData.isInBattleScene = true;
            app.cpsSystem.ExtraRequest("51001", "1");
            BattleFlowUtils.TrialAndBattle(app, BattleType.Boss, BattleModelType.Primary);
        }
        else if (!app.adSystem.IsAdWipe() &&
                 !Utils.SameDay(DateTime.Now, app.localStorageSystem.GetDate("boss_ticket")))
        {
            stage.AddSystem(new BossTicketSystem());
        }
        else
        {
            app.tipsSystem.Show("进行对战或大转盘获得挑战券");
        }
    }

    public void addCoinClick()
    {
        stage.AddSystem(new BuyCoinSystem());
    }

    public void addDiamondClick()
    {
        stage.AddSystem(new BuyDiamondSystem());
    }

    public void levelRewardClick()
    {
        stage.AddSystem(new LevelRewardSystem());
    }

    public void shopClick()
    {
        stage.AddSystem(new ShopSystem());
    }

    public void equipClick()
    {
        // RoleAndEquipData 1 here and 0 in heroClick choose which view RoleAndEquipSystem opens
        // with.
        stage.AddSystem(new RoleAndEquipSystem(), new RoleAndEquipData(1));
    }

    public void heroClick()
    {
        // Reaching guide step 6 here closes it and reports the event before the screen opens.
        if (app.appData.guideData.isInStep(6))
        {
            app.appData.guideData.closeIndex = 6;
            app.appData.guideData.commit();
            app.cpsSystem.EventRequest("20", "1");
        }

        stage.AddSystem(new RoleAndEquipSystem(), new RoleAndEquipData(0));
    }

    private void settingClick()
    {
        stage.AddSystem(new SettingSystem());
    }

    private void moreGameClick()
    {
        app.platformSystem.OpenLeisureArea();
    }

    private void taskClick()
    {
        app.cpsSystem.EventRequest("16001", "1");
        stage.AddSystem(new TaskSystem());
    }

    public void signClick()
    {
        stage.AddSystem(new SignSystem());
    }

    public void danClick()
    {
        stage.AddSystem(new DanRewardSystem());
    }

    public void onDialBtnClick()
    {
        app.cpsSystem.EventRequest("100006", "1");
        stage.AddSystem(new DialSystem());
    }

    private void OnNewbieClick()
    {
        stage.AddSystem(new NewbieEquipSystem());
    }

    private void OnSkinClick()
    {
        app.cpsSystem.EventRequest("70001", "1");
        var data = new WeaponSkinSystemData();
        var roleInfo = app.appData.roleData.roles.Find(r => r.roleId == app.appData.userInfo.roldId);
        // The default skin weapon type comes from the item in equipment slot 0 of the selected
        // role.
        data.defaultWeaponType = roleInfo.equipInfos[0].itemInfo.config.WeaponType;
        stage.AddSystem(new WeaponSkinSystem(), data);
    }

    private void rankClick()
    {
        app.cpsSystem.EventRequest("80001", "1");
        stage.AddSystem(new RankSystem());
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Horizontal drag rotates the role model about Y. Example: delta.x of 10 subtracts 10
        // degrees; commit passes the change on to UIRoleSystem.
        if (system == null) return;
        var roleBean = stage.GetBean<UIRoleSystem>();
        if (roleBean != null)
        {
            var roleData = roleBean.systemData as UIRoleData;
            roleData.localEulerAngles = roleData.localEulerAngles + new Vector3(0, -eventData.delta.x, 0);
            roleData.commit();
        }
    }

    /// <summary>
    /// Runs over every entry on each call, moving its listener (remove, then add) so repeated calls
    /// do not stack handlers.
    /// </summary>
    private bool checkLvRedPoint()
    {
        var count = app.appData.levelRewardData.list.Count;
        var isRedPoint = false;
        for (var i = 0; i < count; i++)
        {
            var rewardInfo = app.appData.levelRewardData.list[i];
            if (rewardInfo != null) rewardInfo.unregist("state-change", OnLvRewardChange);
            rewardInfo.regist("state-change", OnLvRewardChange);
            // Only entries with ID at or below the level count; once one has state or state2
            // false, the guard keeps the flag true for the rest of the loop.
            if (rewardInfo.ID <= app.appData.userInfo.level && !isRedPoint)
            {
                isRedPoint = rewardInfo.state == false || rewardInfo.state2 == false;
            }
        }

        return isRedPoint;
    }

    /// <summary>
    /// Like checkLvRedPoint, it re-attaches a listener to every entry; the dot shows if any Free or
    /// Vedio item has receiveStatus 0.
    /// </summary>
    private bool checkedShopFree()
    {
        var count = app.appData.shopItemsData.shopItemDatas.Count;
        var full = false;
        for (var i = 0; i < count; i++)
        {
            var shopInfo = app.appData.shopItemsData.shopItemDatas[i];

            if (shopInfo != null) shopInfo.unregist(ShopItemInfo.ITEM_CHANGE, OnShopRewardChange);
            shopInfo.regist(ShopItemInfo.ITEM_CHANGE, OnShopRewardChange);

            if (shopInfo.config.Currency == CurrencyType.Free || shopInfo.config.Currency == CurrencyType.Vedio)
            {
                if (full == false)
                {
                    full = shopInfo.receiveStatus == 0;
                }
            }
        }

        return full;
    }

    /// <summary>
    /// Empty because only the once-per-second tick is used.
    /// </summary>
    public void frameUpdate(float delta)
    {
    }

    public void secondUpdate()
    {
        // The remaining time to RewardTime is cut to whole seconds and formatted with clockFormat,
        // with true as its second argument.
        var span = app.appData.rankData.RewardTime - DateTime.Now;
        rankTime.text = Utils.clockFormat(Convert.ToInt32(span.TotalSeconds), true);
    }
}
