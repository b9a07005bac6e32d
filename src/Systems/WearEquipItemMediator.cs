using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One worn-gear slot of the gear tab.
/// </summary>
public class WearEquipItemMediator : BaseMediator
{
    [SerializeField] private Image icon;
    [SerializeField] private Text level;

    public void SetEquipData(EquipInfo equipInfo)
    {
        ItemInfo item = equipInfo.itemInfo;
        // An empty slot hides the icon and clears the level; equipInfo itself must not be null.
        icon.gameObject.SetActive(item != null);
        if (item != null)
        {
            icon.sprite = app.assetSystem.LoadItemIconAsset(item.config.Icon);
            level.text = item.level.ToString();
        }
        else
        {
            level.text = "";
        }
    }
}
