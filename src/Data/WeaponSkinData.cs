using System.Collections.Generic;

public class WeaponSkinData : IData
{
    public Dictionary<int, List<WeaponSkinInfo>> weaponSkins = new Dictionary<int, List<WeaponSkinInfo>>();
}

public class WeaponSkinInfo : IData
{
    public int ID;
    int _state;

    public int state
    {
        get { return _state; }
        set
        {
            if (_state != value)
            {
                _state = value;
                changeProperty("state-change");
            }
        }
    }
}
