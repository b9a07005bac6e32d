/// <summary>
/// What the battle stage is started with: the battle type and its model type.
/// </summary>
public class BattleLoadingData : IData
{
    public BattleType battleType;
    public BattleModelType battleModelType;

    public BattleLoadingData(BattleType battleType, BattleModelType battleModelType)
    {
        this.battleType = battleType;
        this.battleModelType = battleModelType;
    }
}
