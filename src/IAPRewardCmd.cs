/*
 * Grants a repeatable bonus to owners of product_1. When that product's order is Complete and
 * IAP_Product2_Reward_Count is below 7, it adds 3, 5 and 3 of three fixed items, raises the count
 * by one, and saves items and user info. Without a completed product_1 order it resolves with null
 * at once.
 */
using RSG;

public class IAPRewardCmd : MsgCmd {
    public IAPRewardCmd(GameApp _app) : base(_app) {
    }

    public override string GetMain() {
        return "";
    }

    public override string GetSub() {
        return "";
    }

    public override IPromise<object> Send(params object[] args) {
        Promise<object> p = new Promise<object>();
        var info = app.appData.accountInfo.GetOrderByProductId("product_1");
        if (info == null || info.game_status != OrderState.Complete) {
            p.Resolve(null);
            return p;
        }
        // Starting from the 1 that IAPProductCmd stores at purchase, counts 1 through 6 each pay
        // out, and a count of 7 stops further grants.
        if (app.appData.userInfo.IAP_Product2_Reward_Count < 7) {
            ItemInfo item = app.appData.itemData.GetItemByConfigId(20006);
            if (item == null) {
                // A missing item is created with the amount directly. An existing one has its
                // count raised and is passed to AddItem again.
                item = ItemUtils.CreateItem(app, 20006, 3);
            } else {
                item.count += 3;
                app.appData.itemData.AddItem(item);
            }
            item = app.appData.itemData.GetItemByConfigId(20002);
            if (item == null) {
                item = ItemUtils.CreateItem(app, 20002, 5);
            } else {
                item.count += 5;
                app.appData.itemData.AddItem(item);
            }
            item = app.appData.itemData.GetItemByConfigId(20001);
            if (item == null) {
                item = ItemUtils.CreateItem(app, 20001, 3);
            } else {
                item.count += 3;
                app.appData.itemData.AddItem(item);
            }
            app.appData.itemData.commit();
            app.appData.userInfo.IAP_Product2_Reward_Count++;
            new SaveItemInfoCmd(app).Send();
            new SaveUserInfoCmd(app).Send();
            p.Resolve(null);
        }
        return p;
    }

    public override void Receive(params object[] args) {
    }
}
