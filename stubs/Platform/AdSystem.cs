// Stands in for the ad SDK: every rewarded video is watched to the end; ads are removed by a purchase.
using System;

public class AdSystem
{
    private GameApp app;

    public AdSystem(GameApp _app)
    {
        app = _app;
    }

    public void PlayRewardedVideoAd(int placement, Action<bool, int> onEnd)
    {
        onEnd(true, 1);
    }

    public void ShowScreenInsertion()
    {
        Console.WriteLine("ad screen insertion");
    }

    public void HideBanner()
    {
        Console.WriteLine("ad hide banner");
    }

    public bool IsAdWipe()
    {
        return app.appData.accountInfo.orders.Exists(o => (o.goods_name == "product_3" || o.goods_name == "product_4") && o.game_status == OrderState.Complete);
    }
}
