/*
 * Checks the lobby view against app data: the new player's displays and red points, their updates
 * after data changes, the boss entry order of free try, ticket, ticket screen and tip, the system
 * each button adds, preview drag and guide progress. Data is changed in place and then commit() is
 * called, and most assertions follow with no frame stepped, so they depend on the lobby reacting
 * to the change event itself. Restarts on one data folder check what the lobby and its commands
 * saved.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>Clicks a lobby button without running a frame (the boss/PvP flow leaves for the battle).</summary>
    private static void Press(string name)
    {
        TestGame.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    private static bool Active(string name)
    {
        return TestGame.Find(name) != null;
    }

    private static string Printed(Action action)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The finally block restores the previous writer even when the action throws, so later
        // tests print normally.
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    /// <summary>A new player's lobby fills its displays and refreshes them on change events and each second.</summary>
    [Fact]
    public void LobbyShowsTheNewPlayersDisplaysAndFollowsChanges()
    {
        var app = TestGame.Start();
        var user = app.appData.userInfo;
        Assert.Equal("100", TestGame.Text("diamondTxt"));
        Assert.Equal(app.configData.danConfigs[1].Name, TestGame.Text("danTxt"));
        Assert.Equal(app.configData.danConfigs[1].Star, TestGame.Find("starGrid").transform.childCount);
        Assert.Equal("100", TestGame.Text("rankTxt"));
        Assert.Equal("新手套装", TestGame.Text("newbieText"));
        Assert.Equal(Config.isIAP, Active("IAP"));
        Assert.Equal(app.platformSystem.platformInfo.IsShowMoreGameBtn, Active("moreGame"));

        // Thirty frames of 1/30 s add one simulated second, enough for the once-a-second refresh;
        // the extra half second keeps the whole-second display at 100 s while real time passes.
        app.appData.rankData.RewardTime = DateTime.Now.AddSeconds(100.5);
        TestGame.Frames(30);
        Assert.Equal("00:01:40", TestGame.Text("rankTime"));
        app.appData.rankData.RewardTime = DateTime.Now.AddSeconds(50.5);
        TestGame.Frames(30);
        Assert.Equal("00:00:50", TestGame.Text("rankTime"));

        // One commit after several field changes refreshes every affected display: 1234567 shows
        // as 1.23M and the exp bar as 25 over the level 1 Exp.
        user.coin = 1234567;
        user.diamonds = 7;
        user.exp = 25;
        user.Dan = 2;
        user.newbieEquipTime = 1;
        user.commit();
        Assert.Equal("1.23M", TestGame.Text("coinTxt"));
        Assert.Equal("7", TestGame.Text("diamondTxt"));
        Assert.Equal(25f / app.appData.levelRewardData.list[0].config.Exp, TestGame.Find("expBar").GetComponent<Image>().fillAmount);
        Assert.Equal(app.configData.danConfigs[2].Name, TestGame.Text("danTxt"));
        // The dan name updates on commit, but the star icons are counted only after a frame.
        TestGame.Frames(1);
        Assert.Equal(app.configData.danConfigs[2].Star, TestGame.Find("starGrid").transform.childCount);
        Assert.Equal("极品首饰", TestGame.Text("newbieText"));
        // Level 2 with newbieEquipTime 4 hides the newbie button.
        user.level = 2;
        user.newbieEquipTime = 4;
        user.commit();
        Assert.Equal("2", TestGame.Text("lvTxt"));
        Assert.False(Active("newbie"));

        // The rank text follows the first Warrior entry of the current rank type.
        var rankInfo = app.appData.rankData.rankByType[app.appData.rankData.RankType][CareerType.Warrior][0];
        rankInfo.Rank = 42;
        rankInfo.commit();
        Assert.Equal("42", TestGame.Text("rankTxt"));
    }

    /// <summary>Each red point lights on its own rule and follows the data's change events.</summary>
    [Fact]
    public void RedPointsFollowTheirRules()
    {
        var app = TestGame.Start();
        var data = app.appData;
        // A new player has the level, sign, dial and shop red points lit and the task and equip
        // ones off.
        Assert.True(Active("lv_red"));
        Assert.True(Active("sign_red"));
        Assert.True(Active("dial_red"));
        Assert.True(Active("shop_red"));
        Assert.False(Active("task_red"));
        Assert.False(Active("equip_red"));

        // Marking both claims of every reached level clears the level reward red point.
        foreach (var reward in data.levelRewardData.list.Where(r => r.ID <= data.userInfo.level))
        {
            reward.state = true;
            reward.state2 = true;
            reward.commit();
        }
        Assert.False(Active("lv_red"));

        // A sign today turns the red point off; day 7 with no last sign also keeps it off and
        // hides the sign button.
        data.signInfo.day = 1;
        data.signInfo.lastSignTime = DateTime.Now.Ticks;
        data.signInfo.commit();
        Assert.False(Active("sign_red"));
        data.signInfo.lastSignTime = 0;
        data.signInfo.day = 7;
        data.signInfo.commit();
        Assert.False(Active("sign_red"));
        Assert.False(Active("sign"));

        // With no free spins the dial red point goes off and returns once a 20001 item is held.
        data.userInfo.dialFree = 0;
        data.userInfo.commit();
        Assert.False(Active("dial_red"));
        data.itemData.AddItem(new ItemInfo { config = app.configData.itemConfig[20001], count = 1 });
        data.itemData.commit();
        Assert.True(Active("dial_red"));

        foreach (var shopItem in data.shopItemsData.shopItemDatas)
        {
            shopItem.receiveStatus = 1;
            shopItem.commit();
        }
        Assert.False(Active("shop_red"));

        // Task red lights only after a completed id is added and TASK_LIST_CHANGE is raised before
        // commit.
        data.taskData.completedTaskIds.Add(1);
        data.taskData.changeProperty(TaskData.TASK_LIST_CHANGE);
        data.taskData.commit();
        Assert.True(Active("task_red"));

        // A copy of the worn equipment with equal fight does not light equip red; one with fight
        // higher by 1 does.
        var worn = data.roleData.GetRoleInfoById(data.userInfo.roldId).equipInfos[0].itemInfo;
        data.itemData.AddItem(new ItemInfo { config = worn.config, count = 1, fight = worn.fight });
        data.itemData.commit();
        Assert.False(Active("equip_red"));
        data.itemData.AddItem(new ItemInfo { config = worn.config, count = 1, fight = worn.fight + 1 });
        data.itemData.commit();
        Assert.True(Active("equip_red"));
    }

    /// <summary>Boss entry: the daily free try, then a ticket, then BossTicketSystem, then the tip.</summary>
    [Fact]
    public void BossButtonTakesFreeTryThenTicketThenTip()
    {
        var dir = TestGame.NewDataDir();
        var app = TestGame.Start(dir);
        // The first press uses the daily free try, stores today as boss_ticket_time and leaves the
        // lobby for battle.
        Assert.True(Active("BossFre"));
        Assert.False(Active("BossTickImg"));
        Press("startBossGame");
        Assert.True(Utils.SameDay(DateTime.Now, app.localStorageSystem.GetDate("boss_ticket_time")));
        Assert.True(app.appData.mergeData.isInBattleScene);
        Assert.IsNotType<LobbyStage>(app.Stage);

        // The restart is on the same day, so the free try is gone; adding a 20006 ticket updates
        // the count, and pressing spends it and saves a count of 0 to item_data.
        app = TestGame.Start(dir);
        Assert.False(Active("BossFre"));
        Assert.Equal("0", TestGame.Text("BossTick"));
        app.appData.itemData.AddItem(new ItemInfo { config = app.configData.itemConfig[20006], count = 1 });
        app.appData.itemData.commit();
        Assert.Equal("1", TestGame.Text("BossTick"));
        Press("startBossGame");
        Assert.IsNotType<LobbyStage>(app.Stage);
        var saved = JsonConvert.DeserializeObject<ItemData>(app.localStorageSystem.GetString("item_data"));
        Assert.Equal(0, saved.items.Single(i => i.configId == 20006).count);

        // With no free try and no ticket, the press opens BossTicketSystem inside the lobby.
        app = TestGame.Start(dir);
        Press("startBossGame");
        Assert.IsType<LobbyStage>(app.Stage);
        Assert.Contains(app.Stage.systems, s => s is BossTicketSystem);

        // Once boss_ticket is set to now, the press prints the tip and adds no second
        // BossTicketSystem.
        app.localStorageSystem.SetDate("boss_ticket", DateTime.Now);
        var printed = Printed(() => Press("startBossGame"));
        Assert.Contains("tip: 进行对战或大转盘获得挑战券", printed);
        Assert.Single(app.Stage.systems, s => s is BossTicketSystem);
    }

    /// <summary>Each lobby button adds its system (with its data); more games and downloads call the platform.</summary>
    [Fact]
    public void EachButtonAddsItsSystem()
    {
        var app = TestGame.Start();
        var buttons = new (string, Type)[]
        {
            ("shop", typeof(ShopSystem)), ("setting", typeof(SettingSystem)), ("task", typeof(TaskSystem)),
            ("sign", typeof(SignSystem)), ("dan", typeof(DanRewardSystem)), ("dial", typeof(DialSystem)),
            ("newbie", typeof(NewbieEquipSystem)), ("weaponSkin", typeof(WeaponSkinSystem)),
            ("rank", typeof(RankSystem)), ("addCoin", typeof(BuyCoinSystem)), ("addDiamond", typeof(BuyDiamondSystem)),
            ("levelReward", typeof(LevelRewardSystem)), ("hero", typeof(RoleAndEquipSystem)),
            ("equip", typeof(RoleAndEquipSystem)), ("IAP", typeof(IAPSystem)),
        };
        // Each click must add exactly one system at the end of the stage list, of the expected
        // type.
        foreach (var (name, type) in buttons)
        {
            var before = app.Stage.systems.Count;
            TestGame.Click(name);
            Assert.True(app.Stage.systems.Count == before + 1, name);
            Assert.IsType(type, app.Stage.systems[before]);
        }
        var worn = app.appData.roleData.GetRoleInfoById(app.appData.userInfo.roldId).equipInfos[0].itemInfo;
        // The weapon skin screen defaults to the weapon type of the hero's first worn equipment.
        Assert.Equal(worn.config.WeaponType, ((WeaponSkinSystemData)app.Stage.GetBean<WeaponSkinSystem>().systemData).defaultWeaponType);
        // The hero and equip buttons both add RoleAndEquipSystem, opened at initIndex 0 and 1.
        var roleAndEquip = app.Stage.systems.OfType<RoleAndEquipSystem>().Select(s => ((RoleAndEquipData)s.systemData).initIndex);
        Assert.Equal(new[] { 0, 1 }, roleAndEquip);

        Assert.Contains("platform open leisure area", Printed(() => Press("moreGame")));
        // Two presses each of download and extraGame leave both download states at 2 but raise
        // each count only once, with no tip printed.
        var printed = Printed(() =>
        {
            Press("download");
            Press("download");
            Press("extraGame");
            Press("extraGame");
        });
        Assert.Equal(2, app.platformSystem.getDownloadState(2));
        Assert.Equal(2, app.platformSystem.getDownloadState(3));
        Assert.Equal(1, app.appData.userInfo.downloadShouYouCount);
        Assert.Equal(1, app.appData.userInfo.downloadYiDaoCount);
        Assert.DoesNotContain("tip:", printed);
    }

    /// <summary>A drag on the lobby turns the hero preview model.</summary>
    [Fact]
    public void DragTurnsThePreviewModel()
    {
        var app = TestGame.Start();
        var lobby = TestGame.Find("LobbyView(Clone)").GetComponent<LobbyMediator>();
        // Each x delta is subtracted from the y rotation, so drags of 30 and 15 from 0 give -45,
        // stored in UIRoleData and applied to the view.
        lobby.OnDrag(new PointerEventData { delta = new Vector2(30, 0) });
        lobby.OnDrag(new PointerEventData { delta = new Vector2(15, 0) });
        var roleData = (UIRoleData)app.Stage.GetBean<UIRoleSystem>().systemData;
        Assert.Equal(-45f, roleData.localEulerAngles.y);
        Assert.Equal(-45f, TestGame.Find("UIRoleView(Clone)").transform.localEulerAngles.y);
    }

    /// <summary>The guide moves 4, 6, 9 over restarts of the same data, and 7, 8 on the hero screen; steps show and hide; the jump is kept.</summary>
    [Fact]
    public void GuideIndexIsKeptAcrossRestarts()
    {
        // Each start on the same data moves the guide forward: 4 on the first start, 6 on the
        // second, 9 on the third.
        var dir = TestGame.NewDataDir();
        var app = TestGame.Start(dir);
        Assert.Equal(4, app.appData.guideData.guideIndex);
        Assert.True(Active("Step4"));

        app = TestGame.Start(dir);
        Assert.Equal(6, app.appData.guideData.guideIndex);
        Assert.True(Active("Step6"));
        Assert.False(Active("Step4"));
        // Within a run, opening the hero screen swaps step 6 for 7, and turning on the equip
        // toggle swaps 7 for 8.
        TestGame.Click("hero");
        Assert.False(Active("Step6"));
        Assert.True(Active("Step7"));
        TestGame.Find("equipToggle").GetComponent<Toggle>().isOn = true;
        Assert.False(Active("Step7"));
        Assert.True(Active("Step8"));

        app = TestGame.Start(dir);
        Assert.Equal(9, app.appData.guideData.guideIndex);
        // The jump button on step 9 needs a frame to hide the step, and the next start on the same
        // data resumes at index 20.
        TestGame.Find("Step9").transform.Find("jump").GetComponent<Button>().onClick.Invoke();
        TestGame.Frames(1);
        Assert.False(Active("Step9"));

        app = TestGame.Start(dir);
        Assert.Equal(20, app.appData.guideData.guideIndex);
    }
}
