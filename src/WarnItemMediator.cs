/*
 * Shows one warning marker for a WarnEntity. Setting warnEntity drops the handlers of any previous
 * entity and registers on the new entity's move and scale components and its skill. It then
 * activates the object and applies the current position, facing and scale at once. An interrupted
 * skill removes this item from its system. DoStop unregisters the handlers and hides the object so
 * the pool can hand it out again.
 */
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using UnityEngine;
using RSG;

public class WarnItemMediator: BaseMediator
{
    private const int MAX_ENEMY_COUNT = 20;
    private BattleData battleData;

    private MoveComponent moveComponent;
    private ScaleComponent scaleComponent;

    //操作实体
    private WarnEntity _warnEntity;

    public override IPromise DoInit()
    {
        battleData = (BattleData)stageData;

        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        moveComponent.unregist("pos-change",OnPosChange);
        moveComponent.unregist("direction-change",OnDirectionChange);
        scaleComponent.unregist("scale-change",ScaleChange);
        _warnEntity.skill.unregist("skill-interrupt", OnSkillInterrupt);
        gameObject.SetActive(false);
        return base.DoStop();
    }

    private void ScaleChange(params object[] obj)
    {
        transform.localScale = (Vector3)obj[0];
    }

    public WarnEntity warnEntity
    {
        get{ return _warnEntity;}
        set {

            // Unregistering first lets a pooled item be rebound without keeping handlers on the
            // old entity.
            if(_warnEntity != null)
            {
                moveComponent.unregist("pos-change",OnPosChange);
                moveComponent.unregist("direction-change",OnDirectionChange);
                scaleComponent.unregist("scale-change",ScaleChange);
                _warnEntity.skill.unregist("skill-interrupt", OnSkillInterrupt);
            }

            _warnEntity = value;
            moveComponent = _warnEntity.GetComponent<MoveComponent>();
            moveComponent.regist("pos-change",OnPosChange);
            moveComponent.regist("direction-change",OnDirectionChange);
            scaleComponent = _warnEntity.GetComponent<ScaleComponent>();
            scaleComponent.regist("scale-change",ScaleChange);
            _warnEntity.skill.regist("skill-interrupt", OnSkillInterrupt);
            gameObject.SetActive(true);

            OnPosChange(null);
            OnDirectionChange(null);
            // Passes the current scale as the single argument, since ScaleChange reads obj[0] as a
            // Vector3.
            ScaleChange(scaleComponent.scale);




        }
    }

    private void OnSkillInterrupt(params object[] obj)
    {
        // An interrupted skill takes the item out of its system without waiting for a remove-cast
        // event.
        system.RemoveBean(this);
    }

    private void OnDirectionChange(params object[] obj)
    {
        transform.forward = moveComponent.forward;
    }

    private void OnPosChange(params object[] obj)
    {
        transform.position = moveComponent.pos;
    }



}
