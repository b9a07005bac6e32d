/// <summary>
/// Current hp and death count; hp at or below zero counts as dead.
/// </summary>
public class CurrentAttributeComponent : IData
{
    public float hp;

    public bool IsDead
    {
        get { return hp <= 0; }
    }

    public int DeadCount;
}
