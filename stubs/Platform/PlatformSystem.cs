// Stands in for the phone platform's store and download bridge: nothing is paid outside a test.
using System;
using System.Collections.Generic;
using LitJson;
using RSG;

public class PlatformInfo
{
    public bool IsShowMoreGameBtn = true;
}

public class PlatformSystem
{
    public static bool TestPays;

    public bool realDevice { get { return true; } }
    public PlatformInfo platformInfo = new PlatformInfo();

    private List<PaidOrder> paidOrders = new List<PaidOrder>();
    private Dictionary<int, int> downloadStates = new Dictionary<int, int>();

    private class PaidOrder
    {
        public string sp_order;
        public int game_status;
    }

    public IPromise<string> pay(string orderId, string productId, double price)
    {
        var promise = new Promise<string>();
        if (TestPays)
        {
            var order = new PaidOrder { sp_order = "sp_" + Guid.NewGuid(), game_status = (int)OrderState.Complete };
            paidOrders.Add(order);
            promise.Resolve("1|" + orderId + "|" + order.sp_order);
        }
        else
        {
            promise.Resolve("0|" + orderId + "|");
        }
        return promise;
    }

    public IPromise<string> Delivery(string spOrder)
    {
        var promise = new Promise<string>();
        promise.Resolve(JsonMapper.ToJson(paidOrders.FindAll(o => o.sp_order == spOrder)));
        return promise;
    }

    public int getDownloadState(int game)
    {
        return downloadStates.TryGetValue(game, out int state) ? state : 1;
    }

    public void downloadApk(int game)
    {
        downloadStates[game] = 2;
        Console.WriteLine("platform download " + game);
    }

    public void reportEvent(string name)
    {
        Console.WriteLine("platform event " + name);
    }

    public void CpsReport(string id)
    {
        Console.WriteLine("platform cps " + id);
    }

    public void OpenLeisureArea()
    {
        Console.WriteLine("platform open leisure area");
    }
}
