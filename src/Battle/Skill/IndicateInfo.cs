using UnityEngine;

/// <summary>
/// An area shown on the ground before it is hit.
/// </summary>
public interface IIndicateInfo
{
}

public class FrontSectorInfo : IIndicateInfo
{
    public Vector3 pos;
    public float range;
    public Vector3 forward;
    public float angle;

    public void SetData(Vector3 pos, float range, Vector3 forward, float angle)
    {
        this.pos = pos;
        this.range = range;
        this.forward = forward;
        this.angle = angle;
    }
}
