/*
 * Builds the battle's safe-area entity. It makes skill "25" at level 1 with its config and
 * effects, creates the entity with that skill, and gives it the battle's damage component and the
 * safe-area camp. It then registers the mediator on the SafeArea scene object.
 */
using RSG;
using UnityEngine;
public class SafeAreaSystem: BaseSystem,UpdateAble
{
    private BattleData battleData;


    public override IPromise DoInit()
    {
       battleData = stageData as BattleData;

       SkillInfo skill = new SkillInfo("25",1);

       skill.skillConfig = app.configData.skillConfigs[skill.id];

       SkillUtils.InitSkillEffects(app,skill);

       // The entity must exist before AddMediator, because the mediator's DoInit writes this
       // entity's radius.
       battleData.entityComponent.safeAreaEntity = new SafeAreaEntity(battleData.entityComponent,skill);
       battleData.entityComponent.safeAreaEntity.GetComponent<SkillComponent>().AddSkill(skill);

       battleData.entityComponent.safeAreaEntity.AddComponent<DamageComponent>(battleData.damageComponent);

       battleData.entityComponent.safeAreaEntity.GetComponent<CampElementComponent>().Camp = battleData.campComponent.GetSafeAreaCamp();

       SafeAreaMediator sm = GameObject.Find("SafeArea").GetComponent<SafeAreaMediator>();

       AddMediator(sm);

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
