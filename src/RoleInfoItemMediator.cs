/*
 * Shows one role card in the role list: icon, quality background, lock state and fragment
 * progress. RoleInfoMediator assigns the role property, which rebinds the card to that role's
 * STATUS_CHANGE event and redraws it. A click makes that role the selected one and, when its
 * status is UNLOCK, also sends ChangeUseHeroCmd.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RoleInfoItemMediator : BaseMediator
{

    public Button Btn;
    public Image Icon;
    public GameObject Lock;
    public GameObject ImgMask;
    public Text State;
    public Slider FragmentSlider;
    public Text FragmentCount;

    private RoleInfo _role;
    [SerializeField]
    private Image RoleBg;

    public override RSG.IPromise DoInit()
    {
        app.touchSystem.Regist(Btn, OnClick);
        return base.DoInit();
    }

    public override RSG.IPromise DoStart()
    {
        return base.DoStart();
    }

    public override RSG.IPromise DoStop()
    {
        // The role must have been assigned before stop, since its listener is removed here.
        role.unregist(RoleInfo.STATUS_CHANGE, OnStatusChange);
        return base.DoStop();
    }

    private void OnClick()
    {
        // Only the UNLOCK status sends ChangeUseHeroCmd; the selection changes for every status,
        // so locked roles can still be viewed.
        if(role.status == (int)ROLE_STATU.UNLOCK)
        {
            new ChangeUseHeroCmd(app).Send(new object[1] { role });
        }
        app.appData.userInfo.selectRoleId = role.roleId;
        app.appData.userInfo.commit();
        app.appData.itemData.ItemChange();
        app.appData.itemData.commit();
    }

    public RoleInfo role
    {
        get
        {
            return _role;
        }
        set
        {
            // Unhooks the previous role so a reused card stops reacting to it; the new value must
            // not be null, since its config is read right away.
            if (_role != null)
            {
                _role.unregist(RoleInfo.STATUS_CHANGE, OnStatusChange);
            }
            _role = value;
            Icon.sprite = app.assetSystem.LoadRoleIconAsset(role.config.Icon);
            role.regist(RoleInfo.STATUS_CHANGE, OnStatusChange);
            RoleBg.sprite = app.assetSystem.LoadItemQualityBgAsset(role.config.Quality);
            OnStatusChange(null);
        }
    }

    private void OnStatusChange(object[] obj)
    {
        // For statuses below UNLOCK, COLLECTED hides the lock but keeps the mask. Any other status
        // shows both, plus fragment progress when the unlock conditions include FRAGMENT.
        if(role.status < (int)ROLE_STATU.UNLOCK)
        {
            switch (role.status)
            {
                case (int)ROLE_STATU.COLLECTED:
                    {
                        Lock.SetActive(false);
                        ImgMask.SetActive(true);
                        FragmentSlider.gameObject.SetActive(false);
                        FragmentCount.text = "";
                        State.text = "已解锁";
                        break;
                    }
                default:
                    {
                        Lock.SetActive(true);
                        ImgMask.SetActive(true);
                        State.text = "未解锁";
                        if (role.config.UnlockCondition.Contains((int)UNLOCK_COND.FRAGMENT))
                        {
                            FragmentSlider.gameObject.SetActive(true);
                            // The float cast avoids integer division: 3 fragments of 10 give a
                            // slider value of 0.3 and the text 3/10, where integer division would
                            // give 0.
                            FragmentSlider.value = (float)role.fragment / role.config.ConditionValue;
                            FragmentCount.text = role.fragment + "/" + role.config.ConditionValue;

                            // Having enough fragments switches the label to 可领取, as with 10/10 or
                            // 12/10.
                            if(role.fragment >= role.config.ConditionValue)
                            {
                                State.text = "可领取";
                            }
                        }
                        else
                        {
                            FragmentSlider.gameObject.SetActive(false);
                            FragmentCount.text = "";
                        }
                        break;
                    }
            }
        }
        else
        {
            Lock.SetActive(false);
            ImgMask.SetActive(false);
            FragmentSlider.gameObject.SetActive(false);
            FragmentCount.text = "";
            // Unlocked cards show no lock or mask; only UNLOCK_USE gets the 使用中 label.
            State.text = role.status == (int)ROLE_STATU.UNLOCK_USE ? "使用中" : "";
        }
    }
}
