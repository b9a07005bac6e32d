public class MotionComponent : IData
{
    public const string MOTION_CHANGE = "motion-change";
    public const string MOTION_SPEED_CHANGE = "motion-speed-change";

    private MotionState _motion = MotionState.Stand;
    private float _motionSpeed = 1;

    public MotionState motion
    {
        get { return _motion; }
        set
        {
            _motion = value;
            changeProperty(MOTION_CHANGE, _motion);
        }
    }

    public float motionSpeed
    {
        get { return _motionSpeed; }
        set
        {
            _motionSpeed = value;
            changeProperty(MOTION_SPEED_CHANGE, _motionSpeed);
        }
    }
}
