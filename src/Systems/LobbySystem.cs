using RSG;
using UnityEngine;

public class LobbySystem : BaseSystem
{
    private GameObject view;

    public override IPromise DoInit()
    {
        view = GameObject.Instantiate(app.assetSystem.LoadGameObject("Lobby/Prefabs/LobbyView"));
        app.layerSystem.addToUILayer(view.GetComponent<RectTransform>());
        // The prefab root must hold a LobbyMediator, or AddMediator fails on null.
        AddMediator(view.GetComponent<LobbyMediator>());
        // Steps register after LobbyMediator, depth-first in hierarchy order.
        AddSteps(view.transform);
        return base.DoInit();
    }

    public override IPromise DoStop()
    {
        // LobbyMediator does not destroy its own view.
        GameObject.Destroy(view);
        return base.DoStop();
    }
}
