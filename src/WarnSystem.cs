/*
 * Registers the WarnMediator found on the scene object named "WarnRoot" during init, then defers
 * to the base system. Its per-frame and per-second updates do nothing.
 */
using RSG;
using UnityEngine;

public class WarnSystem: BaseSystem,UpdateAble
{
    private BattleData _battleData;

    public override IPromise DoInit()
    {
        _battleData = stageData as BattleData;
        WarnMediator enm = GameObject.Find("WarnRoot").GetComponent<WarnMediator>();
        AddMediator(enm);
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        return base.DoStop();
    }

    public void frameUpdate(float delta)
    {

    }

    public void secondUpdate()
    {
    }

 }
