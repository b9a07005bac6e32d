/*
 * Player profile data: each property setter stores its value and queues a named event for commit,
 * most only when the value differs. Newtonsoft writes the public properties and fields, so the
 * private backing fields are saved through them. Reading JSON back runs the setters, which queues
 * events for each value that differs from the default. selectRoleId is JsonIgnored and is not
 * saved.
 */
using System.Numerics;
using Newtonsoft.Json;

public class UserInfo : IData
{
    public const string COIN_CHANGE = "coin-change";
    public const string LEVEL_CHANGE = "level-change";
    public const string EXP_CHANGE = "exp-change";
    public const string RANK_CHANGE = "dan-change";
    public const string SELECT_ROLE_CHANGE = "select-role-change";
    public const string DIAL_FREE_COUNT = "dial-free-count";
    public const string NEWBIE_EQUIP_TIME = "newbie-equip-time";
    const int NEWBIE_EQUIP_SETS = 4;

    BigInteger _coin;
    int _diamonds;
    int _level;
    int _exp;
    int _dan;
    int _danStar;
    int _roldId;
    int _selectRoleId;
    int _dialFree;
    int _newbieEquipTime;

    public int IAP_Product2_Reward_Count;
    public long IAP_Ad_Wipe_Time;
    public int downloadYiDaoCount;
    public int downloadShouYouCount;

    /// <summary>
    /// A BigInteger, so the coin total has no fixed upper bound.
    /// </summary>
    public BigInteger coin
    {
        get { return _coin; }
        set
        {
            if (_coin != value)
            {
                _coin = value;
                changeProperty(COIN_CHANGE);
            }
        }
    }

    public int diamonds
    {
        get { return _diamonds; }
        set
        {
            if (_diamonds != value)
            {
                _diamonds = value;
                // Uses a literal event name instead of a constant, so listeners must register the
                // exact "diamond-change" text.
                changeProperty("diamond-change");
            }
        }
    }

    public int level
    {
        get { return _level; }
        set
        {
            if (_level != value)
            {
                _level = value;
                changeProperty(LEVEL_CHANGE);
            }
        }
    }

    public int exp
    {
        get { return _exp; }
        set
        {
            if (_exp != value)
            {
                _exp = value;
                changeProperty(EXP_CHANGE);
            }
        }
    }

    public int Dan
    {
        get { return _dan; }
        set
        {
            if (_dan != value)
            {
                _dan = value;
                // Dan and DanStar share RANK_CHANGE, whose text is "dan-change", so one handler
                // covers both.
                changeProperty(RANK_CHANGE);
            }
        }
    }

    public int DanStar
    {
        get { return _danStar; }
        set
        {
            if (_danStar != value)
            {
                _danStar = value;
                changeProperty(RANK_CHANGE);
            }
        }
    }

    public int roldId
    {
        get { return _roldId; }
        set
        {
            if (_roldId != value)
            {
                _roldId = value;
                changeProperty(SELECT_ROLE_CHANGE);
            }
        }
    }

    [JsonIgnore]
    public int selectRoleId
    {
        get { return _selectRoleId; }
        set
        {
            // There is no equality check here, unlike roldId, which shares this event: every set
            // queues SELECT_ROLE_CHANGE, even with the current id.
            _selectRoleId = value;
            changeProperty(SELECT_ROLE_CHANGE);
        }
    }

    public int dialFree
    {
        get { return _dialFree; }
        set
        {
            if (_dialFree != value)
            {
                _dialFree = value;
                changeProperty(DIAL_FREE_COUNT);
            }
        }
    }

    public int newbieEquipTime
    {
        get { return _newbieEquipTime; }
        set
        {
            if (_newbieEquipTime != value)
            {
                _newbieEquipTime = value;
                changeProperty(NEWBIE_EQUIP_TIME);
            }
        }
    }

    public bool IsShowNewbieEquip()
    {
        // True while newbieEquipTime is below NEWBIE_EQUIP_SETS (4): a value of 3 gives true, and
        // 4 gives false.
        return newbieEquipTime < NEWBIE_EQUIP_SETS;
    }
}
