/*
 * Drives the role tab: a role list split into locked and unlocked containers, and a detail area
 * for the role in userInfo.selectRoleId. RefreshList sorts the shared role list and binds pooled
 * RoleInfoItemMediator cards to it. OnSelectRoleChange fills the name, description, unlock or
 * claim buttons, three skill slots and attribute rows. Both run at start and again on ROLE_CHANGE
 * and SELECT_ROLE_CHANGE, and the left and right buttons step the selection between unlocked
 * roles. Guide events switch the list's ScrollRect off and on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RoleInfoMediator : BaseMediator
{

    [SerializeField]
    private Text Txt_NickName;
    [SerializeField]
    private Text Txt_Desc;
    [SerializeField]
    private Text Txt_Lock_Desc;
    [SerializeField]
    private Text Txt_Ad;
    [SerializeField]
    private GameObject Icon_Ad;
    [SerializeField]
    private Text Txt_Way;
    [SerializeField]
    private Button BtnWay;
    [SerializeField]
    private Button BtnAd;

    [SerializeField]
    private Transform lockedShipContent;
    [SerializeField]
    private Transform unlockShipContent;
    [SerializeField]
    private Transform roleAttributeContent;

    [SerializeField]
    private GameObject roleItemView;

    /// <summary>
    /// Card pool reused by index across RefreshList calls; it only grows.
    /// </summary>
    List<RoleInfoItemMediator> roleItems = new List<RoleInfoItemMediator>();
    /// <summary>
    /// Skill slots; OnSelectRoleChange writes the first three, so at least three are needed.
    /// </summary>
    [SerializeField]
    private RoleSkillItemMediator[] Skills;

    [SerializeField]
    private GameObject attributePrefab; // 属性

    [SerializeField]
    private Button BtnLeft;
    [SerializeField]
    private Button BtnRight;
    [SerializeField]
    private Image LocktipsBg;
    public GameObject ImgAd;
    [SerializeField]
    private ScrollRect scrollRect;

    public override RSG.IPromise DoInit()
    {
        app.touchSystem.Regist(BtnAd, OnAdClick);
        app.touchSystem.Regist(BtnWay, OnWayClick);
        app.touchSystem.Regist(BtnLeft, OnBtnLeftClick);
        app.touchSystem.Regist(BtnRight, OnBtnRightClick);

        app.appData.userInfo.regist(UserInfo.SELECT_ROLE_CHANGE, OnSelectRoleChange);
        app.appData.roleData.regist(RoleData.ROLE_CHANGE, RefreshList);
        app.appData.guideData.regist("show-guide", showGuide);
        app.appData.guideData.regist("close-guide", closeGuide);
        app.appData.guideData.regist("close-all", closeAllGuide);
        for (int i = 0; i < Skills.Length; i++)
        {
            system.AddMediator(Skills[i]);
        }
        // The ad mark stays visible only while app.adSystem.IsAdWipe() returns false.
        ImgAd.SetActive(!app.adSystem.IsAdWipe());

        return base.DoInit();
    }
    public override RSG.IPromise DoStart()
    {
        // Builds the list, then fills the details from current data, since no event has fired for
        // this opening.
        RefreshList();
        OnSelectRoleChange(null);
        return base.DoStart();
    }
    public override RSG.IPromise DoStop()
    {
        app.appData.roleData.unregist(RoleData.ROLE_CHANGE, RefreshList);
        app.appData.userInfo.unregist(UserInfo.SELECT_ROLE_CHANGE, OnSelectRoleChange);
        app.appData.guideData.unregist("show-guide", showGuide);
        app.appData.guideData.unregist("close-guide", closeGuide);
        app.appData.guideData.unregist("close-all", closeAllGuide);
        Destroy(roleItemView.gameObject);
        Destroy(gameObject);
        return base.DoStop();
    }

    private void OnWayClick()
    {
        RoleInfo info = app.appData.roleData.GetRoleInfoById(app.appData.userInfo.selectRoleId);
        // Opens a screen based on the role's first unlock condition only: LEVEL opens
        // LevelRewardSystem, SIGN opens SignSystem, and any other condition does nothing.
        switch (info.config.UnlockCondition[0])
        {
            case (int)UNLOCK_COND.LEVEL:
                {
                    stage.AddSystem(new LevelRewardSystem());
                    break;
                }
            case (int)UNLOCK_COND.SIGN:
                {
                    stage.AddSystem(new SignSystem());
                    break;
                }
        }
    }

    private void OnAdClick()
    {
        // Only a fully watched ad (isOver) claims the role; the details are redrawn once the
        // promise from GetRoleCmd resolves.
        app.adSystem.PlayRewardedVideoAd(1, (bool isOver, int adType) =>
        {
            if (isOver)
            {
                new GetRoleCmd(app).Send(app.appData.userInfo.selectRoleId).Then((v) => { OnSelectRoleChange(null); });
            }
        });
    }

    void OnBtnLeftClick()
    {
        // Nothing happens at the lowest configured id. Walking the id-ordered copy from the end
        // finds the nearest unlocked role below the selection: with ids 1 to 4, 4 selected and 3
        // still locked, role 2 is picked.
        if (app.appData.userInfo.selectRoleId > app.configData.roleConfig.Keys.Min())
        {
            // The list is sorted for display; stepping goes by id.
            List<RoleInfo> roles = app.appData.roleData.roles.OrderBy(role => role.roleId).ToList();
            for (int i = roles.Count - 1; i >= 0; i--)
            {
                RoleInfo r = roles[i];
                if (r.status >= (int)ROLE_STATU.UNLOCK && app.appData.userInfo.selectRoleId > r.roleId)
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

    void OnBtnRightClick()
    {
        if (app.appData.userInfo.selectRoleId < app.configData.roleConfig.Keys.Max())
        {
            // The ascending walk finds the nearest unlocked role above the selection; nothing
            // happens at the highest configured id.
            List<RoleInfo> roles = app.appData.roleData.roles.OrderBy(role => role.roleId).ToList();
            for (int i = 0; i < roles.Count; i++)
            {
                RoleInfo r = roles[i];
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

    private void RefreshList(object[] obj = null)
    {
        // Detaches all cards first, so each one is re-parented below in the new order.
        lockedShipContent.DetachChildren();
        unlockShipContent.DetachChildren();
        // Sorts roleData.roles in place: higher status first, then lower quality, then lower id.
        // Two roles with equal status and qualities 3 and 1 come out with quality 1 first.
        app.appData.roleData.roles.Sort((RoleInfo a, RoleInfo b) => { return a.status != b.status ? b.status - a.status : a.config.Quality != b.config.Quality ? a.config.Quality - b.config.Quality : a.roleId - b.roleId; });
        for (int i = 0; i < app.appData.roleData.roles.Count; i++)
        {
            RoleInfoItemMediator item;
            // Reuses card i when it exists; a new card is instantiated and registered only when
            // there are more roles than cards.
            if (i < roleItems.Count)
            {
                item = roleItems[i];
            }
            else
            {
                item = Instantiate(roleItemView).GetComponent<RoleInfoItemMediator>();
                roleItems.Add(item);
                system.AddMediator(item);
            }
            item.role = app.appData.roleData.roles[i];
            // LOCK cards go to the locked container; every other status, COLLECTED included, goes
            // to the unlocked one.
            if (item.role.status == (int)ROLE_STATU.LOCK)
            {
                item.transform.SetParent(lockedShipContent);
            }
            else
            {
                item.transform.SetParent(unlockShipContent);
            }
        }
    }

    private void OnSelectRoleChange(object[] obj)
    {
        RoleInfo info = app.appData.roleData.GetRoleInfoById(app.appData.userInfo.selectRoleId);
        Txt_NickName.text = info.config.Name;
        Txt_Desc.text = info.config.Desc;
        // For statuses below UNLOCK, LOCK shows the unlock text and the way button. Other statuses
        // in that range show the claim button, with the video icon when config.Vedio is above 0.
        // Unlocked roles show neither button.
        if (info.status < (int)ROLE_STATU.UNLOCK)
        {
            if (info.status == (int)ROLE_STATU.LOCK)
            {
                Txt_Lock_Desc.text = info.GetUnlockDesc();
                LocktipsBg.gameObject.SetActive(true);
                Txt_Way.text = "查看途径";
                BtnWay.gameObject.SetActive(true);
                BtnAd.gameObject.SetActive(false);
            }
            else
            {
                Txt_Lock_Desc.text = "";
                LocktipsBg.gameObject.SetActive(false);
                Txt_Way.text = "";
                Txt_Ad.text = "领取";
                BtnWay.gameObject.SetActive(false);
                BtnAd.gameObject.SetActive(true);
                Icon_Ad.SetActive(info.config.Vedio > 0);
            }

        }
        else
        {
            Txt_Lock_Desc.text = "";
            LocktipsBg.gameObject.SetActive(false);
            Txt_Way.text = "";
            BtnWay.gameObject.SetActive(false);
            BtnAd.gameObject.SetActive(false);
        }

        for (int i = 0; i < 3; i++)
        {
            // Skill slots 0 to 2 show the role's skills at indexes 2, 3 and 4.
            Skills[i].skillInfo = info.GetComponent<SkillComponent>().getSkillByIndex(i + 2);
        }

        // Destroy is deferred to the end of the frame, so the children and childCount stay stable
        // while this loop runs.
        for (int i = 0; i < roleAttributeContent.transform.childCount; i++)
        {
            Destroy(roleAttributeContent.transform.GetChild(i).gameObject);
        }

        // Attributes come from a fresh RoleInfo built only from the id and its config, not from
        // the stored role. Its skills are set up first, and RefreshSingleAttribute runs after
        // that.
        info = new RoleInfo();
        info.roleId = app.appData.userInfo.selectRoleId;
        info.config = app.configData.roleConfig[info.roleId];
        SkillUtils.InitRoleSkills(app, info);
        AttributeUtils.RefreshSingleAttribute(info);

        AttributeComponent attCom = info.GetComponent<AttributeComponent>();
        for (int i = 0; i < attCom.attributes.Count; i++)
        {
            BaseFloatAttribute att = attCom.attributes[i];
            if (!att.show)
            {
                continue;
            }
            if (att.value == 0)
            {
                continue;
            }
            // Skips hidden attributes and zero values, plus icons 5 and 7, which the equipment
            // panel shows through attackSpeedValue and moveSpeedValue.
            if (att.icon == 5 || att.icon == 7)
            {
                continue;
            }
            GameObject attriObj = GameObject.Instantiate(attributePrefab, roleAttributeContent.transform);
            AttributeItemMediator mediator = attriObj.GetComponent<AttributeItemMediator>();
            mediator.SetAttribute(att.type, att.name, att.value);
        }
    }
    protected virtual void showGuide(object[] obj)
    {
        // obj[0] must be a boxed int; guide index 7 turns off the list's scrolling until
        // closeGuide or closeAllGuide turns it back on.
        int padIndex = (int)obj[0];
        
        if (padIndex == 7)
        {
            scrollRect.enabled = false;
        }

    }
    protected virtual void closeGuide(object[] obj)
    {
        scrollRect.enabled = true;
    }
    protected virtual void closeAllGuide(object[] obj)
    {
        scrollRect.enabled = true;
    }
}
