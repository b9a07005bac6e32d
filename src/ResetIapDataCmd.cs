/*
 * Reapplies lasting purchase effects from the account's completed orders. A Complete product_2
 * order lifts every role below status 2 to status 2 and saves roles. A Complete product_6 order
 * sets every weapon skin to state 2 and saves skins. Other products and orders that are not
 * Complete are skipped.
 */
using AppLog;
using RSG;

public class ResetIapDataCmd : MsgCmd
{
    public ResetIapDataCmd(GameApp _app) : base(_app)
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
        Promise<object> p = new Promise<object>();
        app.appData.accountInfo.orders.ForEach(o =>
        {
            // An order still in Delivery unlocks nothing. Two completed orders of the same product
            // run the unlock and its save twice.
            if (o.game_status == OrderState.Complete)
            {
                switch (o.goods_name)
                {
                    case "product_2":
                        Log.Invoke("解锁英雄");
                        app.appData.roleData.roles.ForEach(r =>
                        {
                            if (r.status < 2)
                            {
                                r.status = 2;
                                r.commit();
                            }
                        });
                        new SaveRoleInfoCmd(app).Send();
                        break;
                    case "product_6":
                        Log.Invoke("解锁皮肤");
                        foreach (var items in app.appData.weaponSkinData.weaponSkins)
                        {
                            for (int i = 0; i < items.Value.Count; i++)
                            {
                                items.Value[i].state = 2;
                                items.Value[i].commit();
                            }
                        }
                        new SaveWeaponSkinDataCmd(app).Send();
                        break;
                    default:
                        break;
                }
            }
        });
        return p;
    }

    public override void Receive(params object[] args)
    {
    }
}
