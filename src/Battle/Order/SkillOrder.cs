/*
 * Turns a skill into a chain of caster orders. Queue fills the skill's target list and target
 * point, then adds the first order. Each later order is added from the Finish of the one before it
 * through Then, so the chain lives in the entity's order queue and not in any single object. Every
 * order works on the same SkillInfo, handed on by SetSkill. Each order takes its duration from
 * skill config in Start.
 */
using UnityEngine;

/// <summary>
/// One step of casting a skill, queued on its caster's order queue. A cast runs PreCast (wind-up),
/// Cast (the effects; starts the cooldown) and Spasticity (recovery), each starting the next when it
/// completes; the Normal* orders do the same for normal attacks, their times shortened by attack
/// speed; InstantOrder casts at once. An interrupt drops the rest.
/// </summary>
public class SkillOrder : BaseAction
{
    protected BattleEntity entity;

    public SkillInfo skill;

    public SkillOrder(BattleData battleData, BattleEntity entity)
    {
        this.entity = entity;
    }

    public SkillOrder SetSkill(SkillInfo skill)
    {
        this.skill = skill;
        // Cleared so that an order object that already completed a cast starts a new one
        // unfinished; BaseAction.Start resets only time.
        isComplete = false;
        return this;
    }

    /// <summary>
    /// Aims the skill at target (or, with none, Range ahead of the caster) and queues its cast.
    /// </summary>
    public static void Queue(BattleEntity entity, SkillInfo skill, BaseEntity target)
    {
        MoveComponent move = entity.moveComponent;
        // Cleared first so that targets from an earlier cast of this skill do not carry over.
        skill.skillTarget.Clear();
        if (target != null)
        {
            skill.skillTarget.Add(target);
            skill.targetPoint = target.GetComponent<MoveComponent>().pos;
        }
        else
        {
            // With no target, the point is Range along forward. For example, at (0,0,0) facing
            // (0,0,1) with Range 5, the point is (0,0,5).
            skill.targetPoint = move.pos + move.forward * skill.skillConfig.Range;
        }

        // Normal attacks take the chain scaled by attack speed; any other SkillType takes the
        // plain chain.
        if (skill.skillConfig.SkillType == SkillType.normal)
        {
            entity.AddOrder(entity.GetOrder<NormalPreCastOrder>().SetSkill(skill));
        }
        else
        {
            entity.AddOrder(entity.GetOrder<PreCastOrder>().SetSkill(skill));
        }
    }

    /// <summary>
    /// Hands this order's skill to the next order, so the whole chain works on one SkillInfo.
    /// </summary>
    protected void Then<T>() where T : SkillOrder
    {
        entity.AddOrder(entity.GetOrder<T>().SetSkill(skill));
    }

    protected void SetMotion(MotionState state)
    {
        MotionComponent motion = entity.GetComponent<MotionComponent>();
        motion.motion = state;
        motion.commit();
    }

    protected void FaceTarget()
    {
        MoveComponent move = entity.moveComponent;
        Vector3 dir = skill.targetPoint - move.pos;
        // Flattened to the ground plane. When the point lies on or straight above the caster, the
        // facing is left unchanged, because a zero vector has no direction to normalize.
        dir.y = 0;
        if (Vector3.SqrMagnitude(dir) > 0)
        {
            move.forward = dir.normalized;
            move.commit();
        }
    }

    protected void Cast()
    {
        SkillExecutor.ExecuteSkill(entity, skill);
        // The cooldown starts only after the effects have run.
        skill.CD = skill.skillConfig.CD;
        skill.commit();
        entity.commit();
    }

    protected float NormalTime(float value)
    {
        float speed = entity.GetComponent<AttributeComponent>().attackSpeedValue;
        // For example, a 0.6 s wind-up at attack speed 1.5 lasts 0.4 s. A speed of 0 or less
        // leaves the time unscaled instead of dividing by it.
        return speed > 0 ? value / speed : value;
    }
}

public class PreCastOrder : SkillOrder
{
    public PreCastOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        // Set after base.Start, which resets only time. BaseAction.frameUpdate then compares time
        // against this duration to complete the order.
        duration = skill.skillConfig.PreCastTime;
        FaceTarget();
        SetMotion(MotionState.Skill);
    }

    public override void Finish()
    {
        Then<CastOrder>();
    }
}

public class CastOrder : SkillOrder
{
    public CastOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        duration = skill.skillConfig.CastTime;
        Cast();
    }

    public override void Finish()
    {
        Then<SpasticityOrder>();
    }
}

public class SpasticityOrder : SkillOrder
{
    public SpasticityOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        duration = skill.skillConfig.SpasticityTime;
    }
}

public class NormalPreCastOrder : SkillOrder
{
    public NormalPreCastOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        duration = NormalTime(skill.skillConfig.PreCastTime);
        FaceTarget();
        SetMotion(MotionState.Attack);
    }

    public override void Finish()
    {
        Then<NormalCastOrder>();
    }
}

public class NormalCastOrder : SkillOrder
{
    public NormalCastOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        duration = NormalTime(skill.skillConfig.CastTime);
        Cast();
    }

    public override void Finish()
    {
        Then<NormalSpasticityOrder>();
    }
}

public class NormalSpasticityOrder : SkillOrder
{
    public NormalSpasticityOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        duration = NormalTime(skill.skillConfig.SpasticityTime);
    }
}

/// <summary>
/// Casts the skill the moment it starts, with no wind-up or recovery.
/// </summary>
public class InstantOrder : SkillOrder
{
    public InstantOrder(BattleData battleData, BattleEntity entity) : base(battleData, entity)
    {
    }

    public override void Start()
    {
        base.Start();
        // With zero duration, the first frameUpdate completes the order.
        duration = 0;
        Cast();
    }
}
