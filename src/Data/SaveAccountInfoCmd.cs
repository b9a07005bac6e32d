/*
 * Writes appData.accountInfo as indented JSON under the "account_info" key, saved at once, and
 * returns an already-resolved promise; args are ignored.
 */
using RSG;
using Newtonsoft.Json;

public class SaveAccountInfoCmd : MsgCmd
{
    public SaveAccountInfoCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("account_info", JsonConvert.SerializeObject(app.appData.accountInfo, Formatting.Indented));
        p.Resolve(null);
        return p;
    }
}
