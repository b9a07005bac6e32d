/*
 * Drives one shop item. Assigning product sets the button and the bought or unbought view from the
 * account's stored order. A click reports the attempt and buys through BuyProductCmd at that
 * product's fixed price. On success it reports the purchase, shows the bought view and grants the
 * goods through IAPProductCmd, adding a RewardSystem to the stage when rewards come back.
 */
using RSG;
using UnityEngine;
using UnityEngine.UI;

public class IAPItemMediator : BaseMediator
{
    [SerializeField]
    private Button Btn;

    [SerializeField]
    private GameObject Content;

    [SerializeField]
    private GameObject Received;

    private string _product;

    public override IPromise DoInit()
    {
        // Only the click is registered here. The views are set when the owner assigns product,
        // which IAPMediator does right after adding this mediator.
        app.touchSystem.Regist(Btn, BtnClick);
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        return base.DoStop();
    }

    public string product
    {
        get
        {
            return _product;
        }
        set
        {
            // The button stays usable unless an order for this product is Complete. An order still
            // in Delivery therefore leaves buying open, and Content and Received are swapped to
            // match.
            _product = value;
            OrderInfo info = app.appData.accountInfo.GetOrderByProductId(product);
            Btn.interactable = info == null || info.game_status != OrderState.Complete;
            if (!Btn.interactable)
            {
                Content.SetActive(false);
                Received.SetActive(true);
            }
            else
            {
                Content.SetActive(true);
                Received.SetActive(false);
            }
        }
    }


    private void ReportBuyEvent()
    {
        // Only the five listed products send a buy report; any other id sends nothing.
        switch (product)
        {
            case "product_3":
                app.platformSystem.CpsReport("910004");
                break;
            case "product_1":
                app.platformSystem.CpsReport("910002");
                break;
            case "product_2":
                app.platformSystem.CpsReport("910003");
                break;
            case "product_4":
                app.platformSystem.CpsReport("910015");
                break;
            case "product_6":
                app.platformSystem.CpsReport("910020");
                break;
            default:
                break;
        }
    }


    private void ReportSuccessEvent()
    {
        // Each listed product sends its own platform report plus the shared charge_anyone event,
        // while unknown ids send nothing.
        switch (product)
        {
            case "product_3":
                app.platformSystem.CpsReport("910007");
                app.platformSystem.reportEvent("charge_3");
                app.platformSystem.reportEvent("charge_anyone");
                break;
            case "product_1":
                app.platformSystem.CpsReport("910005");
                app.platformSystem.reportEvent("charge_1");
                app.platformSystem.reportEvent("charge_anyone");
                break;
            case "product_2":
                app.platformSystem.CpsReport("910006");
                app.platformSystem.reportEvent("charge_2");
                app.platformSystem.reportEvent("charge_anyone");
                break;
            case "product_4":
                app.platformSystem.CpsReport("910016");
                app.platformSystem.reportEvent("charge_4");
                app.platformSystem.reportEvent("charge_anyone");
                break;
            case "product_6":
                app.platformSystem.CpsReport("910021");
                app.platformSystem.reportEvent("charge_6");
                app.platformSystem.reportEvent("charge_anyone");
                break;
            default:
                break;
        }
    }


    private int GetPrice()
    {
        // This price goes to the payment call, and an unlisted product gets 0.
        switch (product)
        {
            case "product_3":
                return 30;
            case "product_1":
                return 6;
            case "product_2":
                return 68;
            case "product_4":
                return 1;
            case "product_6":
                return 28;
            default:
                return 0;
        }
    }

    private void BtnClick()
    {
        ReportBuyEvent();
        // Disabling first stops a second click from starting a parallel purchase while the payment
        // is pending.
        Btn.interactable = false;
        new BuyProductCmd(app).Send(product, GetPrice()).Then(v =>
        {
            if (v.ToString() == "1")
            {
                ReportSuccessEvent();
                app.tipsSystem.Show("感谢打赏");
                Content.SetActive(false);
                Received.SetActive(true);
                // Goods are granted only after BuyProductCmd reports "1". IAPProductCmd resolves
                // with RewardData only for product_1, so other products apply their effect without
                // a reward popup.
                new IAPProductCmd(app).Send(product).Then(data =>
                {
                    if (data is RewardData)
                    {
                        stage.AddSystem(new RewardSystem(data as RewardData));
                    }
                });
            }
            else
            {
                // On failure the button is restored so the player can retry, and the views are
                // left as they were.
                Btn.interactable = true;
                app.tipsSystem.Show("下次再来");
            }
        });
    }
}
