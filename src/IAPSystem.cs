/*
 * Builds the shop screen. It instantiates the IAPView prefab, puts it on the UI layer and adds its
 * IAPMediator to this system before the base initialisation runs.
 */
using UnityEngine;
using RSG;

public class IAPSystem : BaseSystem
{
    public override IPromise DoInit()
    {
        GameObject view = GameObject.Instantiate<GameObject>(app.assetSystem.LoadGameObject("IAP/Prefabs/IAPView"));
        app.layerSystem.addToUILayer(view.GetComponent<RectTransform>());
        AddMediator(view.GetComponent<IAPMediator>());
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
}
