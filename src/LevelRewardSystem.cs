/*
 * Loads the level reward prefab, puts it on the UI layer and registers its LevelRewardMediator,
 * which builds the screen. Starting the system also calls ShowScreenInsertion on the ad system.
 */
using RSG;
using UnityEngine;

public class LevelRewardSystem :BaseSystem
{
    public override IPromise DoInit()
    {
        GameObject levelReward = GameObject.Instantiate(app.assetSystem.LoadGameObject("LevelReward/Prefabs/LevelUpAward"));
        app.layerSystem.addToUILayer(levelReward.GetComponent<RectTransform>());
        AddMediator(levelReward.GetComponent<LevelRewardMediator>());
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        app.adSystem.ShowScreenInsertion();
        return base.DoStart();
    }
    
    public override IPromise DoStop()
    {
        return base.DoStop();
    }
}
