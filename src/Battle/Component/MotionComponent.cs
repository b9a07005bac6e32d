/// <summary>
/// Animation state of an entity, starting in Stand. Every set of motion raises MOTION_CHANGE, even
/// when the value is the same.
/// </summary>
public class MotionComponent : IData
{
    public const string MOTION_CHANGE = "motion-change";
    public const string MOTION_SPEED_CHANGE = "motion-speed-change";

    private MotionState _motion = MotionState.Stand;

    public MotionState motion
    {
        get { return _motion; }
        set
        {
            _motion = value;
            changeProperty(MOTION_CHANGE, _motion);
        }
    }

    public float motionSpeed = 1;
}
