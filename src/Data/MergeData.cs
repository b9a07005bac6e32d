public class MergeData : IData
{
    public bool isInBattleSence;
}
