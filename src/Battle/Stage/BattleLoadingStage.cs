using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle: builds the BattleData (the player from the hero in use, AI enemies or the boss), opens
/// the battle scene with its systems and gives every entity and bullet its frame each frame.
/// </summary>
public class BattleLoadingStage : Stage, UpdateAble
{
    private const int PVP_ENEMY_COUNT = 3;

    private BattleData battleData;
    private GameObject scene;

    public override void DoStart()
    {
        BattleLoadingData loadingData = (BattleLoadingData)stageData;
        battleData = new BattleData();
        battleData.battleType = loadingData.battleType;
        battleData.state = BattleState.Fighting;

        RoleInfo roleInfo = app.appData.roleData.GetRoleInfoById(app.appData.userInfo.roldId);
        BattleEntity player = CreateEntity(roleInfo.config, CampComponent.PLAYER, null, roleInfo);
        battleData.playerInfo = player;
        battleData.entityComponent.AddPlayer(player);

        List<int> roleIds = new List<int>(app.configData.roleConfig.Keys);
        AIConfig aIConfig = app.configData.aiConfigs[1];
        if (battleData.battleType == BattleType.Boss)
        {
            // The boss counts as the one enemy, which also leaves RoleMediator a spawn for it.
            battleData.mapInfo.enemyCount = 1;
            battleData.bossInfo = CreateEntity(app.configData.roleConfig[Utils.GetRandomInList(roleIds)], CampComponent.PLAYER + 1, aIConfig, null);
            battleData.entityComponent.AddPlayer(battleData.bossInfo);
        }
        else
        {
            battleData.mapInfo.enemyCount = PVP_ENEMY_COUNT;
            for (int i = 0; i < PVP_ENEMY_COUNT; i++)
            {
                BattleEntity enemy = CreateEntity(app.configData.roleConfig[Utils.GetRandomInList(roleIds)], CampComponent.PLAYER + 1 + i, aIConfig, null);
                battleData.entityComponent.AddPlayer(enemy);
            }
        }
        // Committed before the views listen: RoleMediator.DoStart makes the items of the players
        // already listed, so a later "add-player" would give each a second item.
        battleData.entityComponent.commit();

        stageData = battleData;
        scene = GameObject.Instantiate<GameObject>(app.assetSystem.LoadGameObject("Battle/Prefabs/BattleScene"));

        // SafeAreaSystem first, so the safe area entity exists before anything else runs.
        AddSystem(new SafeAreaSystem());
        AddSystem(new RoleSystem());
        AddSystem(new WarnSystem());
        GetBean<RoleSystem>().AddMediator(Camera.main.GetComponent<CameraFollowMediator>());

        app.updateSystem.regist(this);
    }

    public override void DoStop()
    {
        app.updateSystem.unregist(this);
        base.DoStop();
        GameObject.Destroy(scene);
    }

    /// <summary>
    /// The gear of roleInfo, when given, counts in the attributes.
    /// </summary>
    private BattleEntity CreateEntity(RoleConfig roleConfig, int camp, AIConfig aIConfig, RoleInfo roleInfo)
    {
        BattleEntity e = new BattleEntity(battleData);
        e.roleConfig = roleConfig;
        e.aIConfig = aIConfig;
        e.roleMotionAction = new RoleMotionAction(e);
        e.AddComponent<MotionComponent>(new MotionComponent());
        e.AddComponent<WarnComponent>(battleData.warnComponent);
        e.AddComponent<BulletComponent>(new BulletComponent());
        if (roleInfo != null)
        {
            e.AddComponent<RoleInfo>(roleInfo);
        }
        e.GetComponent<CampElementComponent>().Camp = camp;
        e.GetComponent<HeroModelComponent>().weaponConfig = app.configData.weaponConfigs[roleConfig.WeaponType];
        foreach (string id in roleConfig.Skills)
        {
            e.GetComponent<SkillComponent>().AddSkill(SkillUtils.InitSkill(app, id, 1, app.configData.skillConfigs[id]));
        }
        AttributeUtils.RefreshSingleAttribute(e);
        e.GetComponent<CurrentAttributeComponent>().hp = e.GetComponent<AttributeComponent>().maxHpValue;
        if (aIConfig != null)
        {
            e.behaviorTree = new ChaseAndCastAction(new CON_EnemyNearBy());
            e.workingData = new AIEntityWorkingData { player = e, battleData = battleData };
        }
        return e;
    }

    public void frameUpdate(float delta)
    {
        foreach (BattleEntity e in battleData.entityComponent.players.ToArray())
        {
            e.frameUpdate(delta);
            e.commit();
            foreach (BulletEntity bullet in e.GetComponent<BulletComponent>().bullets.ToArray())
            {
                bullet.frameUpdate(delta);
                bullet.commit();
            }
        }
        SafeAreaEntity safeArea = battleData.entityComponent.safeAreaEntity;
        safeArea.frameUpdate(delta);
        safeArea.commit();
    }

    public void secondUpdate()
    {
    }

    /// <summary>
    /// AI: while an enemy is near (its precondition), takes the last ready skill of its list (the
    /// normal attack, first in the list, only when no other is ready), walks to the enemy until it is
    /// in that skill's range and casts it; stops walking otherwise.
    /// </summary>
    class ChaseAndCastAction : BTAction
    {
        private CON_Base condition;

        public ChaseAndCastAction(CON_Base condition) : base(condition)
        {
            this.condition = condition;
        }

        public override void Update(BTWorkData wData)
        {
            BattleEntity self = wData.As<AIEntityWorkingData>().player;
            if (self.GetCurrentOrder() != null)
            {
                return;
            }
            SkillInfo skill = self.GetComponent<SkillComponent>().skills.FindLast(s => self.IsCanCast(s));
            Vector3 diff = condition.target.moveComponent.pos - self.moveComponent.pos;
            diff.y = 0;
            if (skill != null && Vector3.SqrMagnitude(diff) <= skill.skillConfig.Range * skill.skillConfig.Range)
            {
                self.moveComponent.moveDirection = Vector3.zero;
                SkillOrder.Queue(self, skill, condition.target);
            }
            else
            {
                self.moveComponent.moveDirection = skill != null ? diff : Vector3.zero;
            }
        }

        public override void Transition(BTWorkData wData)
        {
            wData.As<AIEntityWorkingData>().player.moveComponent.moveDirection = Vector3.zero;
        }
    }
}
