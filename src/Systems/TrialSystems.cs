using RSG;

/// <summary>
/// Hero or weapon-skin trial before battle. Its screen is not in this fragment, so it leads
/// straight into the battle.
/// </summary>
public class RoleOrWeapSkinTrialSystem : BaseSystem
{
    public static bool IsTrial(GameApp app)
    {
        return getTrialConfig(app) != null;
    }

    public static TrialConfig getTrialConfig(GameApp app)
    {
        return app.configData.trialConfigs.Find(t =>
        {
            RoleInfo role = app.appData.roleData.GetRoleInfoById(t.RoleId);
            return role.status < (int)ROLE_STATU.UNLOCK;
        });
    }

    public override IPromise DoStart()
    {
        RoleOrWeapSkinTrialData data = systemData as RoleOrWeapSkinTrialData;
        BattleFlowUtils.Battle(app, new BattleLoadingData(data.battleType, data.battleModelType));
        return base.DoStart();
    }
}

/// <summary>
/// Skill trial or normal play. Its screen is not in this fragment, so it leads straight into the
/// battle.
/// </summary>
public class SkillTrialSystem : BaseSystem
{
    public override IPromise DoStart()
    {
        SkillTrialData data = systemData as SkillTrialData;
        BattleFlowUtils.Battle(app, new BattleLoadingData(data.battleType, data.battleModelType));
        return base.DoStart();
    }
}
