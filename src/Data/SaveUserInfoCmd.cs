/*
 * Writes userInfo as indented JSON under "user_info", leaving out the JsonIgnored selectRoleId,
 * and returns a promise already resolved.
 */
using RSG;
using Newtonsoft.Json;

public class SaveUserInfoCmd : MsgCmd
{
    public SaveUserInfoCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("user_info", JsonConvert.SerializeObject(app.appData.userInfo, Formatting.Indented));
        p.Resolve(null);
        return p;
    }
}
