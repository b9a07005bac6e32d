/// <summary>
/// Holds a single public flag, isInBattleScene, with no change events.
/// </summary>
public class MergeData : IData
{
    public bool isInBattleScene;
}
