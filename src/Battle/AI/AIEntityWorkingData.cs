/// <summary>
/// Behaviour-tree work data carrying the acting entity and its battle's data.
/// </summary>
public class AIEntityWorkingData : BTWorkData
{
    public BattleEntity player;
    public BattleData battleData;
}
