using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Position and facing. For a projectile, forward is its velocity.
/// </summary>
public class MoveComponent : IData
{
    public const string POS_CHANGE = "pos-change";
    public const string DIRECTION_CHANGE = "direction-change";

    private Vector3 _pos;
    private Vector3 _forward = Vector3.forward;

    public Vector3 pos
    {
        get { return _pos; }
        set
        {
            _pos = value;
            changeProperty(POS_CHANGE, _pos);
        }
    }

    public Vector3 forward
    {
        get { return _forward; }
        set
        {
            _forward = value;
            changeProperty(DIRECTION_CHANGE, _forward);
        }
    }

    /// <summary>
    /// A zero forward gives no facing, so views keep the old one.
    /// </summary>
    public bool IsChangeDirection
    {
        get { return Vector3.SqrMagnitude(_forward) > 0; }
    }

    /// <summary>
    /// Where a role wants to walk (set by input or AI); zero = stand. RoleMoveAction walks it at move
    /// speed and RoleRotateAction turns the role to it.
    /// </summary>
    public Vector3 moveDirection;

    public NavMeshPath path;

    public bool IsMoving
    {
        get { return Vector3.SqrMagnitude(moveDirection) > 0; }
    }
}
