/*
 * Keeps the items in one list; lookups use linear Find calls, which return null, or an empty list,
 * on no match, and read each item's config.
 */
using System.Collections.Generic;

public class ItemData : IData
{
    public List<ItemInfo> items = new List<ItemInfo>();

    public List<ItemInfo> GetEquipByTypeAndCareer(EquipType type, CareerType career)
    {
        return items.FindAll(i => i.config.Type == ItemType.Equip && i.config.EquipType == type && i.config.Career == career);
    }

    public ItemInfo GetItemByType(ItemType type)
    {
        return items.Find(i => i.config.Type == type);
    }

    public ItemInfo GetItemByConfigId(int configId)
    {
        return items.Find(i => i.configId == configId);
    }

    public void AddItem(ItemInfo item)
    {
        // Contains compares references here, so an instance is never listed twice, yet item-change
        // is still queued for a duplicate.
        if (!items.Contains(item))
        {
            items.Add(item);
        }
        ItemChange();
    }

    public void ItemChange()
    {
        changeProperty("item-change");
    }
}
