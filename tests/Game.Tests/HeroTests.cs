/*
 * Tests for the hero and gear screens, driven through TestGame. Each test starts a game, sometimes
 * over a fresh data directory, and edits role, rank, config or item data in place. It then clicks
 * UI objects by name and reads tiles and text children to check what the screens show. The helpers
 * walk the direct children of a named content object, so every order asserted is child order.
 * Edits made after a tab is open reach it through commit, changeProperty or a stepped frame before
 * the asserts run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// Returns the mediator of each child of the named content object, in child order; a child
    /// without that component gives null in the list.
    /// </summary>
    static List<RoleInfoItemMediator> Tiles(string content)
    {
        var t = TestGame.Find(content).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<RoleInfoItemMediator>()).ToList();
    }

    /// <summary>
    /// Searches unlocked tiles before locked ones, and throws when no tile has the id, since First
    /// has no fallback.
    /// </summary>
    static RoleInfoItemMediator Tile(int roleId)
    {
        return Tiles("unlockShipContent").Concat(Tiles("lockedShipContent")).First(m => m.role.roleId == roleId);
    }

    /// <summary>
    /// Counts only active children that hold the named grandchild, so hidden rows drop out and the
    /// array length matches what is shown: for example, four attribute rows when folded and six
    /// when expanded.
    /// </summary>
    static string[] Texts(string content, string child)
    {
        var t = TestGame.Find(content).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i))
            .Where(c => c.gameObject.activeSelf && c.Find(child) != null).Select(c => c.Find(child).GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// Builds one gear item with count and level 1 from item config; indexing throws for a config
    /// id that isn't there.
    /// </summary>
    static ItemInfo Gear(GameApp app, int configId, int fight, int quality)
    {
        return new ItemInfo { config = app.configData.itemConfig[configId], count = 1, fight = fight, quality = quality, level = 1 };
    }

    /// Hero tab opens on the hero in use; tapping an unlocked hero's tile makes it the hero in use, the lobby's rank follows, and it is saved.
    [Fact]
    public void TappingUnlockedHeroTileMakesItTheHeroInUseAcrossRestart()
    {
        // Each later Start reuses this directory, which is how saved role state is read back after
        // a restart.
        string dir = TestGame.NewDataDir();
        var app = TestGame.Start(dir);
        // Unlocks hero 2 and saves it, then restarts so the tab is built from loaded data rather
        // than the in-memory edit.
        app.appData.roleData.GetRoleInfoById(2).status = (int)ROLE_STATU.UNLOCK;
        new SaveRoleInfoCmd(app).Send();
        app = TestGame.Start(dir);
        // Commits a known rank for the current rank type, so the lobby rank text after switching
        // heroes can be checked against it.
        var archerRank = app.appData.rankData.rankByType[app.appData.rankData.RankType][CareerType.Archer][0];
        archerRank.Rank = 42;
        archerRank.commit();

        TestGame.Click("hero");
        Assert.True(TestGame.Find("roleMediator") != null && TestGame.Find("equipMediator") == null);
        Assert.Equal("狂战士", TestGame.Text("Txt_NickName"));
        Assert.Equal("使用中", Tile(1).State.text);
        Assert.Equal(new[] { "追踪箭", "攻击强化", "暴击强化" }, Texts("roleMediator", "SkillName"));

        // Invokes the tile button's onClick directly, then steps one frame before reading the
        // nickname.
        Tile(2).Btn.onClick.Invoke();
        TestGame.Frames(1);
        Assert.Equal("神射手", TestGame.Text("Txt_NickName"));
        Assert.Equal("使用中", Tile(2).State.text);
        Assert.Equal("", Tile(1).State.text);
        TestGame.Click("btnClose");
        Assert.Null(TestGame.Find("RoleAndEquipView(Clone)"));
        Assert.Equal("42", TestGame.Text("rankTxt"));

        // After the restart, the user's role id, hero 2's in-use status and hero 1's return to
        // plain unlocked must all come from saved data.
        app = TestGame.Start(dir);
        Assert.Equal(2, app.appData.userInfo.roldId);
        Assert.Equal((int)ROLE_STATU.UNLOCK_USE, app.appData.roleData.GetRoleInfoById(2).status);
        Assert.Equal((int)ROLE_STATU.UNLOCK, app.appData.roleData.GetRoleInfoById(1).status);
    }

    /// The left arrow steps to the nearest lower id among unlocked heroes, whatever the display order.
    [Fact]
    public void LeftArrowStepsToTheNearestLowerUnlockedId()
    {
        var app = TestGame.Start();
        app.appData.roleData.GetRoleInfoById(2).status = (int)ROLE_STATU.UNLOCK;
        // Puts hero 3 in use and selects hero 4's tile before pressing left; the asserted name is
        // the hero the arrow lands on.
        new ChangeUseHeroCmd(app).Send(app.appData.roleData.GetRoleInfoById(3));
        TestGame.Click("hero");
        Tile(4).Btn.onClick.Invoke();
        TestGame.Click("BtnLeft");
        Assert.Equal("大法师", TestGame.Text("Txt_NickName"));
    }

    /// Heroes sort by status (high first), quality, then id, and split into the locked and unlocked lists.
    [Fact]
    public void HeroListSortsByStatusQualityIdIntoLockedAndUnlocked()
    {
        var app = TestGame.Start();
        app.appData.roleData.GetRoleInfoById(3).status = (int)ROLE_STATU.UNLOCK;
        app.appData.roleData.GetRoleInfoById(4).status = (int)ROLE_STATU.UNLOCK;
        // Heroes 3 and 4 share a status, so changing only hero 4's quality sets their order
        // against plain id order.
        app.configData.roleConfig[4].Quality = 1;
        TestGame.Click("hero");
        Assert.Equal(new[] { 1, 4, 3 }, Tiles("unlockShipContent").Select(m => m.role.roleId));
        Assert.Equal(new[] { 2 }, Tiles("lockedShipContent").Select(m => m.role.roleId));

        app.configData.roleConfig[4].Quality = 3;
        app.appData.roleData.GetRoleInfoById(2).status = (int)ROLE_STATU.COLLECTED;
        // The change flag plus commit pushes the edit to the open tab without reopening it;
        // collected hero 2 joins the unlocked list last.
        app.appData.roleData.changeProperty(RoleData.ROLE_CHANGE);
        app.appData.roleData.commit();
        Assert.Equal(new[] { 1, 3, 4, 2 }, Tiles("unlockShipContent").Select(m => m.role.roleId));
        Assert.Empty(Tiles("lockedShipContent"));
    }

    /// A tile shows its hero's state: fragment progress and claimable text for fragment heroes, collected, plain locked.
    [Theory]
    [InlineData(4, 0, 12, "未解锁", "12/30", true)]
    [InlineData(4, 0, 30, "可领取", "30/30", true)]
    [InlineData(3, 0, 0, "未解锁", "", false)]
    [InlineData(2, 1, 0, "已解锁", "", false)]
    public void HeroTileShowsLockAndFragmentState(int roleId, int status, int fragment, string state, string count, bool slider)
    {
        // Status and fragment are set before the tab opens; for example, fragment 12 gives the
        // text "12/30" and a slider value of 12 / 30 = 0.4.
        var app = TestGame.Start();
        var role = app.appData.roleData.GetRoleInfoById(roleId);
        role.status = status;
        role.fragment = fragment;
        TestGame.Click("hero");
        var tile = Tile(roleId);
        Assert.Equal(state, tile.State.text);
        Assert.Equal(count, tile.FragmentCount.text);
        Assert.Equal(slider, tile.FragmentSlider.gameObject.activeSelf);
        if (slider)
        {
            Assert.Equal(fragment / 30f, tile.FragmentSlider.value);
        }
        // The lock icon shows only when status is 0.
        Assert.Equal(status == 0, tile.Lock.activeSelf);
    }

    /// The gear tab sums base, worn gear and passive skills (four rows folded, all expanded) and fight; the hero tab shows base values without speeds.
    [Fact]
    public void AttributesSumWornGearAndFightFollowsAChange()
    {
        var app = TestGame.Start();
        TestGame.Click("hero");
        Assert.Equal(new[] { "1000", "110", "0.06" }, Texts("roleAttributeContent", "attrValue"));

        TestGame.Click("equip");
        Assert.Equal(new[] { "生命", "攻击", "暴击", "治疗" }, Texts("attributeContent", "attrName"));
        // The folded gear tab shows four summed rows; pressing the attribute button adds two more.
        Assert.Equal(new[] { "1250", "132", "0.08", "5" }, Texts("attributeContent", "attrValue"));
        Assert.Equal("267", TestGame.Text("allZhandouli"));
        TestGame.Click("BtnAttribute1");
        Assert.Equal(new[] { "1250", "132", "0.08", "5", "1.05", "5.2" }, Texts("attributeContent", "attrValue"));

        var weapon = app.appData.roleData.GetRoleInfoById(1).equipInfos[0];
        // Clearing the weapon and committing updates the open tab: attack falls from 132 to 110,
        // the hero tab's base value, and fight falls from 267 to 245.
        weapon.itemInfo = null;
        weapon.commit();
        Assert.Equal("110", Texts("attributeContent", "attrValue")[1]);
        Assert.Equal("245", TestGame.Text("allZhandouli"));
    }

    /// A slot's red point shows when owned gear of its type and the hero's career beats the worn item or the slot is empty; the list sorts by quality and rebuilds on item change.
    [Fact]
    public void GearRedPointsAndListFollowOwnedGear()
    {
        var app = TestGame.Start();
        app.appData.itemData.items.AddRange(new[] {
            Gear(app, 30100, 80, 2), Gear(app, 30100, 40, 1), Gear(app, 30110, 50, 1),
            Gear(app, 30220, 200, 3), Gear(app, 30130, 10, 1) });
        // Empties slot 3, so its red point is lit by an empty slot rather than by a better item.
        app.appData.roleData.GetRoleInfoById(1).equipInfos[3].itemInfo = null;
        TestGame.Click("equip");
        var equip = TestGame.Find("equipMediator").transform;
        Assert.Equal(new[] { true, false, false, true, false },
            Enumerable.Range(0, 5).Select(i => equip.Find("redPoints[" + i + "]").gameObject.activeSelf));
        // Only two items are listed, ordered by quality 1 then 2.
        Assert.Equal(new[] { "40", "80" }, Texts("equipContent", "fight"));

        // Adding a quality 3 item, committing and stepping a frame rebuilds the list, which places
        // the new item after the other two.
        app.appData.itemData.AddItem(Gear(app, 30100, 60, 3));
        app.appData.itemData.commit();
        TestGame.Frames(1);
        Assert.Equal(new[] { "40", "80", "60" }, Texts("equipContent", "fight"));
    }
}
