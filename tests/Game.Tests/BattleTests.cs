using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    private GameApp app;

    /// Starts the game and clicks into a battle (the static WarnPool outlives an engine reset, so it is emptied);
    /// calm turns the enemies' AI off so tests drive the engine alone.
    private BattleData Enter(string button = "startGame", bool calm = true)
    {
        WarnPool.Destroy();
        app = TestGame.Start();
        TestGame.Click(button);
        var d = (BattleData)app.Stage.stageData;
        if (calm)
        {
            d.entityComponent.players.ForEach(e => e.behaviorTree = null);
        }
        return d;
    }

    private SkillInfo Skill(BattleEntity e, string id)
    {
        var sc = e.GetComponent<SkillComponent>();
        var s = sc.GetSkillByConfigId(id);
        if (s == null)
        {
            sc.AddSkill(s = SkillUtils.InitSkill(app, id, 1, app.configData.skillConfigs[id]));
        }
        return s;
    }

    private static int Until(Func<bool> done, int max = 400)
    {
        int n = 0;
        while (!done())
        {
            Assert.True(++n <= max, "condition not reached");
            TestGame.Frames(1);
        }
        return n;
    }

    private static string Output(Action act)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { act(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    private RoleMediator Roles()
    {
        return app.Stage.GetBean<RoleSystem>().mediators.OfType<RoleMediator>().Single();
    }

    private RoleItemMediator Item(BattleEntity e)
    {
        return app.Stage.GetBean<RoleSystem>().mediators.OfType<RoleItemMediator>().SingleOrDefault(i => i.roleEntity == e);
    }

    private static List<WarnItemMediator> Markers(bool activeOnly = true)
    {
        var list = new List<WarnItemMediator>();
        void Walk(Transform t)
        {
            var m = t.GetComponent<WarnItemMediator>();
            if (m != null && (!activeOnly || m.gameObject.activeSelf)) list.Add(m);
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i));
        }
        Walk(TestGame.Find("WarnRoot").transform);
        return list;
    }

    private static void Interrupt(BattleEntity e, SkillInfo s)
    {
        e.InterruptSkill(s);
    }

    /// A lobby battle button leads through the pre-battle flow into BattleLoadingStage: the hero's PlayerItem (or the
    /// BossItem) stands at the entity's spawn, the camera follows and shakes, and 60 frames run clean.
    [Theory]
    [InlineData("startGame", 3)]
    [InlineData("startBossGame", 1)]
    public void LobbyButtonEntersBattle(string button, int enemies)
    {
        BattleData d = null;
        Assert.Contains("transition: ", Output(() => d = Enter(button, false)));
        Assert.IsType<BattleLoadingStage>(app.Stage);
        Assert.Equal((int)app.appData.userInfo.roldId, d.playerInfo.roleConfig.ID);
        Assert.Equal(enemies, d.mapInfo.enemyCount);
        Assert.Equal(enemies + 1, d.entityComponent.players.Count);
        var player = Item(d.playerInfo);
        Assert.IsType<RoleItemMediator>(player);
        Assert.Equal(d.playerInfo.moveComponent.pos, player.transform.position);
        if (d.bossInfo != null)
        {
            Assert.IsType<BossItemMediator>(Item(d.bossInfo));
        }
        var spawns = Roles().totalSpawns.Select(s => s.position).ToList();
        var at = d.entityComponent.players.Select(e => e.moveComponent.pos).ToList();
        Assert.All(at, p => Assert.Contains(p, spawns));
        Assert.Equal(at.Count, at.Distinct().Count());

        Assert.DoesNotContain("Exception", Output(() => TestGame.Frames(60)));
        Assert.All(d.entityComponent.players, e => Assert.Equal(e.moveComponent.pos, Item(e).transform.position));
        var cam = Camera.main.GetComponent<CameraFollowMediator>();
        Vector3 follow = d.playerInfo.moveComponent.pos + cam.offset;
        Assert.Equal(follow, cam.transform.position);
        d.playerInfo.moveComponent.changeProperty("shake", 1f);
        d.playerInfo.moveComponent.commit();
        TestGame.Frames(1);
        Assert.NotEqual(follow, cam.transform.position);
        TestGame.Frames(2);
        Assert.Equal(follow, cam.transform.position);
    }

    /// RoleMediator takes enemyCount + 2 spawns in PvP: a later "add-player" gets a PlayerItem at the free spawn;
    /// "remove-player" takes the entity's item away, unhooks it and frees its spawn; re-adding reuses item and spawn.
    [Fact]
    public void SpawnCountRuleAndAddRemovePlayer()
    {
        var d = Enter("startGame");
        var ec = d.entityComponent;
        var rm = Roles();
        Assert.Equal(5 - ec.players.Count, rm.spawns.Count);
        var e = new BattleEntity(d) { roleConfig = app.configData.roleConfig[2] };
        e.roleMotionAction = new RoleMotionAction(e);
        e.AddComponent<MotionComponent>(new MotionComponent());
        e.GetComponent<HeroModelComponent>().weaponConfig = app.configData.weaponConfigs[2];
        ec.AddPlayer(e);
        Vector3 free = rm.spawns[0].position;
        ec.commit();
        Assert.IsType<RoleItemMediator>(Item(e));
        Assert.Equal(free, e.moveComponent.pos);
        var item = Item(e);
        Assert.Equal(free, item.transform.position);
        ec.RemovePlayer(e);
        ec.commit();
        Assert.Null(Item(e));
        var model = e.GetComponent<HeroModelComponent>();
        model.quaternion = new Vector3(0, 90, 0);
        model.commit();
        Assert.Equal(Vector3.zero, item.ModelParent.localEulerAngles);
        TestGame.Frames(1);
        ec.AddPlayer(e);
        ec.commit();
        Assert.Same(item, Item(e));
        Assert.True(item.hero.gameObject.activeInHierarchy);
        Assert.Equal(free, e.moveComponent.pos);
    }

    /// SafeAreaSystem builds the zone (skill "25", safe-area camp) with the scene's radius and scales the zone with
    /// it; isInSafeArea is the flat distance to its centre.
    [Fact]
    public void SafeAreaScalesWithRadiusAndBoundsIsInSafeArea()
    {
        var ec = Enter().entityComponent;
        var sa = ec.safeAreaEntity;
        Assert.Equal("25", sa.GetComponent<SkillComponent>().skills.Single().id);
        Assert.Equal(CampComponent.SAFE_AREA, sa.GetComponent<CampElementComponent>().Camp);
        Assert.Equal(30f, sa.radius);
        sa.radius = 10;
        sa.commit();
        Assert.Equal(new Vector3(10, 1, 10), TestGame.Find("safeArea").transform.localScale);
        Assert.True(ec.isInSafeArea(new Vector3(6, 40, 8)));
        Assert.False(ec.isInSafeArea(new Vector3(6, 0, 8.1f)));
        sa.moveComponent.pos = new Vector3(100, 0, 0);
        Assert.True(ec.isInSafeArea(new Vector3(95, 0, 5)));
        Assert.False(ec.isInSafeArea(Vector3.zero));
    }

    /// Each "add-cast" shows a pooled marker at its warning; a skill interrupt hides them all, the "remove-cast" that
    /// follows is harmless and returns them to the pool, where the next warning finds one, at its own scale.
    [Fact]
    public void WarningMarkersPairAddWithRemoveOrInterrupt()
    {
        var d = Enter();
        var p = d.playerInfo;
        var s = Skill(p, "6");
        SkillExecutor.ExecuteSkill(p, s);
        SkillExecutor.ExecuteSkill(p, s);
        var shown = Markers();
        Assert.Equal(2, shown.Count);
        Assert.All(shown, m => Assert.Equal(m.warnEntity.moveComponent.pos, m.transform.position));
        shown.ForEach(m => { var sc = m.warnEntity.GetComponent<ScaleComponent>(); sc.scale = new Vector3(2, 2, 2); sc.commit(); });
        Assert.All(shown, m => Assert.Equal(new Vector3(2, 2, 2), m.transform.localScale));
        Assert.Equal(d.warnComponent.casts, shown.Select(m => m.warnEntity));
        Interrupt(p, s);
        Assert.Empty(Markers());
        Assert.Equal(2, d.warnComponent.casts.Count);
        Assert.DoesNotContain("Exception", Output(() => TestGame.Frames(60)));
        Assert.Empty(d.warnComponent.casts);
        SkillExecutor.ExecuteSkill(p, s);
        Assert.Equal(Vector3.one, Markers().Single().transform.localScale);
        Assert.Equal(2, Markers(false).Count);
    }

    /// A cast queued through the orders runs each emitter: its bullet spawns, moves (or holds) each frame for its
    /// lifeTime, then goes (308 explodes); the 306 bullet's warning marker comes and goes with it.
    [Theory]
    [InlineData("1", true)]
    [InlineData("2", true)]
    [InlineData("3", true)]
    [InlineData("4", false)]
    [InlineData("5", true)]
    [InlineData("6", false)]
    [InlineData("7", true)]
    [InlineData("8", true)]
    public void EmitterBulletLivesItsLifetime(string id, bool moves)
    {
        var d = Enter();
        var p = d.playerInfo;
        var bullets = p.GetComponent<BulletComponent>().bullets;
        SkillOrder.Queue(p, Skill(p, id), d.entityComponent.players[1]);
        Until(() => bullets.Count > 0, 30);
        var b = bullets.Single();
        Assert.Equal(id == "6", Markers().Any(m => m.warnEntity == b));
        bool exploded = false;
        b.regist(BulletEntity.EXPLODE, a => exploded = true);
        Func<Vector3> state = () => b.moveComponent.pos + b.GetComponent<ScaleComponent>().scale;
        Vector3 first = state();
        float life = b.lifeTime * 30;
        bool changed = false;
        int n = 0;
        while (bullets.Contains(b))
        {
            p.moveComponent.pos += new Vector3(0.1f, 0, 0);
            TestGame.Frames(1);
            Assert.True(++n < 90);
            changed |= !state().Equals(first);
            Assert.True(moves || state().Equals(first));
        }
        Assert.InRange(n, life - 1, life + 1);
        Assert.Equal(moves, changed);
        Assert.Equal(id == "8", exploded);
        Assert.Empty(d.warnComponent.casts);
        Assert.Empty(Markers());
    }

    /// SkillOrder.Queue runs PreCast -> Cast (effects, CD starts) -> Spasticity; the normal attack runs the Normal*
    /// orders at attack speed; InstantOrder casts at once; CleanOrders drops a cast; CDs count down to castable.
    [Fact]
    public void OrdersRunOneCastAndItsCooldown()
    {
        var d = Enter();
        var p = d.playerInfo;
        var motion = p.GetComponent<MotionComponent>();
        var bullets = p.GetComponent<BulletComponent>().bullets;
        var s = Skill(p, "2");
        Assert.True(p.IsCanCast(s));
        Assert.False(p.IsCanCast(Skill(p, "11")));
        SkillOrder.Queue(p, s, null);
        TestGame.Frames(1);
        Assert.IsType<PreCastOrder>(p.GetCurrentOrder());
        Assert.Equal(MotionState.Skill, motion.motion);
        Until(() => p.GetCurrentOrder() is CastOrder);
        Assert.Single(bullets);
        Assert.InRange(s.CD, 5.9f, 6f);
        Assert.False(p.IsCanCast(s));
        Until(() => p.GetCurrentOrder() is SpasticityOrder);
        Until(() => p.GetCurrentOrder() == null);
        TestGame.Frames(1);
        Assert.Equal(MotionState.Stand, motion.motion);
        Assert.InRange(Until(() => p.IsCanCast(s)), 150, 180);

        p.GetComponent<AttributeComponent>().attackSpeed.roleValue = 2;
        var normal = Skill(p, "1");
        SkillOrder.Queue(p, normal, null);
        TestGame.Frames(1);
        float speed = p.GetComponent<AttributeComponent>().attackSpeedValue;
        Assert.Equal(normal.skillConfig.PreCastTime / speed, Assert.IsType<NormalPreCastOrder>(p.GetCurrentOrder()).duration);
        Assert.Equal(MotionState.Attack, motion.motion);
        Until(() => p.GetCurrentOrder() is NormalCastOrder);
        Until(() => p.GetCurrentOrder() is NormalSpasticityOrder);
        p.CleanOrders();
        Assert.Null(p.GetCurrentOrder());

        var s3 = Skill(p, "3");
        SkillOrder.Queue(p, s3, null);
        TestGame.Frames(1);
        p.CleanOrders();
        TestGame.Frames(20);
        Assert.Equal(0, s3.CD);
        p.AddOrder(p.GetOrder<InstantOrder>().SetSkill(s3));
        TestGame.Frames(1);
        Assert.True(s3.CD > 0);
        Assert.Contains(bullets, b => b.skill == s3);
        s3.CD = 0;
        s3.level = 0;
        Assert.False(p.IsCanCast(s3));
    }

    /// Buff skills: 22's ADD buff raises attack until its time is up and removal takes off what it added, though gear
    /// changed meanwhile; 19 stuns its target (no casting) for 2 s; 15's interrupt immunity stops 20's interrupt until InterruptSkill removes that buff;
    /// 24's INTERVAL buff re-applies its cure buff every 2 s.
    [Fact]
    public void BuffSkillsModifyUntilRemoved()
    {
        var d = Enter();
        var p = d.playerInfo;
        var e = d.entityComponent.players[1];
        var attack = p.GetComponent<AttributeComponent>().attack;
        float before = attack.value;
        SkillOrder.Queue(p, Skill(p, "22"), null);
        Until(() => attack.buffValue > 0);
        Assert.Equal(before + (attack.roleValue + attack.equipValue) * 0.3f, attack.value, 3);
        attack.equipValue += 50;
        Assert.InRange(Until(() => attack.buffValue == 0), 148, 152);
        Assert.Equal(before + 50, attack.value);

        var eStatus = e.GetComponent<RoleStatusComponent>();
        var s19 = Skill(p, "19");
        s19.skillTarget.Add(e);
        SkillExecutor.ExecuteSkill(p, s19);
        Assert.False(eStatus.isCanCastSkill());
        Assert.False(e.IsCanCast(Skill(e, "1")));
        Assert.InRange(Until(() => eStatus.isCanCastSkill()), 59, 61);

        var s15 = Skill(e, "15");
        SkillExecutor.ExecuteSkill(e, s15);
        Assert.False(eStatus.isCanInterrupt());
        SkillOrder.Queue(e, Skill(e, "1"), null);
        TestGame.Frames(1);
        var s20 = Skill(p, "20");
        s20.skillTarget.Add(e);
        SkillExecutor.ExecuteSkill(p, s20);
        Assert.NotNull(e.GetCurrentOrder());
        Interrupt(e, s15);
        Assert.True(eStatus.isCanInterrupt());
        SkillExecutor.ExecuteSkill(p, s20);
        Assert.Null(e.GetCurrentOrder());

        var buffs = p.GetComponent<BuffComponent>().buffs;
        SkillExecutor.ExecuteSkill(p, Skill(p, "24"));
        Assert.InRange(Until(() => buffs.Any(b => b.config.ID == 20242)), 59, 61);
        p.GetComponent<BuffComponent>().RemoveAllBuff();
        Assert.Empty(buffs);
    }

    /// die clears orders and cache, sets dead (Die motion, "death" sound, DeadCount, collider off) and removes the
    /// buffs; revive acts only when dead: full hp, alive, attributes refreshed, the rebirth counted.
    [Fact]
    public void DieThenReviveRestoresHp()
    {
        var d = Enter();
        var p = d.playerInfo;
        var cur = p.GetComponent<CurrentAttributeComponent>();
        var status = p.GetComponent<RoleStatusComponent>();
        var attack = p.GetComponent<AttributeComponent>().attack;
        float max = p.GetComponent<AttributeComponent>().maxHpValue;
        float atk = attack.value;
        p.revive(d);
        Assert.Equal(0, d.mapInfo.rebirthCount);
        string sound = null;
        p.GetComponent<SoundComponent>().regist(SoundComponent.PLAY_SOUND, a => sound = (string)a[0]);
        var s22 = Skill(p, "22");
        SkillOrder.Queue(p, s22, null);
        Until(() => attack.buffValue > 0);
        p.AddToCacheOrder(s22);
        Assert.Same(s22, p.GetCacheOrder());
        p.die();
        Assert.Null(p.GetCurrentOrder());
        Assert.Null(p.GetCacheOrder());
        Assert.True(status.isDead);
        Assert.Equal(MotionState.Die, p.GetComponent<MotionComponent>().motion);
        Assert.Equal("death", sound);
        Assert.Equal(1, cur.DeadCount);
        Assert.Empty(p.GetComponent<BuffComponent>().buffs);
        Assert.Equal(atk, attack.value);
        Assert.False(Item(p).GetComponent<CapsuleCollider>().enabled);
        Assert.False(p.IsCanCast(Skill(p, "1")));

        attack.skillValue = 0;
        cur.hp = 0;
        p.revive(d);
        Assert.Equal(max, cur.hp);
        Assert.False(status.isDead);
        Assert.Equal(atk, attack.value);
        Assert.True(Item(p).GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(1, d.mapInfo.rebirthCount);
        Assert.Equal(1, cur.DeadCount);
    }

    /// Each CON_* precondition answers both ways on the battle's entities; GetTarget picks the nearest living entity
    /// of another camp, and a target outside the safe area is never near.
    [Fact]
    public void AiConditionsAnswerBothWays()
    {
        var d = Enter();
        var p = d.playerInfo;
        var ai = d.entityComponent.players[1];
        var others = d.entityComponent.players.Skip(2).ToList();
        var w = ai.workingData;
        var cfg = ai.aIConfig;
        var safe = d.entityComponent.safeAreaEntity.moveComponent;
        ai.moveComponent.pos = Vector3.zero;
        others.ForEach(o => o.moveComponent.pos = new Vector3(25, 0, 0));
        var cons = new (CON_Base, float)[]
        {
            (new CON_EnemyNearBy(), cfg.GetMaxSearchRange()), (new CON_EnemyNearBy_Skill_1(), cfg.SkillSearchRange_1),
            (new CON_EnemyNearBy_Skill_2(), cfg.SkillSearchRange_2), (new CON_EnemyNearBy_Skill_3(), cfg.SkillSearchRange_3),
            (new CON_EnemyNearBy_Skill_4(), cfg.SkillSearchRange_4),
        };
        foreach (var (con, range) in cons)
        {
            p.moveComponent.pos = new Vector3(0, 0, range);
            Assert.True(con.IsTrue(w));
            Assert.Same(p, con.target);
            p.moveComponent.pos = new Vector3(0, 0, range + 0.5f);
            Assert.False(con.IsTrue(w));
            p.moveComponent.pos = new Vector3(0, 0, 1);
            safe.pos = new Vector3(0, 0, 100);
            Assert.False(con.IsTrue(w));
            safe.pos = Vector3.zero;
        }
        var near = new CON_EnemyNearBy();
        p.GetComponent<RoleStatusComponent>().isDead = true;
        Assert.Same(others[0], near.GetTarget(w));
        others.ForEach(o => o.GetComponent<CampElementComponent>().Camp = ai.GetComponent<CampElementComponent>().Camp);
        Assert.Null(near.GetTarget(w));
        Assert.False(near.IsTrue(w));

        Assert.False(new CON_ForceBattle().IsTrue(w));
        d.mapInfo.enemyCount = cfg.MustFightCount;
        Assert.True(new CON_ForceBattle().IsTrue(w));
        Assert.False(new CON_GameOver().IsTrue(w));
        d.state = BattleState.Defeat;
        Assert.True(new CON_GameOver().IsTrue(w));
        var cur = ai.GetComponent<CurrentAttributeComponent>();
        Assert.False(new CON_HpEscape().IsTrue(w));
        cur.hp = ai.GetComponent<AttributeComponent>().maxHpValue * cfg.EscapeHp / 100f;
        Assert.True(new CON_HpEscape().IsTrue(w));
    }

    /// GetSelectSkillsCmd offers the player at most three distinct weighted skills below max level, previewed at the
    /// next level, and nothing once all are maxed; an AI learns one of them at once through AddSkillCmd.
    [Fact]
    public void SelectSkillsOffersUpToThreeBelowMaxLevel()
    {
        var d = Enter();
        var p = d.playerInfo;
        var sc = p.GetComponent<SkillComponent>();
        var weighted = app.configData.skillConfigs.Values.Where(c => c.Weight > 0).ToList();
        for (int i = 0; i < 20; i++)
        {
            new GetSelectSkillsCmd(app).Send(p);
            var offer = sc.selectSkills;
            Assert.Equal(3, offer.Count);
            Assert.Equal(3, offer.Select(s => s.id).Distinct().Count());
            Assert.All(offer, s =>
            {
                var own = sc.GetSkillByConfigId(s.id);
                Assert.Contains(s.skillConfig, weighted);
                Assert.Equal(own == null ? 1 : own.level + 1, s.level);
            });
        }
        Skill(p, "2").level = 4;
        foreach (var c in weighted.Skip(2))
        {
            Skill(p, c.ID).level = c.MaxLevel;
        }
        new GetSelectSkillsCmd(app).Send(p);
        Assert.Equal(new[] { "2", "3" }, sc.selectSkills.Select(s => s.id).OrderBy(x => x));
        Assert.Equal(5, sc.selectSkills.Single(s => s.id == "2").level);
        Skill(p, "2").level = 5;
        Skill(p, "3").level = 5;
        sc.selectSkills = null;
        new GetSelectSkillsCmd(app).Send(p);
        Assert.Null(sc.selectSkills);

        var ai = d.entityComponent.players[1].GetComponent<SkillComponent>();
        Func<string> learnt = () => string.Join(",", ai.skills.Select(s => s.id + ":" + s.level));
        string before = learnt();
        new GetSelectSkillsCmd(app).Send(d.entityComponent.players[1]);
        Assert.NotEqual(before, learnt());
        Assert.Empty(ai.selectSkills);
    }

    /// AddSkillCmd levels up an owned skill or adds a new one (an active one replaces the first common cast skill); a
    /// passive refreshes attributes (role base + gear + passive modifiers) and hp moves with max hp.
    [Fact]
    public void AddSkillCmdAndAttributeRefresh()
    {
        var d = Enter();
        var p = d.playerInfo;
        var sc = p.GetComponent<SkillComponent>();
        var a = p.GetComponent<AttributeComponent>();
        var cur = p.GetComponent<CurrentAttributeComponent>();
        float gear = p.GetComponent<RoleInfo>().equipInfos.Where(q => q.itemInfo != null)
            .Sum(q => q.itemInfo.config.AttrTypes.Select((t, i) => t == 1 ? q.itemInfo.config.AttrValues[i] : 0).Sum());
        Assert.Equal(p.roleConfig.Attributes[1], a.attack.roleValue);
        Assert.Equal(gear, a.attack.equipValue);
        Assert.Equal((a.attack.roleValue + gear) * 0.1f, a.attack.skillValue, 3);

        new AddSkillCmd(app).Send(p, "11");
        Assert.Equal(2, sc.GetSkillByConfigId("11").level);
        Assert.Equal((a.attack.roleValue + gear) * 0.15f, a.attack.skillValue, 3);

        a.maxHp.skillValue += 200;
        cur.hp = a.maxHpValue - 50;
        new AddSkillCmd(app).Send(p, "13");
        Assert.Equal(a.maxHpValue - 50, cur.hp);
        Assert.NotNull(sc.GetSkillByConfigId("13"));

        int count = sc.skills.Count;
        new AddSkillCmd(app).Send(p, "4");
        Assert.Null(sc.GetSkillByConfigId("2"));
        Assert.Equal(1, sc.GetSkillByConfigId("4").level);
        Assert.Equal(count, sc.skills.Count);
    }

    /// GetBossResultCmd rolls one box entry per Param of the boss rank's item (entries with item 0 give nothing);
    /// the box type is the item's icon.
    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void BossResultRollsOneBoxPerParam(int rank)
    {
        var d = Enter("startBossGame");
        var dmg = d.playerInfo.GetComponent<DamageStatisticSelementComponent>();
        dmg.Rank = rank;
        var cfg = app.configData;
        var item = cfg.itemConfig[cfg.bossRankConfigs[rank].ItemId];
        for (int n = 0; n < 30; n++)
        {
            RewardData r = null;
            new GetBossResultCmd(app).Send(dmg).Then(o => r = (RewardData)o);
            Assert.Equal(int.Parse(item.Icon), r.boxType);
            var boxes = item.Param.Select(id => cfg.boxByBoxIdConfigs[id]).Where(b => b.All(x => x.ItemId != 0)).ToList();
            Assert.InRange(r.rewardList.Count, boxes.Count, item.Param.Count);
            Assert.All(r.rewardList, x => Assert.Contains(item.Param, id =>
                cfg.boxByBoxIdConfigs[id].Any(b => b.ItemId == x.ItemId && b.ItemNum == x.Count && x.ItemId != 0)));
        }
    }
}
