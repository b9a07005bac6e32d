using System.Collections.Generic;

/// <summary>
/// The projectiles showing a warning; shared by the battle and every caster.
/// </summary>
public class WarnComponent : IData
{
    public const string ADD_CAST = "add-cast";
    public const string REMOVE_CAST = "remove-cast";

    public List<WarnEntity> casts = new List<WarnEntity>();

    public void addCastNoProperty(WarnEntity entity)
    {
        casts.Add(entity);
        changeProperty(ADD_CAST, entity);
    }

    /// <summary>
    /// Raises REMOVE_CAST only for an entity that was added.
    /// </summary>
    public void removeCastNoProperty(WarnEntity entity)
    {
        if (casts.Remove(entity))
        {
            changeProperty(REMOVE_CAST, entity);
        }
    }
}
