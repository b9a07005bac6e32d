using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fighters of a battle and its safe area.
/// </summary>
public class BattleEntityComponent : IData
{
    public const string ADD_PLAYER = "add-player";
    public const string REMOVE_PLAYER = "remove-player";

    public List<BattleEntity> players = new List<BattleEntity>();

    public SafeAreaEntity safeAreaEntity;

    public void AddPlayer(BattleEntity entity)
    {
        players.Add(entity);
        changeProperty(ADD_PLAYER, entity);
    }

    public void RemovePlayer(BattleEntity entity)
    {
        players.Remove(entity);
        changeProperty(REMOVE_PLAYER, entity);
    }

    /// <summary>
    /// Inside the safe area's radius around its position on the ground plane.
    /// </summary>
    public bool isInSafeArea(Vector3 pos)
    {
        Vector3 diff = pos - safeAreaEntity.moveComponent.pos;
        diff.y = 0;
        return Vector3.SqrMagnitude(diff) <= safeAreaEntity.radius * safeAreaEntity.radius;
    }
}
