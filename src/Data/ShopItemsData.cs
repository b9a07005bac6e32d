/*
 * Holds a list of shop entries; each pairs a ShopConfig with a receiveStatus whose setter queues
 * ITEM_CHANGE only when the value actually changes.
 */
using System.Collections.Generic;

public class ShopItemsData : IData
{
    public List<ShopItemInfo> shopItemDatas = new List<ShopItemInfo>();
}

public class ShopItemInfo : IData
{
    public const string ITEM_CHANGE = "shop-item-change";

    public ShopConfig config;
    int _receiveStatus;

    public int receiveStatus
    {
        get { return _receiveStatus; }
        set
        {
            if (_receiveStatus != value)
            {
                _receiveStatus = value;
                changeProperty(ITEM_CHANGE);
            }
        }
    }
}
