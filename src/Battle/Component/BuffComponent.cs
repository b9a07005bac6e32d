/*
 * Keeps the buffs on one entity and drives them over time through SkillExecutor. AddBuff applies
 * ADD buffs at once. frameUpdate counts down time and interval, fires INTERVAL buffs and removes
 * expired ones. Removal undoes only ADD buffs.
 */
using System.Collections.Generic;

/// <summary>
/// Buffs on an entity. ADD buffs run their effects when added and undo them when removed; INTERVAL
/// buffs run them every Interval seconds; a buff goes when its time runs out.
/// </summary>
public class BuffComponent : IData
{
    public List<BuffInfo> buffs = new List<BuffInfo>();

    public void frameUpdate(float delta)
    {
        // Iterates over a copy because effects and RemoveBuff can change the list during the loop.
        foreach (BuffInfo buff in buffs.ToArray())
        {
            // float.MaxValue marks a buff with no end, so its time is not counted down here.
            if (buff.time != float.MaxValue)
            {
                buff.time -= delta;
            }

            if (buff.config.Occasion == ExecuteTime.INTERVAL && buff.config.Interval > 0)
            {
                buff.interval -= delta;
                if (buff.interval <= 0)
                {
                    // Adding Interval instead of resetting keeps the period steady: with Interval
                    // 1, -0.02 becomes 0.98. A frame fires at most once, even when delta exceeds
                    // Interval.
                    buff.interval += buff.config.Interval;
                    SkillExecutor.ExecuteBuff(buff.source, buff.target, buff);
                }
            }

            // This is checked after the interval tick, so a buff that expires on a tick frame
            // still fires that tick.
            if (buff.time <= 0)
            {
                RemoveBuff(buff);
            }
        }
    }

    public void AddBuff(BuffInfo buff)
    {
        buffs.Add(buff);

        if (buff.config.Occasion == ExecuteTime.ADD)
        {
            SkillExecutor.ExecuteBuff(buff.source, buff.target, buff);
        }
    }

    public bool HasBuffBySkill(SkillInfo skill, int buffId)
    {
        return buffs.Exists(b => b.skill == skill && b.config.ID == buffId);
    }

    public BuffInfo GetBuffBySkillAndType(SkillInfo skill, BuffEffectType type)
    {
        return buffs.Find(b => b.skill == skill && b.config.EffectType == type);
    }

    public void RemoveAllBuffBySkill(SkillInfo skill)
    {
        foreach (BuffInfo buff in buffs.ToArray())
        {
            if (buff.skill == skill)
            {
                RemoveBuff(buff);
            }
        }
    }

    public void RemoveAllBuff()
    {
        foreach (BuffInfo buff in buffs.ToArray())
        {
            RemoveBuff(buff);
        }
    }

    private void RemoveBuff(BuffInfo buff)
    {
        // If the buff is already gone, it returns without undoing, so the undo of an ADD buff runs
        // once.
        if (!buffs.Remove(buff))
        {
            return;
        }

        if (buff.config.Occasion == ExecuteTime.ADD)
        {
            SkillExecutor.RemoveBuff(buff.source, buff.target, buff);
        }
    }
}
