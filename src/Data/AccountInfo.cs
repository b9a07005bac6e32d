/*
 * Holds the player's purchase orders and signals status changes, which AppData.Load ties to saving
 * account info.
 */
using System.Collections.Generic;

public class AccountInfo : IData
{
    public const string STATUS_CHANGE = "status-change";

    public List<OrderInfo> orders = new List<OrderInfo>();

    public OrderInfo GetOrderByProductId(string productId)
    {
        // A Complete order for the product wins over any other; otherwise the first match, or null
        // when none.
        OrderInfo complete = orders.Find(o => o.goods_name == productId && o.game_status == OrderState.Complete);
        return complete != null ? complete : orders.Find(o => o.goods_name == productId);
    }

    public OrderInfo GetOrderByOrder(string spOrder)
    {
        return orders.Find(o => o.sp_order == spOrder);
    }

    public void ChangeStatus()
    {
        changeProperty(STATUS_CHANGE);
    }
}

public class OrderInfo
{
    public string cp_order;
    public string sp_order;
    public OrderState game_status;
    public string goods_name;
}
