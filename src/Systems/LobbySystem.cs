using RSG;
using UnityEngine;

public class LobbySystem : BaseSystem
{
    private GameObject view;

    public override IPromise DoInit()
    {
        view = GameObject.Instantiate(app.assetSystem.LoadGameObject("Lobby/Prefabs/LobbyView"));
        app.layerSystem.addToUILayer(view.GetComponent<RectTransform>());
        AddMediator(view.GetComponent<LobbyMediator>());
        AddSteps(view.transform);
        return base.DoInit();
    }

    public override IPromise DoStop()
    {
        // LobbyMediator does not destroy its own view.
        GameObject.Destroy(view);
        return base.DoStop();
    }

    // Walks every child, inactive ones too: guide steps are hidden until shown.
    private void AddSteps(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            UIStepBase step = child.GetComponent<UIStepBase>();
            if (step != null) AddMediator(step);
            AddSteps(child);
        }
    }
}
