using RSG;
using UnityEngine;

/// <summary>
/// Opens the hero-and-gear screen on the UI layer; its systemData is the RoleAndEquipData the
/// lobby passed.
/// </summary>
public class RoleAndEquipSystem : BaseSystem
{
    public override IPromise DoInit()
    {
        GameObject view = GameObject.Instantiate(app.assetSystem.LoadGameObject("RoleAndEquip/Prefabs/RoleAndEquipView"));
        app.layerSystem.addToUILayer(view.GetComponent<RectTransform>());
        AddMediator(view.GetComponent<RoleAndEquipMediator>());
        AddSteps(view.transform);
        return base.DoInit();
    }
}
