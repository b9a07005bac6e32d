/*
 * Builds the level reward list screen. It creates one row per levelRewardData entry, adds each to
 * the owning system, then fills it with setData, and adds the currency bar. The close button
 * removes the system from the stage. DoStart scrolls the list near the player's level.
 */
using RSG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 等级奖励界面
/// </summary>
public class LevelRewardMediator : BaseMediator
{
    [SerializeField]
    private RectTransform adapter;

    [SerializeField]
    private Button btnClose;
    
    [SerializeField]
    private GameObject preItem;
    
    [SerializeField]
    private GameObject content;

    [SerializeField] 
    private GameObject scrollView;
    
    [SerializeField] 
    private CurrencyViewMediator currenctMediator;
    
    public override IPromise DoInit()
    {
        //屏幕适配
        ScreenAdapter.BottomAdapter(adapter, -Config.BannerHeight);
        ScreenAdapter.TopAddAdapter(adapter, -Config.NotchHeight);
        
        app.cpsSystem.EventRequest("7001", "1");
        int Count = app.appData.levelRewardData.list.Count;
        for (int i = 0; i < Count; i++)
        {
            //生成每一项
            GameObject itemObj = GameObject.Instantiate(preItem, content.transform);
            LevelRewardItemMediator mediator = itemObj.GetComponent<LevelRewardItemMediator>();
            system.AddMediator(mediator);
            mediator.setData(app.appData.levelRewardData.list[i]);
            
        }
        app.touchSystem.Regist(btnClose, onCloseClick);
        system.AddMediator(currenctMediator);
        
        return base.DoInit();
    }
    override public IPromise DoStart() {
        // Offset is (level - 2) times (row height - 20), plus 25, clamped to 0..8000. Level 5 with
        // row height 120 gives 3 × 100 + 25 = 325. Level 1 gives -75, which clamps to 0.
        float targetPosY=(app.appData.userInfo.level-2)*(preItem.GetComponent<RectTransform>().sizeDelta.y-20f)+25f;
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,Mathf.Clamp(targetPosY, 0f, 8000f));
        return base.DoStart();
    }
    public override IPromise DoStop()
    {
        Destroy(gameObject);
        return base.DoStop();
    }

    private void onCloseClick(){
        // Sends the close event before the system is removed from the stage.
        app.cpsSystem.EventRequest("7002", "1");
        stage.RemoveBean(system);
    }
}
