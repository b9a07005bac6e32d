/// <summary>
/// AI condition base: finds the nearest living enemy.
/// </summary>
public abstract class CON_Base : BTPrecondition
{
    public BattleEntity target;

    /// <summary>
    /// Sets target to the nearest living entity of another camp, or null.
    /// </summary>
    public BattleEntity GetTarget(AIEntityWorkingData data)
    {
        target = null;
        BattleEntity self = data.player;
        int camp = self.GetComponent<CampElementComponent>().Camp;
        UnityEngine.Vector3 pos = self.GetComponent<MoveComponent>().pos;
        float best = float.MaxValue;

        foreach (BattleEntity entity in data.battleData.entityComponent.players)
        {
            if (entity == self || entity.GetComponent<CampElementComponent>().Camp == camp || entity.GetComponent<RoleStatusComponent>().isDead)
            {
                continue;
            }

            float distance = UnityEngine.Vector3.SqrMagnitude(entity.GetComponent<MoveComponent>().pos - pos);
            if (distance < best)
            {
                best = distance;
                target = entity;
            }
        }

        return target;
    }
}
