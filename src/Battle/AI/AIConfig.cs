/// <summary>
/// AI tuning: search ranges, how many enemies must remain before it must fight, and the hp percent
/// under which it flees.
/// </summary>
public class AIConfig
{
    public float SearchRange;
    public float SkillSearchRange_1;
    public float SkillSearchRange_2;
    public float SkillSearchRange_3;
    public float SkillSearchRange_4;
    public int MustFightCount;
    public float EscapeHp;

    public float GetMaxSearchRange()
    {
        return System.Math.Max(System.Math.Max(SearchRange, SkillSearchRange_1), System.Math.Max(System.Math.Max(SkillSearchRange_2, SkillSearchRange_3), SkillSearchRange_4));
    }
}
