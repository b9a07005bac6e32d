/*
 * Drives the equipment tab for the current role: wear slots, a bag list of equipment filtered by
 * the chosen slot type, an attribute panel with a collapsed and an expanded view, and red dots on
 * slots. DoInit registers the slot mediators, builds a pool of 16 attribute rows and hooks the
 * data events. A SELECT_ROLE_CHANGE event, or a left or right step, runs OnSelectRoleChange. That
 * method moves the EQUIP_CHANGE listeners to the new role's EquipInfos, feeds the slots and
 * refreshes the rest. The equipType setter and showRedPoint read currentRole, so
 * OnSelectRoleChange has to run before them. DoStop removes the listeners and destroys the object.
 */
using DG.Tweening;
using RSG;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class EquipMediator : BaseMediator
{
    public Button btnSale;
    public GameObject preEquipItem;
    public GameObject equipContent;
    public GameObject attributeContent;
    /// <summary>
    /// Wear-slot mediators; slot i is bound to currentRole.equipInfos[i], so the role needs at
    /// least as many EquipInfos as there are slots.
    /// </summary>
    public List<WearEquipItemMediator> equips;

    public GameObject attributePrefab; // 属性
    /// <summary>
    /// Fixed pool of 16 rows made once in InitAttribute; rows are reused and none are added later,
    /// so at most 16 attributes can be shown at once.
    /// </summary>
    List<EquipAttrItemMediator> attributes = new List<EquipAttrItemMediator>();
    /// <summary>
    /// The pool rows picked by the last showAllAttributeContent, in display order;
    /// RefreshShowAttribute shows or hides only these.
    /// </summary>
    List<EquipAttrItemMediator> usedAttributes = new List<EquipAttrItemMediator>();

    public Text allZhandouli;

    RectTransform equipAtrRectTra;
    public Button BtnAttribute1;
    public Button BtnAttribute2;

    
    /// <summary>
    /// Backing value of the write-only equipType property; assigning equipType = _equipType
    /// rebuilds the bag list for the same slot type.
    /// </summary>
    EquipType _equipType = EquipType.Weapon;

    public Toggle BtnWeapon;
    public Toggle BtnHelm;
    public Toggle BtnClothes;
    public Toggle BtnShoes;
    public Toggle BtnJewelry;

    [SerializeField]
    private List<GameObject> redPoints;

    [SerializeField]
    private Button BtnLeft;
    [SerializeField]
    private Button BtnRight;
    /// <summary>
    /// True while the attribute panel shows every used row rather than only the first four.
    /// </summary>
    private bool isShowAttribute;

    public override IPromise DoInit()
    {
        InitWearEquip();
        InitAttribute();
        app.appData.itemData.regist("item-change", OnItemChange);
        // Only the toggle being turned on acts, so switching tabs rebuilds the list once and not
        // again for the toggle being turned off.
        BtnWeapon.onValueChanged.AddListener((v) => { if (v) equipType = EquipType.Weapon; });
        BtnHelm.onValueChanged.AddListener((v) => { if (v) equipType = EquipType.Helm; });
        BtnClothes.onValueChanged.AddListener((v) => { if (v) equipType = EquipType.Clothes; });
        BtnShoes.onValueChanged.AddListener((v) => { if (v) equipType = EquipType.Shoes; });
        BtnJewelry.onValueChanged.AddListener((v) => { if (v) equipType = EquipType.Jewelry; });
        app.touchSystem.Regist(BtnAttribute1, OnAttributeClick);
        app.touchSystem.Regist(BtnAttribute2, OnAttributeClick);
        app.touchSystem.Regist(btnSale, onSaleClick);
        app.touchSystem.Regist(BtnLeft, OnBtnLeftClick);
        app.touchSystem.Regist(BtnRight, OnBtnRightClick);
        app.appData.userInfo.regist(UserInfo.SELECT_ROLE_CHANGE, OnSelectRoleChange);
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        // Each start begins collapsed: BtnAttribute1 is the expand button and BtnAttribute2 the
        // collapse one.
        isShowAttribute = false;
        BtnAttribute1.gameObject.SetActive(true); 
        BtnAttribute2.gameObject.SetActive(false);
           
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        // Drops the EQUIP_CHANGE listeners added in OnSelectRoleChange; currentRole must have been
        // set by then.
        for (int i = 0; i < currentRole.equipInfos.Count; i++)
        {
            currentRole.equipInfos[i].unregist("EQUIP_CHANGE", OnEquipChange);
        }
        app.appData.userInfo.unregist(UserInfo.SELECT_ROLE_CHANGE, OnSelectRoleChange);
        app.appData.itemData.unregist("item-change", OnItemChange);
        Destroy(gameObject);
        return base.DoStop();
    }

    private void InitWearEquip()
    {
        for (int i = 0; i < equips.Count; i++)
        {
            system.AddMediator(equips[i]);
        }
    }

    void InitAttribute()
    {
        // Rows start inactive; showAllAttributeContent and RefreshShowAttribute turn on only the
        // rows in use.
        for (int i = 0; i < 16; i++)
        {
            GameObject attributeObj = Instantiate(attributePrefab, attributeContent.transform);
            EquipAttrItemMediator mediator = attributeObj.GetComponent<EquipAttrItemMediator>();
            attributeObj.SetActive(false);
            attributes.Add(mediator);
        }
    }

    RoleInfo currentRole;
    void OnSelectRoleChange(object[] obj)
    {
        // Unhooks the previous role first, so its EquipInfos stop refreshing this panel after the
        // switch.
        if (currentRole != null)
        {
            for (int i = 0; i < currentRole.equipInfos.Count; i++)
            {
                currentRole.equipInfos[i].unregist("EQUIP_CHANGE", OnEquipChange);
            }
        }
        // Looks the role up by userInfo.roldId, not by selectRoleId.
        currentRole = app.appData.roleData.roles.Find((RoleInfo r) => { return r.roleId == app.appData.userInfo.roldId; });
        for (int i = 0; i < currentRole.equipInfos.Count; i++)
        {
            currentRole.equipInfos[i].regist("EQUIP_CHANGE", OnEquipChange);
        }
        for (int i = 0; i < equips.Count; i++)
        {
            equips[i].SetEquipData(currentRole.equipInfos[i]);
        }
        // Runs the attribute and red-dot refresh once directly, since no EQUIP_CHANGE has fired
        // for the new role yet. It then rebuilds the bag list for the current slot type and the
        // role's career.
        OnEquipChange();
        equipType = _equipType;
    }

    private void OnItemChange(object[] obj)
    {
        // Item changes can add or remove bag equipment, so the list for the current slot type is
        // rebuilt.
        equipType = _equipType;
    }

    EquipType equipType
    {
        set
        {
            _equipType = value;
            // Existing rows are handed to system.RemoveBean before the new set is instantiated
            // under equipContent.
            for (int i = 0; i < equipContent.transform.childCount; i++)
            {
                Transform t = equipContent.transform.GetChild(i);
                system.RemoveBean(t.GetComponent<EquipItemMediator>());
            }
            List<ItemInfo> itemList = app.appData.itemData.GetEquipByTypeAndCareer(_equipType, currentRole.config.Career);
            // Sorts by ascending quality: items of quality 1, 3 and 2 come out as 1, 2, 3, and
            // that becomes the child order in equipContent.
            itemList.Sort((ItemInfo a, ItemInfo b) => { return a.quality - b.quality; });
            for (int i = 0; i < itemList.Count; i++)
            {
                ItemInfo item = itemList[i];
                GameObject equipObj = Instantiate(preEquipItem, equipContent.transform);
                EquipItemMediator mediator = equipObj.GetComponent<EquipItemMediator>();
                system.AddMediator(mediator);
                mediator.SetItemData(item);
            }
        }
    }

    void OnEquipChange(params object[] args)
    {
        // Recomputes the role's totals first, because showAllAttributeContent then reads the
        // role's fight and attribute values.
        AttributeUtils.RefreshAllAttribute(currentRole);
        showAllAttributeContent(currentRole);
        showRedPoint();
    }

    void OnAttributeClick()
    {
        // Flips the view and swaps which of the two buttons is visible.
        isShowAttribute = !isShowAttribute;
        BtnAttribute1.gameObject.SetActive(!isShowAttribute); 
        BtnAttribute2.gameObject.SetActive(isShowAttribute);
        RefreshShowAttribute();
    }

    private void onSaleClick()
    {
        // Reports the click through cpsSystem, then opens SaleSystem with this panel's systemData.
        app.cpsSystem.EventRequest("15021", "1");
        stage.AddSystem(new SaleSystem(), systemData);
    }

    private void RefreshShowAttribute()
    {
        // The collapsed view keeps the first four used rows. With seven rows, rows 0 to 3 stay
        // visible and rows 4 to 6 are hidden; the expanded view turns all seven on.
        for (int i = 0; i < usedAttributes.Count; i++)
        {
            var att = usedAttributes[i];
            if (isShowAttribute)
            {
                att.gameObject.SetActive(true);
            }
            else
            {
                if (i < 4)
                {
                    att.gameObject.SetActive(true);
                }
                else
                {
                    att.gameObject.SetActive(false);
                }
            }
        }
        // Forces the layout to reflow now, so the panel size follows the rows just shown or hidden
        // in this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(attributeContent.GetComponent<RectTransform>());
    }

    private void showAllAttributeContent(RoleInfo role)
    {
        allZhandouli.text = role.fight.ToString();
        // Pool rows are taken in order; usedCount is the index of the next free row.
        usedAttributes.Clear();
        int usedCount = 0;

        AttributeComponent attCom = role.GetComponent<AttributeComponent>();
        for (int i = 0; i < attCom.attributes.Count; i++)
        {
            BaseFloatAttribute att = attCom.attributes[i];
            // Skips hidden attributes, zero values and icon 6. More than 16 attributes getting
            // past these checks would run past the end of the pool.
            if (!att.show)
            {
                continue;
            }
            if (att.value == 0)
            {
                continue;
            }
            if (att.icon == 6)
            {
                continue;
            }
            EquipAttrItemMediator mediator = attributes[usedCount];
            // Icon 7 and icon 5 rows show the component's moveSpeedValue and attackSpeedValue
            // instead of att.value.
            if (att.icon == 7)
            {
                mediator.SetAttribute(att.type, att.name, attCom.moveSpeedValue);
            }
            else if (att.icon == 5)
            {
                mediator.SetAttribute(att.type, att.name, attCom.attackSpeedValue);
            }
            else
            {
                mediator.SetAttribute(att.type, att.name, att.value);
            }
            usedAttributes.Add(mediator);
            usedCount += 1;
        }
        // With two or fewer real rows, pool rows 3 and 4 are added as blanks (type -1, empty name,
        // value 0). For two real rows the list becomes rows 0, 1, 3 and 4, so row 2 stays hidden
        // and the collapsed view still shows four rows.
        if (usedAttributes.Count <= 2)
        {
            var att = attributes[3];
            att.SetAttribute(-1, "", 0);
            usedAttributes.Add(att);
            att = attributes[4];
            att.SetAttribute(-1, "", 0);
            usedAttributes.Add(att);
        }
        // Hides every pool row not chosen this time, such as rows left over from a role that had
        // more attributes.
        for (int i = 0; i < attributes.Count; i++)
        {
            if (usedAttributes.IndexOf(attributes[i]) < 0)
            {
                attributes[i].gameObject.SetActive(false);
            }
        }
        RefreshShowAttribute();
    }

    void OnBtnLeftClick()
    {
        // Nothing happens when the selection is already at the lowest configured role id.
        // Otherwise the loop walks roleData.roles from the end and takes the first unlocked role
        // whose id is below the selection.
        if (app.appData.userInfo.selectRoleId > app.configData.roleConfig.Keys.Min())
        {
            for (int i = app.appData.roleData.roles.Count - 1; i >= 0; i--)
            {
                RoleInfo r = app.appData.roleData.roles[i];
                if (r.status >= (int)ROLE_STATU.UNLOCK && app.appData.userInfo.selectRoleId > r.roleId)
                {
                    app.appData.userInfo.selectRoleId = r.roleId;
                    // Commits the selection, calls ItemChange and commits the item data, sends
                    // ChangeUseHeroCmd for the role, then refreshes this panel directly.
                    app.appData.userInfo.commit();
                    app.appData.itemData.ItemChange();
                    app.appData.itemData.commit();

                    new ChangeUseHeroCmd(app).Send(new object[1] { r });


                    OnSelectRoleChange(null);

                    return;
                }
            }
        }
    }

    void OnBtnRightClick()
    {
        // Mirrors OnBtnLeftClick: nothing happens at the highest configured id; otherwise the loop
        // walks the list from the start and takes the first unlocked role with a larger id.
        if (app.appData.userInfo.selectRoleId < app.configData.roleConfig.Keys.Max())
        {
            for (int i = 0; i < app.appData.roleData.roles.Count; i++)
            {
                RoleInfo r = app.appData.roleData.roles[i];
                if (r.status >= (int)ROLE_STATU.UNLOCK && app.appData.userInfo.selectRoleId < r.roleId)
                {
                    app.appData.userInfo.selectRoleId = r.roleId;
                    app.appData.userInfo.commit();
                    app.appData.itemData.ItemChange();
                    app.appData.itemData.commit();

                    new ChangeUseHeroCmd(app).Send(new object[1] { r });

                    OnSelectRoleChange(null);
                    return;
                }
            }
        }
    }

    void showRedPoint()
    {

        ItemInfo biggerItemInfo = null;
        for (int j = 0; j < redPoints.Count; j++)
        {
            // Reset for each slot, so an earlier slot's candidate cannot light this one.
            biggerItemInfo = null;
            EquipInfo equipInfo = currentRole.equipInfos[j];
            EquipType type = EquipInfo.GetTypeByPos(equipInfo.pos);
            List<ItemInfo> itemList = app.appData.itemData.GetEquipByTypeAndCareer(type, currentRole.config.Career);
            // Descending fight puts the strongest bag item first; only itemList[0] is compared.
            itemList.Sort((ItemInfo a, ItemInfo b) => { return b.fight - a.fight; });
            if (itemList.Count > 0)
            {
                // The dot shows when the slot is empty or the best bag item beats it. An equipped
                // fight of 120 against a bag item with 150 lights it; 150 against 150 does not.
                if (equipInfo.itemInfo == null || equipInfo.itemInfo.fight < itemList[0].fight)
                {
                    biggerItemInfo = itemList[0];
                }
            }

            if (biggerItemInfo != null)
            {
                redPoints[j].SetActive(true);
            }
            else
            {
                redPoints[j].SetActive(false);
            }
        }
    }

}
