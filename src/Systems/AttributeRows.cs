using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attribute row of the gear tab; type -1 is a blank padding row. Never added to a system.
/// </summary>
public class EquipAttrItemMediator : MonoBehaviour
{
    [SerializeField] private Text attrName;
    [SerializeField] private Text attrValue;

    public void SetAttribute(int type, string name, float value)
    {
        attrName.text = type == -1 ? "" : name;
        attrValue.text = type == -1 ? "" : value.ToString("0.##");
    }
}

/// <summary>
/// Base-attribute row of the hero tab. Never added to a system.
/// </summary>
public class AttributeItemMediator : MonoBehaviour
{
    [SerializeField] private Text attrName;
    [SerializeField] private Text attrValue;

    public void SetAttribute(int type, string name, float value)
    {
        attrName.text = name;
        attrValue.text = value.ToString("0.##");
    }
}
