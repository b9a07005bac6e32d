/*
 * Drives the level reward screen through a real game start. Each test writes a player level into
 * fresh save data and restarts on that data so the lobby reads it. It then opens the screen from
 * its lobby button and reads the row mediators' private view fields through reflection. Claims
 * invoke row buttons directly, and Console output is captured, because ad and tip messages show up
 * only as printed text. Persistence is checked by starting again on the same data folder and
 * reading back the reward list, currencies, items and hero status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelRewardTests
{
    /// <summary>
    /// The first start creates default save data; the level is then set and written with
    /// SaveUserInfoCmd, and a second start on the same folder loads it, so screens built at start
    /// see the new level. A null dir gets a fresh folder, while passing one lets the test restart
    /// on the same save later.
    /// </summary>
    private static GameApp AtLevel(int level, string dir)
    {
        dir = dir ?? TestGame.NewDataDir();
        var app = TestGame.Start(dir);
        app.appData.userInfo.level = level;
        new SaveUserInfoCmd(app).Send();
        return TestGame.Start(dir);
    }

    /// <summary>
    /// Click also runs one frame, so the screen is built before its LevelRewardItemMediator rows
    /// are collected in mediator order; the tests treat row i as level i + 1.
    /// </summary>
    private static List<LevelRewardItemMediator> Open(GameApp app)
    {
        TestGame.Click("levelReward");
        return app.Stage.GetBean<LevelRewardSystem>().mediators.OfType<LevelRewardItemMediator>().ToList();
    }

    /// <summary>
    /// Binds public and non-public instance fields so private view references of a mediator can be
    /// read; an unknown name makes GetField return null and the GetValue call throws.
    /// </summary>
    private static T F<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    /// <summary>
    /// Uses activeInHierarchy, so a node counts as shown only when all of its parents are active as
    /// well.
    /// </summary>
    private static bool On(Component row, string name)
    {
        return F<GameObject>(row, name).activeInHierarchy;
    }

    /// <summary>
    /// The button's handlers run synchronously with no frame stepped, and everything they print in
    /// the meantime is returned; the previous writer is put back so later output is not captured.
    /// </summary>
    private static string Tap(Component row, string button)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        F<Button>(row, button).onClick.Invoke();
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// An item the player does not hold counts as 0 rather than failing on null.
    /// </summary>
    private static int Count(GameApp app, int configId)
    {
        var item = app.appData.itemData.GetItemByConfigId(configId);
        return item == null ? 0 : item.count;
    }

    /// <summary>Both boxes of chest 1001 always roll one 20002, so rolls can be counted.</summary>
    private static void FixBoxes(GameApp app)
    {
        foreach (int box in new[] { 1, 2 })
        {
            // Box ids 1 and 2 each get a single entry of weight 1, so every box roll yields
            // exactly one 20002 and the item count equals the number of rolls.
            app.configData.boxByBoxIdConfigs[box] = new List<BoxConfig> { new BoxConfig { ItemId = 20002, ItemNum = 1, Weight = 1 } };
        }
    }

    /// <summary>The lobby button opens one row per level (with an interstitial), reached rows claimable, and close removes it.</summary>
    [Fact]
    public void ScreenShowsARowPerLevelAndCloses()
    {
        var app = AtLevel(3, null);
        // The in-memory config is edited before the screen opens, so row 2 is built from the
        // changed video reward.
        app.configData.playerExpConfigs[3].VedioRewards[0] = 3;
        // Console is captured around opening to see the interstitial ad message printed on the way
        // in.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        var rows = Open(app);
        Console.SetOut(console);
        Assert.Contains("ad screen insertion", output.ToString());
        Assert.Equal(app.configData.playerExpConfigs.Count, rows.Count);
        for (int i = 0; i < rows.Count; i++)
        {
            Assert.Equal((i + 1).ToString(), F<Text>(rows[i], "levelNode").text);
            // At level 3, rows 0 to 2 are reached and show both red points and the line, while
            // rows 3 and up show the lock nodes instead.
            Assert.Equal(i < 3, On(rows[i], "red_free") && On(rows[i], "red_video") && On(rows[i], "line"));
            Assert.Equal(i >= 3, On(rows[i], "free_unlock") && On(rows[i], "vedio_unlock"));
            // Parsed as (i == 2) == On(...): the one-key node shows only on the row of the current
            // level, here index 2.
            Assert.True(i == 2 == On(rows[i], "getBtnNode"), "row " + i);
        }
        Assert.Equal("200", F<Text>(rows[0], "num_free").text);
        // Row 1 is a reached, unclaimed chest and shakes; row 5 is beyond level 3 and does not.
        Assert.True(F<AnimationState>(rows[1], "shake1").enabled);
        Assert.False(F<AnimationState>(rows[5], "shake1").enabled);
        Assert.Equal("神射手", F<Text>(rows[2], "num_free").text);
        Assert.Equal("大法师", F<Text>(rows[2], "num_video").text);

        TestGame.Click("btnClose");
        Assert.Null(app.Stage.GetBean<LevelRewardSystem>());
        Assert.Null(TestGame.Find("LevelUpAward(Clone)"));
    }

    /// <summary>GetLevelRewardCmd builds unclaimed rows from the config and saves them, or reads back the saved states.</summary>
    [Fact]
    public void GetLevelRewardCmdBuildsOrLoads()
    {
        string dir = TestGame.NewDataDir();
        var app = TestGame.Start(dir);
        var list = app.appData.levelRewardData.list;
        // The first start has no saved rewards, so the list is built with one unclaimed row per
        // config level in ascending ID order and saved as JSON under level_reward.
        Assert.Equal(app.configData.playerExpConfigs.Keys.OrderBy(k => k), list.Select(r => r.ID));
        Assert.All(list, r => Assert.False(r.state || r.state2));
        Assert.Contains("\"ID\": 10", app.localStorageSystem.GetString("level_reward"));

        // After the video state of level 2 is saved, the restart must read saved states back
        // instead of rebuilding, while config is relinked to the same config object.
        list[1].state2 = true;
        new SaveLevelRewardCmd(app).Send();
        app = TestGame.Start(dir);
        list = app.appData.levelRewardData.list;
        Assert.True(list[1].state2);
        Assert.False(list[1].state);
        Assert.Same(app.configData.playerExpConfigs[2], list[1].config);
    }

    /// <summary>A free item claim grants and saves the items, flies the effects and stays claimed after a restart; the video claim grants after the ad.</summary>
    [Fact]
    public void FreeAndVideoItemClaims()
    {
        string dir = TestGame.NewDataDir();
        var app = AtLevel(3, dir);
        var row = Open(app)[0];
        var coinEffect = app.Stage.GetBean<LevelRewardSystem>().mediators.OfType<CoinEffectMediator>().Single();
        // The coin effect places its 10 sprites during the tap, but the coin total only reaches
        // 1200 (1000 start + 200) after one frame; diamonds go from 100 to 110.
        Tap(row, "btn_nomal");
        Assert.Equal(10, coinEffect.used.Count);
        TestGame.Frames(1);
        Assert.Equal(1200, app.appData.userInfo.coin);
        Assert.Equal(110, app.appData.userInfo.diamonds);
        Assert.Equal("1.20K", TestGame.Text("coinNum"));
        Assert.False(On(row, "red_free"));
        Assert.True(F<Image>(row, "free_finish").gameObject.activeSelf);

        // After a restart the free claim is still marked, so tapping it again adds no coins.
        app = TestGame.Start(dir);
        Assert.Equal(1200, app.appData.userInfo.coin);
        row = Open(app)[0];
        Assert.False(On(row, "red_free"));
        Tap(row, "btn_nomal");
        Assert.Equal(1200, app.appData.userInfo.coin);

        // The video claim prints the ad call and then grants at once, taking diamonds from 110 to
        // 130 with no frame stepped.
        Assert.Contains("cps 7201", Tap(row, "btn_video"));
        Assert.Equal(130, app.appData.userInfo.diamonds);
        Assert.False(On(row, "red_video"));
        Assert.True(TestGame.Start(dir).appData.levelRewardData.list[0].state2);
    }

    /// <summary>A free chest claim opens the chest into one rolled item per box and saves them.</summary>
    [Fact]
    public void FreeChestClaimGivesRolledItems()
    {
        string dir = TestGame.NewDataDir();
        var app = AtLevel(3, dir);
        FixBoxes(app);
        var row = Open(app)[1];
        // Row 1 is a chest with two boxes, each fixed to one 20002, so the free claim gives 2
        // items and stops the shake.
        Tap(row, "btn_nomal");
        Assert.Equal(2, Count(app, 20002));
        Assert.False(F<AnimationState>(row, "shake1").enabled);
        Assert.Equal(2, Count(TestGame.Start(dir), 20002));
    }

    /// <summary>The free hero claim collects the hero (saved), which opens the video claim; that one unlocks it.</summary>
    [Fact]
    public void HeroClaimCollectsThenUnlocks()
    {
        string dir = TestGame.NewDataDir();
        var app = AtLevel(3, dir);
        var row = Open(app)[2];
        // The video claim is refused with a tip before the free claim has collected the hero, and
        // its state stays false.
        Assert.Contains("tip: 先解锁英雄", Tap(row, "btn_video"));
        Assert.False(app.appData.levelRewardData.list[2].state2);

        // The free claim sets hero 2 to COLLECTED and lights the video red point; after a restart
        // the video claim raises it to UNLOCK.
        Tap(row, "btn_nomal");
        Assert.Equal((int)ROLE_STATU.COLLECTED, app.appData.roleData.GetRoleInfoById(2).status);
        Assert.False(On(row, "red_free"));
        Assert.True(On(row, "red_video"));
        app = TestGame.Start(dir);
        Assert.Equal((int)ROLE_STATU.COLLECTED, app.appData.roleData.GetRoleInfoById(2).status);
        row = Open(app)[2];
        Assert.True(On(row, "red_video"));
        Tap(row, "btn_video");
        Assert.False(On(row, "red_video"));
        Assert.Equal((int)ROLE_STATU.UNLOCK, TestGame.Start(dir).appData.roleData.GetRoleInfoById(2).status);
    }

    /// <summary>One key claims every reached, unclaimed free reward, each chest opened LevelRewardNums times.</summary>
    [Fact]
    public void OneKeyClaimsTheRest()
    {
        string dir = TestGame.NewDataDir();
        var app = AtLevel(6, dir);
        FixBoxes(app);
        var rows = Open(app);
        // Row 0 is claimed by hand first, so one key must skip it: coins end at 1700 and diamonds
        // stay at 110 instead of regranting row 0.
        Tap(rows[0], "btn_nomal");
        Tap(rows[5], "btnOneKey");
        TestGame.Frames(1);
        Assert.Equal(1700, app.appData.userInfo.coin);
        Assert.Equal(110, app.appData.userInfo.diamonds);
        // With FixBoxes every box roll yields one 20002, so this count equals the number of box
        // rolls the chests made.
        Assert.Equal(2 + 2 * 2, Count(app, 20002));
        Assert.Equal(1, Count(app, 20001));
        Assert.Equal((int)ROLE_STATU.COLLECTED, app.appData.roleData.GetRoleInfoById(2).status);
        Assert.False(On(rows[5], "getBtnNode"));
        Assert.All(rows.Take(6), r => Assert.False(On(r, "red_free")));

        var list = TestGame.Start(dir).appData.levelRewardData.list;
        // Saved free states are set exactly for levels 1 to 6, and no video state is set by the
        // one-key claim.
        Assert.Equal(list.Select(r => r.ID <= 6), list.Select(r => r.state));
        Assert.All(list, r => Assert.False(r.state2));
    }
}
