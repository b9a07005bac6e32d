/*
 * Serialises guideData's public indices as indented JSON under "guide_data", saved at once, and
 * returns a promise that is already resolved.
 */
using RSG;
using Newtonsoft.Json;

public class SaveGuideDataCmd : MsgCmd
{
    public SaveGuideDataCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("guide_data", JsonConvert.SerializeObject(app.appData.guideData, Formatting.Indented));
        p.Resolve(null);
        return p;
    }
}
