using System.Collections.Generic;

/// <summary>
/// The live projectiles of a caster (shared with its bullets); the battle loop updates these.
/// </summary>
public class BulletComponent : IData
{
    public List<BulletEntity> bullets = new List<BulletEntity>();

    public void addBullet(BulletEntity bullet)
    {
        bullets.Add(bullet);
    }

    public void removeBullet(BulletEntity bullet)
    {
        bullets.Remove(bullet);
    }
}
