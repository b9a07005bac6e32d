using RSG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the owned-gear list. EquipMediator only removes old rows from the system, so the
/// row destroys itself when stopped.
/// </summary>
public class EquipItemMediator : BaseMediator
{
    [SerializeField] private Image icon;
    [SerializeField] private Text level;
    [SerializeField] private Text fight;

    public void SetItemData(ItemInfo item)
    {
        icon.sprite = app.assetSystem.LoadItemIconAsset(item.config.Icon);
        level.text = item.level.ToString();
        fight.text = item.fight.ToString();
    }

    public override IPromise DoStop()
    {
        Destroy(gameObject);
        return base.DoStop();
    }
}
