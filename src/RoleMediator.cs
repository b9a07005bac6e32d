/*
 * Creates, pools and places the scene items for battle entities. It listens for entities being
 * added and removed. An added entity gets a pooled or newly instantiated item of the matching
 * kind, is bound to it and is moved to a free spawn point. A removed entity returns its item and
 * spawn to the free lists. DoInit picks the spawn points at random, and DoStart adds items for
 * entities already present once the base start resolves.
 */
using UnityEngine;
using UnityEngine.AI;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using RSG;
using System.Collections.Generic;

public class RoleMediator: BaseMediator
{
    public const string ROLE_PREFAB_PATH = "Battle/Prefabs/Role/PlayerItem";
    public const string BOSS_PREFAB_PATH = "Battle/Prefabs/Role/BossItem";
    public Transform RoleRoot;
    public List<Transform> totalSpawns;

    public List<Transform> spawns;

    private List<RoleItemMediator> usedRoles = new List<RoleItemMediator>();
    private List<RoleItemMediator> unusedRoles = new List<RoleItemMediator>();

    private Dictionary<RoleItemMediator, Transform> spawnByRole = new Dictionary<RoleItemMediator, Transform>();

    private BattleData battleData;

    /// <summary>
    /// Editor Reset: every current child of this object becomes a candidate spawn point, replacing
    /// the old list.
    /// </summary>
    void Reset ()
    {
        RoleRoot = transform;
        int childBeginIndex = transform.childCount;

        totalSpawns.Clear();
        for(int i = 0;i<childBeginIndex;i++)
        {
            totalSpawns.Add(transform.GetChild(i));
        }
    }

    public override IPromise DoInit()
    {
        battleData = (BattleData)stageData;
        battleData.entityComponent.regist("add-player",OnAddPlayer);
        battleData.entityComponent.regist("remove-player",OnRemovePlayer);

        // Adds one spawn in PVE and two otherwise on top of the map's enemy count. For example,
        // enemyCount 5 gives 6 spawns in PVE and 7 in other types.
        int addCount = ((int)battleData.battleType == (int)BATTLE_TYPE.PVE)? 1:2;

        spawns = Utils.GetRandomItemInList<Transform>(totalSpawns,battleData.mapInfo.enemyCount+addCount);

        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        IPromise p =  base.DoStart();
        // Entities already present are added only after the base start resolves, and a failure is
        // logged. p itself is returned, so callers do not wait for this step.
        p.Then(()=>
        {
            for (int i = 0; i < battleData.entityComponent.players.Count; i++)
            {
                OnAddPlayer(new object[]{battleData.entityComponent.players[i]});
            }
        }).Catch(e =>
        {
            AppLog.Log.Invoke(e);
        });


        return p;
    }

    public override IPromise DoStop()
    {
        battleData.entityComponent.unregist("add-player",OnAddPlayer);
        battleData.entityComponent.unregist("remove-player",OnRemovePlayer);
        return base.DoStop();
    }

    private void OnAddPlayer(params object[] args)
    {
        BattleEntity entity = args[0] as BattleEntity;

        SkillComponent skillComponent = entity.GetComponent<SkillComponent>();

        RoleItemMediator mediator;

        // A pooled item is reused only for an entity of its kind: boss items for the boss, plain
        // items for the rest.
        int index = unusedRoles.FindIndex(r => (r is BossItemMediator) == (entity == battleData.bossInfo));
        if(index >= 0)
        {
            mediator = unusedRoles[index];
            unusedRoles.RemoveAt(index);
        }else
        {
            if(entity == battleData.bossInfo)
            {
                GameObject go = app.assetSystem.LoadGameObject(BOSS_PREFAB_PATH);
                mediator = GameObject.Instantiate<GameObject>(go).GetComponent<BossItemMediator>();
            }else
            {
                GameObject go = app.assetSystem.LoadGameObject(ROLE_PREFAB_PATH);
                mediator = GameObject.Instantiate<GameObject>(go).GetComponent<RoleItemMediator>();
            }
            
        }

        // The item joins the system before it is bound. The roleEntity setter reads battleData and
        // the part lookups that DoInit fills.
        system.AddMediator(mediator);
        
        mediator.roleEntity = entity;

        mediator.transform.SetParent(RoleRoot);

        usedRoles.Add(mediator);

        // Each spawn point is held by one item until its entity is removed; adding more entities
        // than there are free spawns throws.
        Transform spawn = spawns[0];
        spawns.RemoveAt(0);
        spawnByRole[mediator] = spawn;
        // A fresh NavMeshPath replaces any path left from before. The spawn position is then
        // written and committed.
        entity.GetComponent<MoveComponent>().path = new NavMeshPath();
        entity.GetComponent<MoveComponent>().pos =  spawn.position;
        entity.GetComponent<MoveComponent>().commit();

    }


    private void OnRemovePlayer(params object[] args)
    {
        // Matches by reference. The item leaves the system, goes to the pool, and its spawn
        // returns to the end of the free list.
        for (int i = 0; i < usedRoles.Count; i++)
        {
            if(usedRoles[i].roleEntity == args[0])
            {
                system.RemoveBean(usedRoles[i]);
                unusedRoles.Add(usedRoles[i]);
                spawns.Add(spawnByRole[usedRoles[i]]);
                usedRoles.Remove(usedRoles[i]);
            }
        }

    }


}
