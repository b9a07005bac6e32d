/*
 * Links the safe-area entity's radius to a scene object. DoInit seeds the entity radius from this
 * object's x scale. From DoStart to DoStop, each radius change rescales safeArea on x and z and
 * keeps y at 1.
 */
using UnityEngine;
using RSG;

public class SafeAreaMediator : BaseMediator
{
    [SerializeField]
    private Transform safeArea;

    private BattleData battleData;

    private Vector3 scale;


    public override IPromise DoInit()
    {
        battleData = (BattleData)stageData;
        battleData.entityComponent.safeAreaEntity.radius  = transform.localScale.x;
        return base.DoInit();
    }


    private void onRadiusChange(params object[] obj)
    {
        // The first argument must be a float. For example, radius 12 gives a scale of (12, 1, 12).
        scale.x = (float)obj[0];
        scale.z = scale.x;
        scale.y = 1;
        safeArea.localScale = scale;
    }
    public override IPromise DoStart()
    {
        battleData.entityComponent.safeAreaEntity.regist("radius-change",onRadiusChange);
        return base.DoStart();
    }

    public override IPromise DoStop()
    {

        battleData.entityComponent.safeAreaEntity.unregist("radius-change",onRadiusChange);
        return base.DoStop();
    }
}
