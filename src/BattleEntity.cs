/*
 * Battle unit built from components (skills, buffs, attributes, status and more), a set of
 * prebuilt order objects, a queue for the running skill order and a cache of pending skills.
 * frameUpdate advances rotation, movement, motion, the action and order queues, buffs and skills
 * in that order, then runs the behavior tree if one is set. die clears actions, marks the entity
 * dead and strips buffs; revive restores it. Effect methods raise keyed property changes for
 * listeners.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class BattleEntity : TransformEntity, UpdateAble
{
	/// <summary>
	/// These keys are the first changeProperty argument used by the effect methods below.
	/// </summary>
	public const string PLAYER_BULLET_FX = "player-fx";	//玩家特效
	public const string PLAY_FOLLOW_FX = "play-follow-fx"; //跟随玩家特效
	public const string PLAY_SKILL_FOLLOW_FX = "play-skill-follow-fx"; //跟随技能特效

	public const string LINK_TWO_POS_FX = "link-two-pos-fx"; //两点连线特效

	/// <summary>
	/// These components are held in fields as well as registered as components, so frameUpdate and
	/// die use them directly.
	/// </summary>
	[UnityEngine.SerializeField]
	BuffComponent buffComponent;

	[UnityEngine.SerializeField]
	SkillComponent skillComponent;

	[UnityEngine.SerializeField]
	AttributeComponent attributeComponent;

	[NonSerialized]
	public FSMComponent fSMComponent;

	public RoleConfig roleConfig;

	public AIConfig aIConfig;

	RoleStatusComponent roleStatusComponent;
	RoleMoveAction roleMoveAction;
	RoleRotateAction roleRotateAction;

	public RoleMotionAction roleMotionAction;

	/// <summary>
	/// orders keeps one instance per order type, fetched by GetOrder; cacheOrders keeps skills
	/// waiting in insertion order.
	/// </summary>
	InterruptSequenceQueue orderQueue = new InterruptSequenceQueue();
	List<SkillInfo> cacheOrders = new List<SkillInfo>();
	List<UpdateAble> orders = new List<UpdateAble>();

	public BTAction behaviorTree;
	public AIEntityWorkingData workingData;

	public List<ItemInfo> drops = new List<ItemInfo>();

	/// <summary>
	/// Returns the first prebuilt order that is a T, or null for reference types when none is.
	/// </summary>
	public T GetOrder<T>()
	{
		return (T)orders.Find(a => a is T);
	}

	public SkillOrder GetCurrentOrder()
	{
		return orderQueue.current as SkillOrder;
	}

	public void CleanOrders()
	{
		orderQueue.clean();
	}

	public void AddOrder(SkillOrder order)
	{
		orderQueue.addAction(order);
	}

	public void AddToCacheOrder(SkillInfo skill)
	{
		cacheOrders.Add(skill);
	}

	/// <summary>
	/// Peeks at the oldest cached skill without removing it; null when the cache is empty.
	/// </summary>
	public SkillInfo GetCacheOrder()
	{
		SkillInfo res = null;

		if(cacheOrders.Count > 0)
		{
			res = cacheOrders[0];
		}

		return res;
	}

	public void ClearCache()
	{
		cacheOrders.Clear();
	}

	public void RemoveCacheOrder(SkillInfo skill)
	{
		cacheOrders.Remove(skill);
	}

	/// <summary>
	/// roleMotionAction is not created here, yet frameUpdate calls it, so it must be assigned
	/// before the first update.
	/// </summary>
	public BattleEntity(BattleData battleData)
	{
		skillComponent = new SkillComponent();
		buffComponent = new BuffComponent();
		roleStatusComponent = new RoleStatusComponent();
		attributeComponent = new AttributeComponent();

		AddComponent<HeroModelComponent>(new HeroModelComponent());

		AddComponent<SkillComponent>(skillComponent);
		AddComponent<AttributeComponent>(attributeComponent);
		AddComponent<IndicateComponent>(new IndicateComponent());
		AddComponent<BuffComponent>(buffComponent);

		AddComponent<CurrentAttributeComponent>(new CurrentAttributeComponent());
		AddComponent<RoleStatusComponent>(roleStatusComponent);
		AddComponent<SoundComponent>(new SoundComponent());
		AddComponent<PropComponent>(new PropComponent());
		AddComponent<CampElementComponent>(new CampElementComponent());

		AddComponent<DamageStatisticSelementComponent>(new DamageStatisticSelementComponent());

		roleMoveAction = new RoleMoveAction(this, battleData);
		roleRotateAction = new RoleRotateAction(this);

		// Orders are added in this sequence, so GetOrder returns the earliest one when several
		// match T.
		orders.Add(new PreCastOrder(battleData, this));
		orders.Add(new CastOrder(battleData, this));
		orders.Add(new SpasticityOrder(battleData, this));

		orders.Add(new NormalPreCastOrder(battleData, this));
		orders.Add(new NormalCastOrder(battleData, this));
		orders.Add(new NormalSpasticityOrder(battleData, this));

		orders.Add(new InstantOrder(battleData, this));
	}

	/// <summary>
	/// Also drops the queued and cached skill orders, so none resumes after death.
	/// </summary>
	public override void CleanAction()
	{
		actionQueue.interrupt();
		orderQueue.clean();
		cacheOrders.Clear();
	}

	public override void frameUpdate(float delta)
	{
		roleRotateAction.frameUpdate(delta);
		roleMoveAction.frameUpdate(delta);
		roleMotionAction.frameUpdate(delta);

		actionQueue.frameUpdate(delta);
		orderQueue.frameUpdate(delta);
		buffComponent.frameUpdate(delta);
		skillComponent.frameUpdate(delta);

		//行为树条件
		if (behaviorTree != null)
		{
			// If the tree's precondition passes it updates; otherwise Transition is called
			// instead.
			if (behaviorTree.Evaluate(workingData))
			{
				behaviorTree.Update(workingData);
			}
			else
			{
				behaviorTree.Transition(workingData);
			}
		}
	}

	public override void secondUpdate()
	{

	}

	internal void InterruptSkill(SkillInfo skill)
	{
		skill.SkillBeInterrupt();
		skill.commit();
		buffComponent.RemoveAllBuffBySkill(skill);
	}

	public override void die()
	{
		CleanAction();
		setDeadData();
		CleanBuff();
	}

	internal void CleanBuff()
	{
		buffComponent.RemoveAllBuff();
	}

	void setDeadData()
	{
		roleStatusComponent.isDead = true;
		roleStatusComponent.commit();

		var motion = this.GetComponent<MotionComponent>();
		motion.motion = MotionState.Die;
		motion.commit();

		var sound = this.GetComponent<SoundComponent>();
		sound.soundId = "death";
		sound.commit();

		var current = this.GetComponent<CurrentAttributeComponent>();
		current.DeadCount ++;
		current.commit();
	}

	/// <summary>
	/// True only when casting is allowed or there is no status component, the skill is active, CD
	/// is 0 or less and level is at least 1; an active level-2 skill with CD 0.5 fails.
	/// </summary>
	public bool IsCanCast(SkillInfo skillInfo)
	{
		//不能施法
		RoleStatusComponent roleStatusComponent = this.GetComponent<RoleStatusComponent>();
		if (roleStatusComponent != null && !roleStatusComponent.isCanCastSkill())
		{
			return false;
		}

		//不是主动技能, 同时当前技能没有冷却, 同时当前技能等级大于0
		if (skillInfo.skillConfig.CastType != CastType.ACTIVE)
		{
			return false;
		}

		if (skillInfo.CD > 0)
		{
			return false;
		}

		if (skillInfo.level <= 0)
		{
			return false;
		}

		return true;
	}

	public void PlayerPosFx(string fx, UnityEngine.Vector3 direction, UnityEngine.Vector3 pos, float duration)
	{
		changeProperty(PLAYER_BULLET_FX, fx, direction, pos, duration);
	}

	/// <summary>
	/// Passes the MoveComponent rather than a fixed position, unlike PlayerPosFx.
	/// </summary>
	public void PlayerFollowFx(string fx, float duration)
	{
		changeProperty(PLAY_FOLLOW_FX, fx, GetComponent<MoveComponent>(), duration);
	}

	public void PlayerSkillFollowFx(string fx, float duration, SkillInfo skill)
	{
		changeProperty(PLAY_SKILL_FOLLOW_FX, fx, GetComponent<MoveComponent>(), duration, skill, GetComponent<RoleStatusComponent>());
	}

	public void LinkTwoPosFx(string fx, UnityEngine.Vector3 startPos, UnityEngine.Vector3 targetPos, float duration)
	{
		changeProperty(LINK_TWO_POS_FX, fx, startPos, targetPos, duration);
	}

	/// <summary>
	/// Acts only when the current-attribute component reports dead; HP goes to max before
	/// attributes are recomputed and the map's rebirth change is committed.
	/// </summary>
	public void revive(BattleData battleData)
	{
		CurrentAttributeComponent current = GetComponent<CurrentAttributeComponent>();
		if(current.IsDead)
		{
			AttributeComponent attributeComponent = GetComponent<AttributeComponent>();
			current.hp = attributeComponent.maxHpValue;
			current.commit();

			var roleStatusComponent = this.GetComponent<RoleStatusComponent>();
			roleStatusComponent.isDead = false;
			roleStatusComponent.commit();

			AttributeUtils.RefreshSingleAttribute(this);
			battleData.mapInfo.rebirthChange();
			battleData.mapInfo.commit();
		}
	}
}
