/*
 * Registers the RoleMediator on the scene object named "RoleRoot" during init, then defers to the
 * base system. Its per-frame and per-second updates do nothing.
 */
using RSG;
using UnityEngine;

public class RoleSystem: BaseSystem,UpdateAble
{
    private BattleData _battleData;

    public override IPromise DoInit()
    {
        _battleData = stageData as BattleData;


        RoleMediator rm = GameObject.Find("RoleRoot").GetComponent<RoleMediator>();
        AddMediator(rm);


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
