/// <summary>
/// A timed step run by an InterruptSequenceQueue: Start when it becomes current, frameUpdate each
/// frame until isComplete (by default when duration has passed), then Finish; Interrupt if stopped.
/// </summary>
public class BaseAction : UpdateAble
{
    public bool isComplete;
    public float duration;

    /// <summary>
    /// Seconds since Start.
    /// </summary>
    public float time;

    public virtual void Start()
    {
        time = 0;
    }

    public virtual void frameUpdate(float delta)
    {
        time += delta;
        if (time >= duration)
        {
            isComplete = true;
        }
    }

    public virtual void secondUpdate()
    {
    }

    public virtual void Finish()
    {
    }

    public virtual void Interrupt()
    {
        isComplete = true;
    }
}
