using RSG;
using UnityEngine;

/// <summary>
/// Turn of the 3D hero preview; screens drag it and commit.
/// </summary>
public class UIRoleData : IData
{
    private Vector3 _localEulerAngles;

    public Vector3 localEulerAngles
    {
        get { return _localEulerAngles; }
        set
        {
            _localEulerAngles = value;
            changeProperty("euler-change");
        }
    }
}

/// <summary>
/// The 3D hero preview; its model follows UIRoleData.localEulerAngles.
/// </summary>
public class UIRoleSystem : BaseSystem
{
    private GameObject view;
    private RoleModelMediator model;

    public override IPromise DoInit()
    {
        view = GameObject.Instantiate(app.assetSystem.LoadGameObject("UIRole/Prefabs/UIRoleView"));
        model = view.GetComponent<RoleModelMediator>();
        AddMediator(model);
        systemData.regist("euler-change", OnEulerChange);
        return base.DoInit();
    }

    public override IPromise DoStop()
    {
        systemData.unregist("euler-change", OnEulerChange);
        GameObject.Destroy(view);
        return base.DoStop();
    }

    private void OnEulerChange(object[] args)
    {
        model.transform.localEulerAngles = (systemData as UIRoleData).localEulerAngles;
    }
}
