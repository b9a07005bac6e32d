/*
 * Entity scale, starting at one; each set raises SCALE_CHANGE with the new value.
 */
using UnityEngine;

public class ScaleComponent : IData
{
    public const string SCALE_CHANGE = "scale-change";

    private Vector3 _scale = Vector3.one;

    public Vector3 scale
    {
        get { return _scale; }
        set
        {
            _scale = value;
            changeProperty(SCALE_CHANGE, _scale);
        }
    }
}
