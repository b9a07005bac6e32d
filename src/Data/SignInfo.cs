/// <summary>
/// Sign-in progress: day and lastSignTime both queue the same DAY_CHANGE event only when they
/// change, so one handler sees either update, and setting both before a commit dispatches it twice.
/// </summary>
public class SignInfo : IData
{
    public const string DAY_CHANGE = "day-change";

    int _day;
    long _lastSignTime;

    public int day
    {
        get { return _day; }
        set
        {
            if (_day != value)
            {
                _day = value;
                changeProperty(DAY_CHANGE);
            }
        }
    }

    public long lastSignTime
    {
        get { return _lastSignTime; }
        set
        {
            if (_lastSignTime != value)
            {
                _lastSignTime = value;
                changeProperty(DAY_CHANGE);
            }
        }
    }
}
