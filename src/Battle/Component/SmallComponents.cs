/// <summary>
/// Side of an entity; entities of different camps are enemies.
/// </summary>
public class CampElementComponent : IData
{
    public int Camp;
}

public class DamageStatisticSelementComponent : IData
{
    /// <summary>
    /// Key of the boss rank reward (bossRankConfigs).
    /// </summary>
    public int Rank = 1;
}

public class DamageComponent : IData
{
}

public class IndicateComponent : IData
{
}

public class PropComponent : IData
{
}

public class FxComponent : IData
{
}

public class FSMComponent : IData
{
}
