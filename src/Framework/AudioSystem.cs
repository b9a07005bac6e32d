// The game's audio system in a headless form: named clips, no sound.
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
