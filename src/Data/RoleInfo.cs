/*
 * Saved role state built on BaseEntity: every construction attaches skill and attribute
 * components, a changed status queues status-change, and GetUnlockDesc turns the first unlock
 * condition into text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// OptIn means only the JsonProperty members are written, so config and the components are not
/// saved.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class RoleInfo : BaseEntity
{
    public const string STATUS_CHANGE = "status-change";

    [JsonProperty]
    public int roleId;
    [JsonProperty]
    public int fragment;
    [JsonProperty]
    public int fight;
    [JsonProperty]
    public List<EquipInfo> equipInfos = new List<EquipInfo>();
    public RoleConfig config;
    int _status;

    public RoleInfo()
    {
        AddComponent(new SkillComponent());
        AddComponent(new AttributeComponent());
    }

    [JsonProperty]
    public int status
    {
        get { return _status; }
        set
        {
            if (_status != value)
            {
                _status = value;
                changeProperty(STATUS_CHANGE);
            }
        }
    }

    public string GetUnlockDesc()
    {
        // Only the first UnlockCondition entry is read; config must be set, and an unknown code
        // returns an empty string.
        switch (config.UnlockCondition[0])
        {
            case (int)UNLOCK_COND.LEVEL:
                return "等级达到" + config.ConditionValue + "级解锁";
            case (int)UNLOCK_COND.SIGN:
                return "签到第" + config.ConditionValue + "天解锁";
            case (int)UNLOCK_COND.FRAGMENT:
                return "集齐" + config.ConditionValue + "个碎片解锁";
        }
        return "";
    }
}
