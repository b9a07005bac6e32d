using UnityEngine;

public class AudioSystem
{
    public AudioClip GetClipById(string id)
    {
        var clip = new AudioClip();
        clip.name = id;
        return clip;
    }
}
