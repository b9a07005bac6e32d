/*
 * Keeps the camera at the player's position plus a fixed offset, and adds a short shake when the
 * player's move component fires "shake". DoInit registers the handler and DoStop removes it.
 * LateUpdate writes the position each frame after other updates, and the shake coroutine changes
 * only the extra offset that LateUpdate reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RSG;

public class CameraFollowMediator : BaseMediator
{
    public Vector3 offset;

    private Vector3 shakeOffset;

    private BattleData battleData;

    private MoveComponent moveComponent;

    private bool isShake = false;

    public override IPromise DoInit()
    {
        battleData = (BattleData)stageData;
        moveComponent = battleData.playerInfo.GetComponent<MoveComponent>();
        moveComponent.regist("shake", shake);
        return base.DoInit();
    }
    public override IPromise DoStart()
    {
        return base.DoStart();
    }
    public override IPromise DoStop()
    {
        moveComponent.unregist("shake", shake);
        return base.DoStop();
    }

    void LateUpdate()
    {
        if(moveComponent != null)
        {
            transform.position = moveComponent.pos + offset + shakeOffset;
        }
    }

    private void shake(params object[] objs)
    {
        float distance =(float) objs[0];
        // A shake requested while one is running is dropped, so overlapping requests never stack.
        if(isShake) return;
        isShake = true;
        StartCoroutine(shakeAction(distance));
    }

    IEnumerator shakeAction(float distance)
    {
        yield return null;
        // x takes one random value and z the negation of another before normalizing. The offset is
        // pushed one way for a frame, then the opposite way for a frame, then cleared, so the
        // camera ends where it started.
        var vec = new Vector3(Utils.CountRoundRandom(0.5f,1f),0,-Utils.CountRoundRandom(0.5f,1f));
        vec.Normalize();
        shakeOffset = vec *distance;
        yield return null;
        shakeOffset = -vec *distance;
        yield return null;
        shakeOffset = Vector3.zero;
        isShake = false;
    }
}
