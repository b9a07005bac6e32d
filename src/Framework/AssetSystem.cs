// The game's asset system in a headless form: views from Resources, blank sprites for art that is not in this fragment.
using UnityEngine;

public class AssetSystem
{
    public GameObject LoadGameObject(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    public Sprite LoadLobbySpriteAsset(string name)
    {
        return Blank(name);
    }

    public Sprite LoadDanIconAsset(string icon, bool big)
    {
        return Blank(icon);
    }

    public Sprite LoadLevelRewardAsset(string name)
    {
        return Blank(name);
    }

    public Sprite LoadRoleIconAsset(string icon)
    {
        return Blank(icon);
    }

    public Sprite LoadItemIconAsset(string icon)
    {
        return Blank(icon);
    }

    public Sprite LoadItemQualityBgAsset(int quality)
    {
        return Blank("quality_" + quality);
    }

    public Sprite LoadSkillIconAsset(string icon)
    {
        return Blank(icon);
    }

    private static Sprite Blank(string name)
    {
        var sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }
}
