/*
 * Maps warning entities to pooled marker objects. Pools are created for projectile configs at
 * init. Each add-cast event takes an item from the pool for the entity's url, binds it, and
 * parents it under a per-url layer object. Each remove-cast event finds the item by entity,
 * removes it from the system and returns it to the same pool. DoStop destroys the pools and stops
 * listening.
 */
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using UnityEngine;
using RSG;

public class WarnMediator: BaseMediator
{
    public Transform WarnRoot;
    private BattleData battleData;

    private List<WarnItemMediator> usedWarns = new List<WarnItemMediator>();

    private Dictionary<string,Transform> warnLayers = new Dictionary<string, Transform>();
    public override IPromise DoInit()
    {
        battleData = (BattleData)stageData;
        battleData.warnComponent.regist("add-cast",OnAddWarn);
        battleData.warnComponent.regist("remove-cast",OnRemoveWarn);

        GameObject go = null;
        // Pools are filled only for bullet projectiles whose Res is not the literal string
        // "null".
        foreach (var item in app.configData.projectileConfigs.Values)
        {
            if(item.ProjectileType == (int)ProjectileType.BULLET && item.Res != "null")
            {
                go = app.assetSystem.LoadGameObject(item.Res);
                // Each pool is keyed by the resource path, which entity.url must match for Get and
                // Release.
                WarnPool.Init(item.Res,go,WarnRoot,1);
            }
        }

        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        WarnPool.Destroy();
        battleData.warnComponent.unregist("add-cast",OnAddWarn);
        battleData.warnComponent.unregist("remove-cast",OnRemoveWarn);
        return base.DoStop();
    }

    private void OnAddWarn(params object[] obj)
    {
        WarnEntity entity = obj[0] as WarnEntity;
        Transform layer;
        // A layer is made on the first use of a url and reused after that, so each url gets a
        // single child under WarnRoot.
        warnLayers.TryGetValue(entity.url,out layer);
        if(layer == null)
        {
            layer = new GameObject(entity.url).transform;
            layer.SetParent(WarnRoot);
            warnLayers.Add(entity.url,layer);
        }

        WarnItemMediator mediator;

        mediator = WarnPool.Get(entity.url);

        system.AddMediator(mediator);

        mediator.warnEntity = entity;
        mediator.transform.SetParent(layer);

        usedWarns.Add(mediator);

    }


    private void OnRemoveWarn(params object[] obj)
    {
        WarnItemMediator mediator = usedWarns.Find((WarnItemMediator m)=> {return m.warnEntity == obj[0];});
        system.RemoveBean(mediator);
        usedWarns.Remove(mediator);

        // Released under the entity's url, the same key it was taken from in OnAddWarn.
        WarnPool.Release(mediator.warnEntity.url,mediator);
    }
}
