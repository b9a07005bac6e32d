/*
 * Keeps one level's reward record with two flags. Each flag raises state-change only when its
 * value actually changes. ID and both flags go to JSON, while config is ignored and has to be
 * reattached after loading.
 */
using RSG;
using Newtonsoft.Json;

public class LevelRewardInfo : IData
{
    [JsonIgnore]
    public const string STATE_CHANGE = "state-change";
    public int ID;
    bool _state;
    bool _state2;

    [JsonIgnore]
    public PlayerExpConfig config;
    public bool state
    {
        get { 
            return _state;
        }
        set
        {
            if (_state != value)
            {
                _state = value;
                changeProperty(STATE_CHANGE);
            }
        }
    } 

    public bool state2
    { 
        get
        {
            return _state2;
        }
        set
        {
            if (_state2 != value)
            {
                _state2 = value;
                changeProperty(STATE_CHANGE);
            }
        }
    }
}
