/// <summary>
/// The safe zone: a circle of radius around its position.
/// </summary>
public class SafeAreaEntity : TransformEntity
{
    public const string RADIUS_CHANGE = "radius-change";

    private float _radius;

    public float radius
    {
        get { return _radius; }
        set
        {
            _radius = value;
            changeProperty(RADIUS_CHANGE, _radius);
        }
    }

    public SafeAreaEntity(BattleEntityComponent entityComponent, SkillInfo skill)
    {
        AddComponent<SkillComponent>(new SkillComponent());
        AddComponent<CampElementComponent>(new CampElementComponent());
    }
}
