/*
 * Loads the general config tables from JSON text assets under Resources/Config through Json.NET,
 * then runs LoadBattle. ReadTable is also used on its own, as AppData does for the newPlayer
 * table.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public partial class ConfigData
{
    public Dictionary<int, ItemConfig> itemConfig;
    public Dictionary<int, RoleConfig> roleConfig;
    /// <summary>
    /// Each key holds a list of rows, unlike the single-row tables beside it.
    /// </summary>
    public Dictionary<int, List<BoxConfig>> boxByBoxIdConfigs;
    public Dictionary<int, PlayerExpConfig> playerExpConfigs;
    public Dictionary<int, SignConfig> signConfig;
    public List<TipsConfig> tipsConfigs;
    public Dictionary<int, BossRankConfig> bossRankConfigs;
    public List<TrialConfig> trialConfigs;
    public Dictionary<int, DanConfig> danConfigs;
    public Dictionary<int, ShopConfig> shopConfigs;

    public void Load()
    {
        itemConfig = ReadTable<Dictionary<int, ItemConfig>>("itemConfig");
        roleConfig = ReadTable<Dictionary<int, RoleConfig>>("roleConfig");
        boxByBoxIdConfigs = ReadTable<Dictionary<int, List<BoxConfig>>>("boxConfig");
        playerExpConfigs = ReadTable<Dictionary<int, PlayerExpConfig>>("playerExpConfig");
        signConfig = ReadTable<Dictionary<int, SignConfig>>("signConfig");
        tipsConfigs = ReadTable<List<TipsConfig>>("tipsConfig");
        bossRankConfigs = ReadTable<Dictionary<int, BossRankConfig>>("bossRankConfig");
        trialConfigs = ReadTable<List<TrialConfig>>("trialConfig");
        danConfigs = ReadTable<Dictionary<int, DanConfig>>("danConfig");
        shopConfigs = ReadTable<Dictionary<int, ShopConfig>>("shopConfig");
        LoadBattle();
    }

    /// <summary>
    /// Runs after every table above is set; if no part of the class defines it, the call does
    /// nothing.
    /// </summary>
    partial void LoadBattle();

    public static T ReadTable<T>(string name)
    {
        // name is a path under Resources/Config without extension, e.g. "itemConfig" loads
        // Config/itemConfig.
        return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>("Config/" + name).text);
    }
}
