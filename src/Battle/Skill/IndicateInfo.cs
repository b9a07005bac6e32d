using UnityEngine;

/// <summary>
/// An area shown on the ground before it is hit.
/// </summary>
public interface IIndicateInfo
{
}

public class FrontSectorInfo : IIndicateInfo
{
    public void SetData(Vector3 pos, float range, Vector3 forward, float angle)
    {
    }
}
