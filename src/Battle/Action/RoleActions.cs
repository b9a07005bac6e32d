using UnityEngine;

/// <summary>
/// Walks a role along its MoveComponent.moveDirection at its move speed, unless it is dead,
/// stunned or running a skill order.
/// </summary>
public class RoleMoveAction : BaseAction
{
    protected BattleEntity entity;

    public RoleMoveAction(BattleEntity entity, BattleData battleData)
    {
        this.entity = entity;
    }

    public static bool CanMove(BattleEntity entity)
    {
        RoleStatusComponent status = entity.GetComponent<RoleStatusComponent>();
        return !status.isDead && status.stun <= 0 && entity.GetCurrentOrder() == null && entity.moveComponent.IsMoving;
    }

    public override void frameUpdate(float delta)
    {
        if (!CanMove(entity))
        {
            return;
        }

        MoveComponent move = entity.moveComponent;
        float speed = entity.GetComponent<AttributeComponent>().moveSpeedValue;
        move.pos = move.pos + move.moveDirection.normalized * (speed * delta);
        move.commit();
    }
}

/// <summary>
/// Faces a walking role the way it walks.
/// </summary>
public class RoleRotateAction : BaseAction
{
    protected BattleEntity entity;

    public RoleRotateAction(BattleEntity entity)
    {
        this.entity = entity;
    }

    public override void frameUpdate(float delta)
    {
        if (!RoleMoveAction.CanMove(entity))
        {
            return;
        }

        MoveComponent move = entity.moveComponent;
        Vector3 dir = move.moveDirection;
        dir.y = 0;
        move.forward = dir.normalized;
        move.commit();
    }
}

/// <summary>
/// Keeps a living role that runs no skill order in Run while it walks and in Stand otherwise.
/// </summary>
public class RoleMotionAction : BaseAction
{
    protected BattleEntity entity;

    public RoleMotionAction(BattleEntity entity)
    {
        this.entity = entity;
    }

    public override void frameUpdate(float delta)
    {
        if (entity.GetComponent<RoleStatusComponent>().isDead || entity.GetCurrentOrder() != null)
        {
            return;
        }

        MotionState wanted = RoleMoveAction.CanMove(entity) ? MotionState.Run : MotionState.Stand;
        MotionComponent motion = entity.GetComponent<MotionComponent>();
        if (motion.motion != wanted)
        {
            motion.motion = wanted;
            motion.commit();
        }
    }
}

/// <summary>
/// Turns the hero model by angle degrees about y over its duration.
/// </summary>
public class HeroModelRotationAction : BaseAction
{
    private HeroModelComponent model;
    private float angle;

    public HeroModelRotationAction(BattleEntity entity, float angle, ModelRotationType axis)
    {
        model = entity.GetComponent<HeroModelComponent>();
        this.angle = angle;
    }

    public override void frameUpdate(float delta)
    {
        Vector3 euler = model.quaternion;
        euler.y += angle * System.Math.Min(delta, duration - time) / duration;
        model.quaternion = euler;
        model.commit();
        base.frameUpdate(delta);
    }
}
