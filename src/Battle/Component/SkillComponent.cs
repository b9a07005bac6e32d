/*
 * Owns an entity's skills and counts their cooldowns down each frame, stopping at zero. Lookups
 * find skills by config id, by index or by kind.
 */
using System.Collections.Generic;

public class SkillComponent : IData
{
    public List<SkillInfo> skills = new List<SkillInfo>();

    /// <summary>
    /// The choices offered to the player.
    /// </summary>
    public List<SkillInfo> selectSkills = new List<SkillInfo>();

    public void frameUpdate(float delta)
    {
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].CD > 0)
            {
                // Clamped at zero: a CD of 0.3 with delta 0.5 becomes 0, not -0.2.
                skills[i].CD = System.Math.Max(0, skills[i].CD - delta);
            }
        }
    }

    public SkillInfo GetSkillByConfigId(string configId)
    {
        return skills.Find(s => s.id == configId);
    }

    public SkillInfo getSkillByIndex(int index)
    {
        // Throws for an index outside skills.
        return skills[index];
    }

    /// <summary>
    /// The first active skill other than the normal attack.
    /// </summary>
    public SkillInfo GetFirstCommonCastSkill()
    {
        return skills.Find(s => s.skillConfig.CastType == CastType.ACTIVE && s.skillConfig.SkillType == SkillType.common);
    }

    public void AddSkillLevel(string configId)
    {
        // Throws NullReferenceException when no skill has that id, since Find returns null.
        GetSkillByConfigId(configId).level++;
    }

    public void AddSkill(SkillInfo skill)
    {
        skills.Add(skill);
    }

    public void removeSkill(SkillInfo skill)
    {
        skills.Remove(skill);
    }

    public void setSelectSkills(List<SkillInfo> skills)
    {
        // Keeps the given list itself, so later changes to that list show here.
        selectSkills = skills;
    }
}
