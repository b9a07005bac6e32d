/*
 * Saves weaponSkinData, the skin lists keyed by int, as indented JSON under "weapon_skin_data",
 * then returns an already-resolved promise.
 */
using RSG;
using Newtonsoft.Json;

public class SaveWeaponSkinDataCmd : MsgCmd
{
    public SaveWeaponSkinDataCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        app.localStorageSystem.SetString("weapon_skin_data", JsonConvert.SerializeObject(app.appData.weaponSkinData, Formatting.Indented));
        p.Resolve(null);
        return p;
    }
}
