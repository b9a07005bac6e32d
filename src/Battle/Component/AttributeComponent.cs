/*
 * Stats are kept as sums of parts. Each BaseFloatAttribute adds its role, equipment, skill and
 * buff parts on every read of value. AttributeComponent builds one attribute per type in index
 * order, so attributes[type] is the stat of that type. The named fields and the ...Value
 * properties refer to the same objects as the list.
 */
using System.Collections.Generic;

/// <summary>
/// One stat: the final value is the sum of its role, equipment, skill and buff parts.
/// </summary>
public class BaseFloatAttribute : IData
{
    public int type;
    public int icon;
    public string name;
    public bool show = true;

    public float roleValue;
    public float equipValue;
    public float skillValue;
    public float buffValue;

    /// <summary>
    /// Computed on each read, so a change to any part takes effect at once; for example, role 100,
    /// equip 20 and buff -10 give 110.
    /// </summary>
    public float value
    {
        get { return roleValue + equipValue + skillValue + buffValue; }
    }

    public BaseFloatAttribute(int type, int icon, string name)
    {
        this.type = type;
        this.icon = icon;
        this.name = name;
    }
}

/// <summary>
/// The stats, indexed by attribute type: 0 max hp, 1 attack, 2 critical, 3 cure, 4 attack speed,
/// 5 move speed.
/// </summary>
public class AttributeComponent : IData
{
    public const int MAX_HP = 0;
    public const int ATTACK = 1;
    public const int CRITICAL = 2;
    public const int CURE = 3;
    public const int ATTACK_SPEED = 4;
    public const int MOVE_SPEED = 5;

    public List<BaseFloatAttribute> attributes = new List<BaseFloatAttribute>();

    public BaseFloatAttribute maxHp;
    public BaseFloatAttribute attack;
    public BaseFloatAttribute critical;
    public BaseFloatAttribute cure;
    public BaseFloatAttribute attackSpeed;
    public BaseFloatAttribute moveSpeed;

    /// <summary>
    /// The Add calls must stay in the order of the type constants 0 to 5, because attributes is
    /// indexed by type (AttributeUtils does attributes[item.AttrTypes[i]]). The icon numbers are
    /// separate and need not match.
    /// </summary>
    public AttributeComponent()
    {
        maxHp = Add(MAX_HP, 0, "生命");
        attack = Add(ATTACK, 1, "攻击");
        critical = Add(CRITICAL, 2, "暴击");
        cure = Add(CURE, 3, "治疗");
        attackSpeed = Add(ATTACK_SPEED, 5, "攻速");
        moveSpeed = Add(MOVE_SPEED, 7, "移速");
    }

    private BaseFloatAttribute Add(int type, int icon, string name)
    {
        BaseFloatAttribute attribute = new BaseFloatAttribute(type, icon, name);
        attributes.Add(attribute);
        return attribute;
    }

    public float maxHpValue { get { return maxHp.value; } }
    public float attackValue { get { return attack.value; } }
    public float criticalValue { get { return critical.value; } }
    public float cureValue { get { return cure.value; } }
    public float attackSpeedValue { get { return attackSpeed.value; } }
    public float moveSpeedValue { get { return moveSpeed.value; } }
}
