/*
 * Runs one purchase and records it as an order on the account. On a real device it asks the
 * platform to pay, stores the order as awaiting delivery, then asks the platform to deliver and
 * marks the returned orders complete before saving. On any other device it stores a completed
 * order at once. The returned promise resolves to "1" on success and "0" when payment fails.
 */
using LitJson;
using RSG;
using System;

public class BuyProductCmd : MsgCmd
{
    public BuyProductCmd(GameApp _app):base(_app)
    {
    }

    public override string GetMain()
    {
        return "";
    }

    public override string GetSub()
    {
        return "";
    }

    public override IPromise<object> Send(params object[] args)
    {
        // A fresh GUID serves as the game-side order id (cp_order), so two purchases of the same
        // product never share one.
        string orderId = Guid.NewGuid().ToString();
        string productId = args[0].ToString();
        // args[0] is the product id and args[1] the price. double.Parse throws on text that is not
        // a number, such as "abc", and it runs on both paths.
        double price = double.Parse(args[1].ToString());
        if(app.platformSystem.realDevice)
        {
            var promise = new Promise<object>();
            app.platformSystem.pay(orderId, productId, price).Then(v =>
            {
                // The payment reply is read as fields split on '|'. Field 0 is "1" for success and
                // field 2 holds the platform order id, so "1|x|SP123" yields sp_order "SP123".
                string[] arr = v.ToString().Split('|');
                if (arr[0] == "1")
                {
                    OrderInfo o = new OrderInfo();
                    o.cp_order = orderId;
                    o.sp_order = arr[2].ToString();
                    o.game_status = OrderState.Delivery;
                    o.goods_name = productId;
                    // The order is added before delivery is confirmed, so it sits in the account
                    // with status Delivery until the delivery reply arrives.
                    app.appData.accountInfo.orders.Add(o);
                    app.platformSystem.Delivery(o.sp_order).Then(r => {
                        // Delivery answers with a JSON list of orders. Each one is matched to a
                        // local order by sp_order, and only those the reply marks Complete are
                        // upgraded; the rest keep their current state.
                        var list = JsonMapper.ToObject<System.Collections.Generic.List<OrderInfo>>(r.ToString());
                        list.ForEach(order =>
                        {
                            OrderInfo oo = app.appData.accountInfo.GetOrderByOrder(order.sp_order);
                            if(oo != null && order.game_status == OrderState.Complete)
                            {
                                oo.game_status = OrderState.Complete;
                            }
                        });
                        // Status change and commit run once, after the whole list is applied, and
                        // only then is the caller told "1".
                        app.appData.accountInfo.ChangeStatus();
                        app.appData.accountInfo.commit();
                        promise.Resolve("1");
                    });
                }
                else
                {
                    promise.Resolve("0");
                }
            });
            return promise;
        }
        else
        {
            var promise = new Promise<object>();
            // No payment runs here, so the order is stored as Complete right away and no sp_order
            // is set.
            OrderInfo o = new OrderInfo();
            o.cp_order = orderId;
            o.game_status = OrderState.Complete;
            o.goods_name = args[0].ToString();
            app.appData.accountInfo.orders.Add(o);
            promise.Resolve("1");
            app.appData.accountInfo.ChangeStatus();
            app.appData.accountInfo.commit();
            return promise;
        }
    }

    public override void Receive(params object[] args)
    {
        
    }
}
