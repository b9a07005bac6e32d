/*
 * Drives the in-app purchase screen end to end through TestGame. A test opens the screen from the
 * lobby, taps a product slot's button and then checks what the app reports: the printed tip, the
 * buyable state of each slot, and the inventory, role, skin and ad-removal data. Tests that share
 * a data directory restart the game on it, so their checks read what an earlier run saved.
 */
using System;
using System.IO;
using System.Linq;
using Logic.Battle.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IapTests
{
    /// <summary>
    /// Each call starts a new game, so tests replace their app reference with the one returned and
    /// read appData from it.
    /// </summary>
    private static GameApp OpenIap(string dir = null)
    {
        var app = TestGame.Start(dir);
        TestGame.Click("IAP");
        return app;
    }

    /// <summary>
    /// Console.Out is restored in finally even if act throws, so the text returned holds only what
    /// act printed; tests match its "tip: " lines.
    /// </summary>
    private static string Tips(Action act)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { act(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    private static Transform Part(int item, string name)
    {
        // The slot is found by its GameObject name, then the child by Transform.Find; a missing
        // child gives null, which callers dereference without a check.
        return TestGame.Find("items[" + item + "]").transform.Find(name);
    }

    private static void Tap(int item)
    {
        // Invoking onClick directly runs the handler whatever interactable says; the frame after
        // it lets the result apply before the test checks.
        Part(item, "Btn").GetComponent<Button>().onClick.Invoke();
        TestGame.Frames(1);
    }

    /// <summary>
    /// All three must hold, so a slot showing its Received marker counts as not buyable even when
    /// its button is enabled.
    /// </summary>
    private static bool Buyable(int item)
    {
        return Part(item, "Btn").GetComponent<Button>().interactable
            && Part(item, "Content").gameObject.activeSelf && !Part(item, "Received").gameObject.activeSelf;
    }

    private static int Count(GameApp app, int id)
    {
        var item = app.appData.itemData.GetItemByConfigId(id);
        // A missing item and a count of zero both give 0.
        return item == null ? 0 : item.count;
    }

    /// The lobby's IAP button opens the screen with its items bound in order; close and leave remove it.
    [Fact]
    public void IapScreenOpensFromLobbyAndCloses()
    {
        var app = OpenIap();
        // The query is lazy and runs inside Assert.Equal; the expected order is the binding order
        // of slots 0 to 4, not sorted by product number.
        var products = Enumerable.Range(0, 5).Select(i => TestGame.Find("items[" + i + "]").GetComponent<IAPItemMediator>().product);
        Assert.Equal(new[] { "product_3", "product_4", "product_1", "product_2", "product_6" }, products);
        Assert.All(Enumerable.Range(0, 5), i => Assert.True(Buyable(i)));
        // Each pass closes the screen with one button, checks that the view and the IAPSystem bean
        // are gone, then reopens it so the next button has a screen to close.
        foreach (var button in new[] { "BtnClose", "BtnLeave" })
        {
            Assert.NotNull(app.Stage.GetBean<IAPSystem>());
            TestGame.Click(button);
            Assert.Null(TestGame.Find("IAPView(Clone)"));
            Assert.Null(app.Stage.GetBean<IAPSystem>());
            TestGame.Click("IAP");
        }
    }

    /// An unpaid tap says "下次再来", leaves the item buyable and completes no order.
    [Fact]
    public void UnpaidTapStaysBuyable()
    {
        var app = OpenIap();
        // Slot 3 holds product_2 in the order checked above; a role with status below 2 shows that
        // no hero unlock was applied.
        Assert.Contains("tip: 下次再来", Tips(() => Tap(3)));
        Assert.True(Buyable(3));
        Assert.DoesNotContain(app.appData.accountInfo.orders, o => o.game_status == OrderState.Complete);
        Assert.Contains(app.appData.roleData.roles, r => r.status < 2);
    }

    /// The custom amount refuses an empty amount, clears a typed "0" and goes to the platform otherwise.
    [Fact]
    public void CustomAmountNeedsAnAmount()
    {
        OpenIap();
        var input = TestGame.Find("input").GetComponent<InputField>();
        var refused = Tips(() => TestGame.Click("Btn5"));
        Assert.Contains("tip: 请输入打赏金额", refused);
        Assert.DoesNotContain("910012", refused);
        // Setting text fires onValueChanged, and the screen's handler empties a "0" straight away.
        input.text = "0";
        Assert.Equal("", input.text);
        input.text = "6";
        Assert.Contains("tip: 下次再来", Tips(() => TestGame.Click("Btn5")));
        // From here payments succeed, so the same amount of "6" gives the thanks tip instead.
        PlatformSystem.TestPays = true;
        Assert.Contains("tip: 感谢打赏", Tips(() => TestGame.Click("Btn5")));
    }

    /// Paid product_2, product_4 and product_6 unlock heroes, remove ads and unlock skins, kept after a restart.
    [Fact]
    public void PaidHeroesAdRemovalAndSkinsAreSaved()
    {
        var dir = TestGame.NewDataDir();
        var app = OpenIap(dir);
        Assert.False(app.adSystem.IsAdWipe());
        PlatformSystem.TestPays = true;
        // Slots 3, 1 and 4 are product_2, product_4 and product_6.
        Assert.Contains("tip: 感谢打赏", Tips(() => { Tap(3); Tap(1); Tap(4); }));
        Assert.True(app.adSystem.IsAdWipe());
        Assert.True(Part(3, "Received").gameObject.activeSelf);
        app = OpenIap(dir);
        Assert.All(app.appData.roleData.roles, r => Assert.True(r.status >= 2));
        Assert.All(app.appData.weaponSkinData.weaponSkins.Values.SelectMany(s => s), s => Assert.Equal(2, s.state));
        Assert.True(app.adSystem.IsAdWipe());
        Assert.NotEqual(0, app.appData.userInfo.IAP_Ad_Wipe_Time);
        // After the restart only slots 0 and 2 (product_3 and product_1) stay buyable.
        Assert.Equal(new[] { true, false, true, false, false }, Enumerable.Range(0, 5).Select(Buyable));
    }

    /// Paid product_1 grants the sign-in items, the newbie set and the tickets through RewardSystem.
    [Fact]
    public void PaidProduct1GrantsSignItemsNewbieSetAndTickets()
    {
        var dir = TestGame.NewDataDir();
        var app = OpenIap(dir);
        // The expected counts and the four quality-3 equips below are tied to these two values.
        app.appData.signInfo.day = 4;
        app.appData.userInfo.newbieEquipTime = 1;
        PlatformSystem.TestPays = true;
        Tap(2);
        Assert.Equal(new[] { 3, 5, 5 }, new[] { 20006, 20002, 20001 }.Select(id => Count(app, id)));
        var user = app.appData.userInfo;
        // Each currency must reach its bound, and the sum must exceed 1620, so at least one of
        // them goes past its bound.
        Assert.True(user.coin >= 1500 && user.diamonds >= 120 && user.coin + user.diamonds > 1620);
        Assert.Equal(4, app.appData.itemData.items.Count(i => i.config.Type == ItemType.Equip && i.quality == 3));
        Assert.Equal(1, app.appData.userInfo.IAP_Product2_Reward_Count);
        app = TestGame.Start(dir);
        Assert.Equal(3, Count(app, 20006));
    }

    /// IAPRewardCmd needs a completed product_1 order and gives its extras until the count reaches 7.
    [Fact]
    public void IapRewardCmdGivesExtrasUpToSevenTimes()
    {
        var app = OpenIap();
        // Without a completed product_1 order the command grants nothing.
        new IAPRewardCmd(app).Send();
        Assert.Equal(0, Count(app, 20006));
        PlatformSystem.TestPays = true;
        Tap(2);
        // The purchase counts 1, so of the eight sends only six grant; seven grants of 3, 5 and 5
        // give 21, 35 and 21.
        for (int i = 0; i < 8; i++)
        {
            new IAPRewardCmd(app).Send();
        }
        Assert.Equal(7, app.appData.userInfo.IAP_Product2_Reward_Count);
        Assert.Equal(new[] { 21, 35, 21 }, new[] { 20006, 20002, 20001 }.Select(id => Count(app, id)));
    }

    /// ResetIapDataCmd re-applies completed product_2 and product_6 orders and saves them.
    [Fact]
    public void ResetIapDataReappliesCompletedOrders()
    {
        var dir = TestGame.NewDataDir();
        var app = OpenIap(dir);
        PlatformSystem.TestPays = true;
        Tap(3);
        Tap(4);
        // The unlocks are undone and saved; the game then restarts, ResetIapDataCmd runs, and a
        // second restart makes the checks read what it saved.
        app.appData.roleData.roles[1].status = 0;
        app.appData.weaponSkinData.weaponSkins[1][1].state = 0;
        new SaveRoleInfoCmd(app).Send();
        new SaveWeaponSkinDataCmd(app).Send();
        app = TestGame.Start(dir);
        new ResetIapDataCmd(app).Send();
        app = TestGame.Start(dir);
        Assert.Equal(2, app.appData.roleData.roles[1].status);
        Assert.Equal(2, app.appData.weaponSkinData.weaponSkins[1][1].state);
    }

    /// A DanmakuMediator given a product shows its thank-you line with a random name.
    [Fact]
    public void DanmakuShowsThankYouLine()
    {
        var app = OpenIap();
        var danmaku = TestGame.Find("Danmaku").GetComponent<DanmakuMediator>();
        danmaku.SetData("去广告", 0);
        app.Stage.GetBean<IAPSystem>().AddMediator(danmaku);
        // "..+" requires a name of at least two characters between the fixed parts.
        Assert.Matches("^恭喜玩家..+激活了去广告\\(特权\\),祝您游戏愉快!$", danmaku.content.text);
    }
}
