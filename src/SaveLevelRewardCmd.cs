/*
 * Writes all level reward data to local storage under level_reward as indented JSON and resolves
 * with null. GetLevelRewardCmd reads the same key back.
 */
using RSG;
using Newtonsoft.Json;

public class SaveLevelRewardCmd : MsgCmd
{
    public SaveLevelRewardCmd(GameApp _app) : base(_app)
    {
    }

    public override string GetMain()
    {
        return "";
    }

    public override string GetSub()
    {
        return "";
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("level_reward", JsonConvert.SerializeObject(app.appData.levelRewardData, Formatting.Indented));
        p.Resolve(null);
        return p;
    }

    public override void Receive(params object[] args)
    {
    }
}
