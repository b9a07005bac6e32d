/// <summary>
/// Sound trigger: each set of soundId raises PLAY_SOUND, even for the same id.
/// </summary>
public class SoundComponent : IData
{
    public const string PLAY_SOUND = "play-sound";

    private string _soundId;

    public string soundId
    {
        get { return _soundId; }
        set
        {
            _soundId = value;
            changeProperty(PLAY_SOUND, _soundId);
        }
    }
}
