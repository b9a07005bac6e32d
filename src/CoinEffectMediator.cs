/*
 * Plays a burst of coin sprites that fly from a given start point to the endPos anchor. DoInit
 * pre-fills a pool of COUNT instances and subscribes OnShowCoinEffect to the "show-coin-effect"
 * notification on userInfo; DoStop unsubscribes. Each notification moves COUNT items from pool to
 * used and seeds their motion. Update then steers every used item toward endPos each frame until
 * it crosses endPos's height. At that point ReleaseItem parks the item offscreen and returns it to
 * pool.
 */
using System.Collections.Generic;
using Logic.Battle;
using Logic.FSM;
using RSG;
using UnityEngine;

public class CoinEffectMediator : BaseMediator
{
    public List<CoinItemMediator> pool= new List<CoinItemMediator>();
    public List<CoinItemMediator> used= new List<CoinItemMediator>();
    public RectTransform endPos;
    public GameObject CoinPrefab;
    /// <summary>
    /// Coins per burst and size of the first pool. The pool grows beyond this when a burst starts
    /// while earlier coins are still flying.
    /// </summary>
    private int COUNT = 10;
    
    public override IPromise DoInit()
    {
        for (int i = 0; i < COUNT; i++)
        {
            CreateItem();
        }
        app.appData.userInfo.regist("show-coin-effect", OnShowCoinEffect);
        return base.DoInit();
    }
    
    public override IPromise DoStart()
    {
        
        return base.DoStart();
    }
    public override IPromise DoStop() {
        app.appData.userInfo.unregist("show-coin-effect", OnShowCoinEffect);
        return base.DoStop();
    }

    private CoinItemMediator CreateItem()
    {
        GameObject Item = GameObject.Instantiate(CoinPrefab);
        CoinItemMediator Mediator = Item.GetComponent<CoinItemMediator>();
        Mediator.transform.SetParent(endPos);
        // Idle items are parked far outside the view rather than deactivated.
        Mediator.transform.localPosition = new Vector3(-1000f,0,-1000f);
        pool.Add(Mediator);
        return Mediator;
    }
    
    //显示金币动画
    private void OnShowCoinEffect(params object[] obj)
    {
        //10个小球进行随机位置出现
        for (int i = 0; i < COUNT; i++)
        {
            if (pool.Count == 0)
            {
                CreateItem();
            }
            CoinItemMediator mediator = pool[0];
            // obj[0] must be a boxed Vector3 world position. It is both the spawn point and the
            // reference for the release test in Update.
            mediator.startPos = (Vector3)obj[0];
            // Start speed is 50 plus 50 times CountRoundRandom(0,1). Direction is Vector3.up
            // turned by a random angle about the z axis, so coins scatter in the screen plane.
            mediator.speed = 50f + 50f * Utils.CountRoundRandom(0,1);
            mediator.direction = Quaternion.AngleAxis(Utils.CountRoundRandom(0, 360), Vector3.forward) * Vector3.up;
            pool.RemoveAt(0);
            mediator.transform.position = mediator.startPos;
            used.Add(mediator);
        }
    }
    
    //释放
    private void ReleaseItem(CoinItemMediator item)
    {
        pool.Add(item);
        used.Remove(item);
        item.transform.localPosition = new Vector3(-1000f,-1000f,-1000f);
    }

    void Update()
    {
        if (used.Count > 0)
        {
            // Runs backwards because ReleaseItem removes the current item from used during the
            // loop.
            for (int i = used.Count-1; i >= 0; i--)
            {
                CoinItemMediator mediator = used[i];
                mediator.transform.position += mediator.direction * mediator.speed  * Time.deltaTime;
                var lookForward = (endPos.position - mediator.transform.position).normalized;
                // Direction turns toward endPos by at most 3 units per second while speed grows by
                // 2000 per second. Coins first drift outward, then rush home; after half a second
                // a coin has gained 1000 speed.
                mediator.direction = Vector3.MoveTowards(mediator.direction, lookForward, 3 * Time.deltaTime);
                mediator.speed = mediator.speed + 2000 * Time.deltaTime;
                // The release test depends on which side endPos lies: above the start, a coin is
                // freed once its y reaches endPos.y; otherwise once its y falls to endPos.y or
                // below.
                if (endPos.position.y > mediator.startPos.y)
                {
                    if (mediator.transform.position.y >= endPos.position.y)
                    {
                        ReleaseItem(mediator);
                    }
                }else if (mediator.transform.position.y <= endPos.position.y)
                {
                    ReleaseItem(mediator);
                }
                
            }
        }
    }
}
