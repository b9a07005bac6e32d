using UnityEngine;

public class HeroModelComponent : IData
{
    public const string QUATERNION_CHANGE = "quaternion-change";

    /// <summary>
    /// Muzzle position, copied from the view each frame; projectiles start here.
    /// </summary>
    public Vector3 rightGunPos;

    public WeaponConfig weaponConfig;

    private Vector3 _quaternion;

    /// <summary>
    /// Euler angles of the model.
    /// </summary>
    public Vector3 quaternion
    {
        get { return _quaternion; }
        set
        {
            _quaternion = value;
            changeProperty(QUATERNION_CHANGE, _quaternion);
        }
    }
}
