using UnityEngine;

/// <summary>
/// Base of projectile moves: acts on the entity's MoveComponent and commits each frame.
/// </summary>
public class MoveAction : BaseAction
{
    protected TransformEntity entity;

    public MoveAction(TransformEntity entity)
    {
        this.entity = entity;
    }

    protected MoveComponent move
    {
        get { return entity.moveComponent; }
    }
}

/// <summary>
/// Flies along forward, which holds the velocity.
/// </summary>
public class DirectionMoveAction : MoveAction
{
    public DirectionMoveAction(TransformEntity entity) : base(entity)
    {
    }

    public override void frameUpdate(float delta)
    {
        move.pos = move.pos + move.forward * delta;
        move.commit();
        base.frameUpdate(delta);
    }
}

/// <summary>
/// Sticks to the source's position and facing.
/// </summary>
public class FollowMoveAction : MoveAction
{
    public BaseEntity source;

    public FollowMoveAction(TransformEntity entity) : base(entity)
    {
    }

    public override void frameUpdate(float delta)
    {
        MoveComponent sourceMove = source.GetComponent<MoveComponent>();
        move.pos = sourceMove.pos;
        move.forward = sourceMove.forward;
        move.commit();
        base.frameUpdate(delta);
    }
}

/// <summary>
/// Homing: each frame turns the velocity towards the living target by at most perFrameAngle degrees
/// on the ground plane, then flies along it.
/// </summary>
public class TraceMoveAction : MoveAction
{
    public float perFrameAngle;
    public BaseEntity target;

    public TraceMoveAction(TransformEntity entity) : base(entity)
    {
    }

    public override void frameUpdate(float delta)
    {
        Vector3 velocity = move.forward;
        MoveComponent targetMove = target.GetComponent<MoveComponent>();

        if (!target.GetComponent<RoleStatusComponent>().isDead)
        {
            Vector3 to = targetMove.pos - move.pos;
            float speed = (float)System.Math.Sqrt(velocity.x * velocity.x + velocity.z * velocity.z);
            if (speed > 0 && (to.x != 0 || to.z != 0))
            {
                double current = System.Math.Atan2(velocity.x, velocity.z);
                double wanted = System.Math.Atan2(to.x, to.z);
                double turn = wanted - current;
                while (turn > System.Math.PI) turn -= 2 * System.Math.PI;
                while (turn < -System.Math.PI) turn += 2 * System.Math.PI;
                double max = perFrameAngle * System.Math.PI / 180;
                turn = System.Math.Max(-max, System.Math.Min(max, turn));
                double angle = current + turn;
                velocity = new Vector3((float)System.Math.Sin(angle) * speed, velocity.y, (float)System.Math.Cos(angle) * speed);
                move.forward = velocity;
            }
        }

        move.pos = move.pos + velocity * delta;
        move.commit();
        base.frameUpdate(delta);
    }
}

/// <summary>
/// Holds the position the entity had when it started.
/// </summary>
public class KeepPosAction : MoveAction
{
    private Vector3 keepPos;

    public KeepPosAction(TransformEntity entity) : base(entity)
    {
    }

    public override void Start()
    {
        base.Start();
        keepPos = move.pos;
    }

    public override void frameUpdate(float delta)
    {
        if (Vector3.SqrMagnitude(move.pos - keepPos) > 0)
        {
            move.pos = keepPos;
            move.commit();
        }
        base.frameUpdate(delta);
    }
}

/// <summary>
/// A beam: stretches its length (scale z) at config Speed up to config MaxLength, then holds it.
/// </summary>
public class StretchMoveAction : MoveAction
{
    private CastEntity cast;

    public StretchMoveAction(CastEntity entity) : base(entity)
    {
        cast = entity;
    }

    public override void frameUpdate(float delta)
    {
        base.frameUpdate(delta);

        ScaleComponent scale = cast.GetComponent<ScaleComponent>();
        float length = System.Math.Min(cast.config.Speed * time, cast.config.MaxLength);
        scale.scale = new Vector3(1, 1, length);
        scale.commit();
    }
}

/// <summary>
/// An arc: flies along forward while an upward speed, starting at InitUpSpeed, falls with gravity
/// 9.8.
/// </summary>
public class CurveMoveAction : MoveAction
{
    public const float GRAVITY = 9.8f;

    public Vector3 InitUpSpeed;

    private Vector3 upSpeed;

    public CurveMoveAction(TransformEntity entity) : base(entity)
    {
    }

    public override void Start()
    {
        base.Start();
        upSpeed = InitUpSpeed;
    }

    public override void frameUpdate(float delta)
    {
        move.pos = move.pos + (move.forward + upSpeed) * delta;
        move.commit();
        upSpeed.y -= GRAVITY * delta;
        base.frameUpdate(delta);
    }
}
