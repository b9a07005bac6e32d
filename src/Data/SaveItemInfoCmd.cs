/*
 * Stores itemData, whose items hold configId but not config, as indented JSON under "item_data",
 * and returns a resolved promise.
 */
using RSG;
using Newtonsoft.Json;

public class SaveItemInfoCmd : MsgCmd
{
    public SaveItemInfoCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("item_data", JsonConvert.SerializeObject(app.appData.itemData, Formatting.Indented));
        p.Resolve(null);
        return p;
    }
}
