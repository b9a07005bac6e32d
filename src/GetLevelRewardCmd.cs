/*
 * Loads per-level reward state into appData. Saved JSON under level_reward is deserialized, and
 * each entry is re-linked to its config by ID, since config is not serialized. With nothing saved,
 * one fresh entry per player-exp config is built with both flags false and saved at once. Either
 * way an event is reported and the promise resolves with null.
 */
using RSG;
using UnityEngine;
using Newtonsoft.Json;
using LitJson;

public class GetLevelRewardCmd : MsgCmd
{
    public GetLevelRewardCmd(GameApp _app) : base(_app)
    {
    }

    public override string GetMain()
    {
        return "";
    }

    public override string GetSub()
    {
        return "";
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        string levelReward = app.localStorageSystem.GetString("level_reward");
        if (! string.IsNullOrEmpty(levelReward))
        {
            app.appData.levelRewardData = JsonConvert.DeserializeObject<LevelRewardData>(levelReward);
            for (int i = 0; i < app.appData.levelRewardData.list.Count; i++)
            {
                LevelRewardInfo r = app.appData.levelRewardData.list[i];
                // Indexing by r.ID throws if a saved ID no longer has a config entry.
                r.config = app.configData.playerExpConfigs[r.ID];
            }
        }
        else
        {
            for (int i = 0; i < app.configData.playerExpConfigs.Values.Count; i++)
            {
                LevelRewardInfo r = new LevelRewardInfo();
                // Configs are read by key i + 1, so keys must run 1..N without gaps; for example,
                // three configs need keys 1, 2 and 3.
                r.config = app.configData.playerExpConfigs[i + 1];
                r.ID = r.config.ID;
                r.state = false;
                r.state2 = false;
                r.commit();
                app.appData.levelRewardData.list.Add(r);
            }
            new SaveLevelRewardCmd(app).Send();
        }
        app.cpsSystem.EventRequest("2008", "1");
        p.Resolve(null);
        return p;
    }

    public override void Receive(params object[] args)
    {
    }
}
