/*
 * Controls the shop panel. At init it registers each serialized item mediator with the owning
 * system and binds it to a fixed product id in list order. It also offers a free-amount tip, paid
 * as product_5 with the typed text as the price. Both close buttons remove the owning system from
 * the stage, and stopping destroys the panel's GameObject.
 */
using RSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAPMediator : BaseMediator
{
    [SerializeField]
    private List<IAPItemMediator> items;

    [SerializeField]
    private Button Btn5;

    [SerializeField]
    private InputField input;

    [SerializeField]
    private Button BtnClose;


    [SerializeField]
    private Button BtnLeave;

    private List<string> products;

    public IAPMediator()
    {
        // The order here decides which item shows which product. items must hold at least as many
        // entries as this list, five, or DoInit throws.
        products = new List<string>();
        products.Add("product_3");
        products.Add("product_4");
        products.Add("product_1");
        products.Add("product_2");
        products.Add("product_6");
    }

    public override IPromise DoInit()
    {
        app.touchSystem.Regist(Btn5, Btn5Click);
        app.touchSystem.Regist(BtnClose, BtnCloseClick);
        app.touchSystem.Regist(BtnLeave, BtnCloseClick);
        input.onValueChanged.AddListener(OnInputFieldValueChang);

        for (int i = 0; i < products.Count; i++)
        {
            system.AddMediator(items[i]);
            items[i].product = products[i];
        }
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        app.platformSystem.CpsReport("910001");
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        GameObject.Destroy(gameObject);
        return base.DoStop();
    }

    private void OnInputFieldValueChang(string inputInfo)
    {
        // Typing 0 as the first character clears the field again, which keeps an amount from
        // starting with zero.
        if (inputInfo == "0")
        {
            input.text = "";
        }
    }

    private void Btn5Click()
    {
        // The typed text goes straight to BuyProductCmd, where double.Parse turns it into the
        // price.
        if (string.IsNullOrEmpty(input.text))
        {
            app.tipsSystem.Show("请输入打赏金额");
            return;
        }
        app.cpsSystem.EventRequest("910012", "1");
        new BuyProductCmd(app).Send("product_5", input.text).Then(v =>
        {
            if (v.ToString() == "1")
            {
                app.cpsSystem.EventRequest("910017", "1");
                app.platformSystem.reportEvent("charge_5");
                app.platformSystem.reportEvent("charge_anyone");
                app.tipsSystem.Show("感谢打赏");
            }
            else
            {
                app.tipsSystem.Show("下次再来");
            }
        });
    }

    private void BtnCloseClick()
    {
        stage.RemoveBean(system);
    }
}
