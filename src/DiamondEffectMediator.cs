/*
 * Plays the same fly-to-anchor burst as the coin effect, triggered by the "show-diamond-effect"
 * notification on userInfo. DoInit fills a pool of COUNT CoinItemMediator instances under endPos
 * and subscribes; DoStop unsubscribes. OnShowDiamondEffect moves COUNT items into used at a shared
 * start point. Update moves and steers them each frame and returns each to pool through
 * ReleaseItem once it crosses endPos's height.
 */
using System.Collections.Generic;
using Logic.Battle;
using Logic.FSM;
using RSG;
using UnityEngine;

public class DiamondEffectMediator : BaseMediator
{
    private List<CoinItemMediator> pool= new List<CoinItemMediator>();
    private List<CoinItemMediator> used= new List<CoinItemMediator>();
    public RectTransform endPos;
    public GameObject CoinPrefab;
    /// <summary>
    /// Items per burst and initial pool size. CreateItem adds more when the pool runs dry.
    /// </summary>
    private int COUNT = 10;
    public override IPromise DoInit()
    {
        for (int i = 0; i < COUNT; i++)
        {
            CreateItem();
        }
        app.appData.userInfo.regist("show-diamond-effect", OnShowDiamondEffect);
        return base.DoInit();
    }
    
    public override IPromise DoStart()
    {
        
        return base.DoStart();
    }
    public override IPromise DoStop() {
        app.appData.userInfo.unregist("show-diamond-effect", OnShowDiamondEffect);
        return base.DoStop();
    }

    private CoinItemMediator CreateItem()
    {
        GameObject Item = GameObject.Instantiate(CoinPrefab);
        CoinItemMediator Mediator = Item.GetComponent<CoinItemMediator>();
        Mediator.transform.SetParent(endPos);
        // New items wait far off to the side until a burst places them.
        Mediator.transform.localPosition = new Vector3(-1000f,0,-1000f);
        pool.Add(Mediator);
        return Mediator;
    }
    
    //显示钻石动画
    private void OnShowDiamondEffect(params object[] obj)
    {
        //10个小球进行随机位置出现
        for (int i = 0; i < COUNT; i++)
        {
            if (pool.Count == 0)
            {
                CreateItem();
            }
            CoinItemMediator mediator = pool[0];
            // The first argument must be a boxed Vector3; every item in the burst shares it as
            // spawn point and as the origin for the crossing check.
            mediator.startPos = (Vector3)obj[0];
            mediator.speed = 50f + 50f * Utils.CountRoundRandom(0,1);
            // A random angle about the z axis rotates Vector3.up, fanning items out in the screen
            // plane at 50 plus 50 times CountRoundRandom(0,1) speed.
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
            // Reverse order keeps indices valid while ReleaseItem removes entries from used.
            for (int i = used.Count-1; i >= 0; i--)
            {
                CoinItemMediator mediator = used[i];
                mediator.transform.position += mediator.direction * mediator.speed  * Time.deltaTime;
                var lookForward = (endPos.position - mediator.transform.position).normalized;
                mediator.direction = Vector3.MoveTowards(mediator.direction, lookForward, 3 * Time.deltaTime);
                // Speed rises by 2000 per second while MoveTowards bends the direction toward
                // endPos at 3 units per second. An item at speed 80 reaches about 1080 after half
                // a second.
                mediator.speed = mediator.speed + 2000 * Time.deltaTime;
                // If endPos is above the start, an item is freed once it rises to endPos.y.
                // Otherwise it is freed once it drops to or below that height.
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
