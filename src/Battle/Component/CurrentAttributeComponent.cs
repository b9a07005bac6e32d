public class CurrentAttributeComponent : IData
{
    public const string HP_CHANGE = "hp-change";

    private float _hp;

    public float hp
    {
        get { return _hp; }
        set
        {
            _hp = value;
            changeProperty(HP_CHANGE, _hp);
        }
    }

    public bool IsDead
    {
        get { return hp <= 0; }
    }

    public int DeadCount;
}
