/*
 * Static entry points that route the player into a battle flow. EnterPvp and TrialAndBattle ask
 * RoleOrWeapSkinTrialSystem.IsTrial whether a trial applies. They then add either the
 * role/weapon-skin trial system or the skill trial system to the current stage, passing on the
 * battle type and sub-mode. ShowBattleModel adds the mode-selection system. Battle is the last
 * step: it reports analytics events, shows a transition with a random tip and switches the app to
 * the loading stage.
 */
using Logic.Battle;
using Logic.Battle.Data;

public class BattleFlowUtils
{
    public static void EnterPvp(GameApp app)
    {
        BattleType battleType = BattleType.PvP;
        // GMConfig is cleared before a PvP entry; TrialAndBattle skips this step.
        GMConfig.Clear();
        if (RoleOrWeapSkinTrialSystem.IsTrial(app))
        {
            //皮肤试用/角色试用
            ShowRoleOrWeapSkinTrial(app, battleType, BattleModelType.Primary);
        }
        else
        {
            //技能试用/正常玩法
            ShowSkillTrial(app, battleType, BattleModelType.Primary);
        }
    }
    
    ///<summary>试用正常玩法或弹出皮肤、角色试用界面</summary>
    ///<param name="battleType">玩法类型</param>
    ///<param name="battleModelType">副玩法类型</param>
    public static void TrialAndBattle(GameApp app, BattleType battleType, BattleModelType battleModelType)
    {
        if (RoleOrWeapSkinTrialSystem.IsTrial(app))
        {
            ShowRoleOrWeapSkinTrial(app, battleType, battleModelType);
        }
        else
        {
            ShowSkillTrial(app, battleType, battleModelType);
        }
    }

    public static void ShowBattleModel(GameApp app, BattleType battleType)
    {
        app.Stage.AddSystem(new BattleModelSystem(), new BattleModelData(app, battleType));
    }

    public static void ShowRoleOrWeapSkinTrial(GameApp app, BattleType battleType, BattleModelType battleModelType)
    {
        TrialConfig trialConfig = RoleOrWeapSkinTrialSystem.getTrialConfig(app);
        app.Stage.AddSystem(new RoleOrWeapSkinTrialSystem(), new RoleOrWeapSkinTrialData(trialConfig, battleType, battleModelType));
    }

    public static void ShowSkillTrial(GameApp app, BattleType battleType, BattleModelType battleModelType)
    {
        app.Stage.AddSystem(new SkillTrialSystem(), new SkillTrialData(battleType, battleModelType));
    }
    
    public static void Battle(GameApp app, BattleLoadingData battleLoadingData)
    {
        // The current role's career is found by matching roleId against the user's roldId. It
        // picks which event key is sent below, and careers not listed send none.
        CareerType type = app.appData.roleData.roles.Find(r => r.roleId == app.appData.userInfo.roldId).config.Career;
        switch (type)
        {
            case CareerType.Warrior:
                app.cpsSystem.EventRequest("90016", "1");
                break;
            case CareerType.Archer:
                app.cpsSystem.EventRequest("90018", "1");
                break;
            case CareerType.Wizard:
                app.cpsSystem.EventRequest("90017", "1");
                break;
        }
        // The second event key is "90" followed by the role id, so role id 3 gives "903".
        app.cpsSystem.EventRequest("90" + app.appData.userInfo.roldId, "1");
        app.transitionSystem.Show(2f, Utils.GetRandomInList(app.configData.tipsConfigs).Tips, false);
        app.RunWithStage(new BattleLoadingStage(), new IData[]{battleLoadingData});
    }
}
