/// <summary>
/// Stage data of a battle.
/// </summary>
public class BattleData : IData
{
    public BattleEntityComponent entityComponent = new BattleEntityComponent();
    public MapInfo mapInfo = new MapInfo();
    public WarnComponent warnComponent = new WarnComponent();
    public DamageComponent damageComponent = new DamageComponent();
    public CampComponent campComponent = new CampComponent();

    public BattleType battleType;
    public BattleState state;

    public BattleEntity playerInfo;
    public BattleEntity bossInfo;
}

public class MapInfo : IData
{
    /// <summary>
    /// Enemies of the player still in the fight.
    /// </summary>
    public int enemyCount;

    public int rebirthCount;

    public void rebirthChange()
    {
        rebirthCount++;
    }
}

/// <summary>
/// Camp numbers: the safe area has camp 0, the player camp 1, enemies 2 and up.
/// </summary>
public class CampComponent
{
    public const int SAFE_AREA = 0;
    public const int PLAYER = 1;

    public int GetSafeAreaCamp()
    {
        return SAFE_AREA;
    }
}
