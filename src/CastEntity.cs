/*
 * Base for timed skill-spawned entities: loads its projectile config from the effect, pools a
 * stretch-move action and listens for the skill's interruption event, which die unregisters.
 */
using UnityEngine;

public class CastEntity : TransformEntity, UpdateAble
{
	public SkillInfo skill
	{
		get;
		private set;
	}

	public string url;
	public BaseEntity source;
	public ProjectileConfig config;

	EffectConfig effect;

	public CastEntity(BaseEntity source, SkillInfo skill, EffectConfig effect)
	{
		//添加对象池
		actionPools.Add(new StretchMoveAction(this));
		AddComponent<SoundComponent>(new SoundComponent());

		this.source = source;
		this.skill = skill;
		this.effect = effect;
		this.config = skill.GetProjectileConfigById(effect.ProjectoleId);
		this.url = this.config.Res;

		skill.regist("skill-interrupt", OnSkillInterrupt);
	}

	public override void frameUpdate(float delta)
	{
		base.frameUpdate(delta);

		this.lifeTime -= delta;

		// The isAlive check makes die run once when lifeTime first reaches zero.
		if(this.isAlive && this.lifeTime <= 0)
		{
			this.isAlive = false;
			this.die();
		}
	}

	protected virtual void OnSkillInterrupt(params object[] args)
	{
		
	}

	public override void die()
	{
		skill.unregist("skill-interrupt", OnSkillInterrupt);
		base.die();
	}
}
