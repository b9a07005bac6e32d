/*
 * Holds one flying item's motion: the effect mediators write startPos, direction and speed, and
 * this class's lifecycle overrides only call the base.
 */
using Logic.Battle;
using Logic.FSM;
using RSG;
using UnityEngine;

public class CoinItemMediator : BaseMediator
{
    public Vector3 startPos;
    public Vector3 direction;
    public float speed;

    public override IPromise DoInit()
    {
        return base.DoInit();
    }
    public override IPromise DoStart() {
        return base.DoStart();
    }
    public override IPromise DoStop() {

        return base.DoStop();
    }

}
