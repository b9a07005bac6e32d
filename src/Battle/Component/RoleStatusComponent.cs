/// <summary>
/// Dead flag and the stacking status counters (each source adds one and removes one).
/// </summary>
public class RoleStatusComponent : IData
{
    public const string IS_DEAD_CHANGE = "isDead-change";

    private bool _isDead;

    public bool isDead
    {
        get { return _isDead; }
        set
        {
            _isDead = value;
            changeProperty(IS_DEAD_CHANGE, _isDead);
        }
    }

    public int invincible;
    public int stun;
    public int immuneInterrupt;
    public int immuneHitMotion;
    public int immuneStun;
    public int immuneDeBuff;

    public bool isCanCastSkill()
    {
        return !isDead && stun <= 0;
    }

    public bool isCanInterrupt()
    {
        return immuneInterrupt <= 0;
    }
}
