/*
 * Stores roleData as indented JSON under "role_data"; each role writes only its JsonProperty
 * members. Returns an already-resolved promise.
 */
using RSG;
using Newtonsoft.Json;

public class SaveRoleInfoCmd : MsgCmd
{
    public SaveRoleInfoCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("role_data", JsonConvert.SerializeObject(app.appData.roleData, Formatting.Indented));
        p.Resolve(null);
        return p;
    }
}
