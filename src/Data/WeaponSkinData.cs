/*
 * Maps an int key to a list of WeaponSkinInfo, each carrying a bare int state.
 */
using System.Collections.Generic;

public class WeaponSkinData : IData
{
    public Dictionary<int, List<WeaponSkinInfo>> weaponSkins = new Dictionary<int, List<WeaponSkinInfo>>();
}

public class WeaponSkinInfo : IData
{
    public int state;
}
