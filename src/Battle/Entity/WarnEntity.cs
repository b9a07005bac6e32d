/// <summary>
/// Projectile base: pooled move actions, a scale, and the area a warning marker shows.
/// </summary>
public class WarnEntity : CastEntity
{
    public IIndicateInfo indicateInfo;

    public WarnEntity(BaseEntity source, SkillInfo skill, EffectConfig effect) : base(source, skill, effect)
    {
        actionPools.Add(new DirectionMoveAction(this));
        actionPools.Add(new FollowMoveAction(this));
        actionPools.Add(new TraceMoveAction(this));
        actionPools.Add(new KeepPosAction(this));
        actionPools.Add(new CurveMoveAction(this));

        AddComponent<ScaleComponent>(new ScaleComponent());

        lifeTime = config.Time;
    }
}
