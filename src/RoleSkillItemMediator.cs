/*
 * Shows one skill's icon and name; RoleInfoMediator fills the item by assigning skillInfo, which
 * loads both from the skill's config at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleSkillItemMediator : BaseMediator
{

    private SkillInfo _skillInfo;


    public Image Icon;
    public Text SkillName;


    public SkillInfo skillInfo
    {
        get { return _skillInfo; }
        set
        {
            
            // The value must be non-null, since its skillConfig is read right away.
            _skillInfo = value;
            Icon.sprite = app.assetSystem.LoadSkillIconAsset(_skillInfo.skillConfig.Icon);
            SkillName.text = _skillInfo.skillConfig.Name;
        }
    }

    public override RSG.IPromise DoInit()
    {
        return base.DoInit();
    }

    public override RSG.IPromise DoStart()
    {
        return base.DoStart();
    }

    public override RSG.IPromise DoStop()
    {
        return base.DoStop();
    }
}
