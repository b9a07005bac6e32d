/*
 * Holds the list of per-level reward entries that GetLevelRewardCmd and SaveLevelRewardCmd move to
 * and from local storage as JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class LevelRewardData
{
    public List<LevelRewardInfo> list = new List<LevelRewardInfo>();
}
