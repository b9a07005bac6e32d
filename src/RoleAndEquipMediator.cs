/*
 * Hosts the role and equipment tabs of one screen and moves the tutorial guide along as they are
 * opened. DoInit fits the layout to the banner and notch, reads RoleAndEquipData, and registers
 * the two panels and the currency view as child mediators. DoStart hides both panels and turns on
 * the toggle picked by initIndex, and that toggle's listener shows its panel. Dragging on this
 * view rotates the shared UI role model, and DoStop sets selectRoleId back to the role in use.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoleAndEquipMediator : BaseMediator, IDragHandler
{
    public RectTransform adapter;
    public Button btnClose;
    private RoleAndEquipData roleAndEquipData;

    public Toggle roleToggle;
    public Toggle equipToggle;
    public RawImage role;

    public EquipMediator equipMediator;
    public RoleInfoMediator roleMediator;
    public CurrencyViewMediator currenctMediator;

    public override RSG.IPromise DoInit()
    {
        ScreenAdapter.BottomAdapter(adapter, -Config.BannerHeight);
        ScreenAdapter.TopAddAdapter(adapter, -Config.NotchHeight);
        roleAndEquipData = systemData as RoleAndEquipData;
        app.touchSystem.Regist(btnClose, onCloseClick);
        roleToggle.onValueChanged.AddListener(OnRoleToggleChange);
        equipToggle.onValueChanged.AddListener(OnEquipToggleChange);
        system.AddMediator(roleMediator);
        system.AddMediator(equipMediator);
        system.AddMediator(currenctMediator);
        return base.DoInit();
    }


    public override RSG.IPromise DoStart()
    {
        //是否展示装备推荐逻辑
        if (app.appData.guideData.guideIndex <= 6 && roleAndEquipData.initIndex == 0)
        {
            // Only when the screen opens on the role tab (initIndex 0) with guideIndex at 6 or
            // below; the index is then set to 7, saved and committed.
            app.appData.guideData.guideIndex = 7;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
        }
        roleMediator.gameObject.SetActive(false);
        equipMediator.gameObject.SetActive(false);

        //初始化打开本页面的菜单
        if (roleAndEquipData.initIndex == 0)
        {
            app.cpsSystem.EventRequest("14001", "1");
            roleToggle.isOn = true;
        }
        else
        {
            app.cpsSystem.EventRequest("14003", "1");
            equipToggle.isOn = true;
        }
        return base.DoStart();
    }

    public override RSG.IPromise DoStop()
    {
        // Raises guideIndex to at least 9 on leaving: 5 becomes 9, while 12 stays 12.
        if (app.appData.guideData.guideIndex < 9)
        {
            app.appData.guideData.guideIndex = 9;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
        }
        // Drops any role browsed on the tabs, so selectRoleId matches the role in use again.
        app.appData.userInfo.selectRoleId = app.appData.userInfo.roldId;
        app.appData.userInfo.commit();
        Destroy(gameObject);
        return base.DoStop();
    }



    private void OnRoleToggleChange(bool arg0)
    {
        roleMediator.gameObject.SetActive(arg0);
        if (arg0)
        {
            app.cpsSystem.EventRequest("15003", "1");
            // Turning on the role tab resets the shown role to the one in use, found by roldId.
            RoleInfo role = app.appData.roleData.roles.Find((RoleInfo r) => { return r.roleId == app.appData.userInfo.roldId; });
            app.appData.userInfo.selectRoleId = role.roleId;
            app.appData.userInfo.commit();
        }
    }

    private void OnEquipToggleChange(bool arg0)
    {
        //装备推荐引导
        if (app.appData.guideData.isInStep(7)
            && arg0)
        {
            app.appData.guideData.closeIndex = 7;
            app.appData.guideData.commit();
            new SaveGuideDataCmd(app).Send();
        }

        equipMediator.gameObject.SetActive(arg0);
        if (arg0)
        {
            app.cpsSystem.EventRequest("15001", "1");
            app.appData.userInfo.selectRoleId = app.appData.userInfo.roldId;
            app.appData.userInfo.commit();
        }

        // Only for screens opened on the role tab; a guideIndex of 7 or below becomes 8.
        if (app.appData.guideData.guideIndex <= 7 && roleAndEquipData.initIndex == 0)
        {
            app.appData.guideData.guideIndex = 8;
            new SaveGuideDataCmd(app).Send();
            app.appData.guideData.commit();
        }
    }

    private void onCloseClick()
    {
        app.cpsSystem.EventRequest("15002", "1");

        //回收自己
        stage.RemoveBean(system);

    }


    public void OnDrag(PointerEventData eventData)
    {
        UIRoleData uiRoleData = stage.GetBean<UIRoleSystem>().systemData as UIRoleData;
        // The horizontal drag delta turns the model about Y with the opposite sign: a drag of 10
        // units to the right subtracts 10 degrees.
        uiRoleData.localEulerAngles += new Vector3(0, -eventData.delta.x, 0);
        uiRoleData.commit();
    }
}
