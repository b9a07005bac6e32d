using System.Collections.Generic;

/// <summary>
/// The live projectiles of a caster (shared with its bullets); the battle loop updates these.
/// </summary>
public class BulletComponent : IData
{
    public const string ADD_BULLET = "add-bullet";
    public const string REMOVE_BULLET = "remove-bullet";

    public List<BulletEntity> bullets = new List<BulletEntity>();

    public void addBullet(BulletEntity bullet)
    {
        bullets.Add(bullet);
        changeProperty(ADD_BULLET, bullet);
    }

    public void removeBullet(BulletEntity bullet)
    {
        bullets.Remove(bullet);
        changeProperty(REMOVE_BULLET, bullet);
    }
}
