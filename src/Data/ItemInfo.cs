/*
 * Saved item state; config is JsonIgnored, so only configId reaches JSON, and setting a non-null
 * config keeps configId in step.
 */
using Newtonsoft.Json;

public class ItemInfo : IData
{
    public int configId;
    public int count;
    public int fight;
    public int quality;
    public int level;
    ItemConfig _config;

    [JsonIgnore]
    public ItemConfig config
    {
        get { return _config; }
        set
        {
            _config = value;
            configId = value.ID;
        }
    }
}
