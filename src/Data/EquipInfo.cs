/// <summary>
/// Holds one slot's item; assigning a different itemInfo reference queues "EQUIP_CHANGE", and
/// GetTypeByPos casts a slot number directly to EquipType.
/// </summary>
public class EquipInfo : IData
{
    public int pos;
    ItemInfo _itemInfo;

    public ItemInfo itemInfo
    {
        get { return _itemInfo; }
        set
        {
            if (_itemInfo != value)
            {
                _itemInfo = value;
                changeProperty("EQUIP_CHANGE");
            }
        }
    }

    public static EquipType GetTypeByPos(int pos)
    {
        return (EquipType)pos;
    }
}
