using RSG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin and diamond counters of a screen, with the fly effects that end on them.
/// </summary>
public class CurrencyViewMediator : BaseMediator
{
    [SerializeField] private Text coinNum;
    [SerializeField] private Text diamondNum;
    [SerializeField] private CoinEffectMediator coinEffect;
    [SerializeField] private DiamondEffectMediator diamondEffect;

    public override IPromise DoInit()
    {
        app.appData.userInfo.regist(UserInfo.COIN_CHANGE, OnCoinChange);
        // This literal must match the one UserInfo's diamonds setter raises.
        app.appData.userInfo.regist("diamond-change", OnDiamondChange);
        // Added through the system so the effects get app and the same lifecycle.
        system.AddMediator(coinEffect);
        system.AddMediator(diamondEffect);
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        // Fills the texts at start; the events alone would leave them empty until the first
        // change.
        OnCoinChange();
        OnDiamondChange();
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        // Unregistered so a stopped view gets no more updates.
        app.appData.userInfo.unregist(UserInfo.COIN_CHANGE, OnCoinChange);
        app.appData.userInfo.unregist("diamond-change", OnDiamondChange);
        return base.DoStop();
    }

    private void OnCoinChange(object[] args = null)
    {
        coinNum.text = BigNumUtils.ToString(app.appData.userInfo.coin, 2);
    }

    private void OnDiamondChange(object[] args = null)
    {
        diamondNum.text = app.appData.userInfo.diamonds.ToString();
    }
}
