/// <summary>
/// Projectile that reuses the firing entity's battle, damage, camp, effect and bullet components
/// while owning its own buffs and attributes, which update each frame before the base update. On
/// death it raises DIE, stops listening for skill interruption and clears its buffs. It then plays
/// the blast effect if one is configured and commits. Finally it leaves the source's bullet list
/// and, for bullet-type projectiles, the source's warn list.
/// </summary>
public class BulletEntity : WarnEntity
{
	public const string EXPLODE = "explode";	//爆炸特效

	BuffComponent buffComponent;

	public BulletEntity(BaseEntity source, SkillInfo skill, EffectConfig effect) : base(source, skill, effect)
	{
		buffComponent = new BuffComponent();

		AddComponent<BuffComponent>(buffComponent);
		AddComponent<BattleEntityComponent>(source.GetComponent<BattleEntityComponent>());
		AddComponent<DamageComponent>(source.GetComponent<DamageComponent>());
		AddComponent<CampElementComponent>(source.GetComponent<CampElementComponent>());
		AddComponent<FxComponent>(source.GetComponent<FxComponent>());
		AddComponent<BulletComponent>(source.GetComponent<BulletComponent>());
		AddComponent<AttributeComponent>(new AttributeComponent());
	}

	public override void frameUpdate(float delta)
	{
		buffComponent.frameUpdate(delta);

		base.frameUpdate(delta);
	}

	public bool IsDisappearType(BulletDisappearType bulletDisappearType)
	{
		// BulletDisappearType is a bit mask: a config value of 5 matches flags 1 and 4 but not 2.
		return (config.BulletDisappearType & (int)bulletDisappearType) > 0;
	}

	public override void die()
	{
		changeProperty(BaseEntity.DIE);
		skill.unregist("skill-interrupt", OnSkillInterrupt);
		buffComponent.RemoveAllBuff();

		//子弹爆炸特效
		if (config.BlastFX != "null")
		{
			Explode(config.BlastFX, moveComponent.forward, moveComponent.pos);
		}

		commit();

		var bulletComponent = source.GetComponent<BulletComponent>();
		bulletComponent.removeBullet(this);
		bulletComponent.commit();

		if ((config.ProjectileType & (int)ProjectileType.BULLET) > 0)
		{
			var warnComponent = source.GetComponent<WarnComponent>();
			warnComponent.removeCastNoProperty(this);
			warnComponent.commit();
		}
	}

	public void Explode(string fx, UnityEngine.Vector3 direction, UnityEngine.Vector3 pos)
	{
		changeProperty(EXPLODE, fx, direction, pos);
	}
}
