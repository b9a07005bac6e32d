using System.Collections.Generic;

public class BuffInfo : IData
{
    public BaseEntity source;
    public BaseEntity target;
    public SkillInfo skill;
    public BuffConfig config;
    public List<EffectConfig> effectConfig = new List<EffectConfig>();

    /// <summary>
    /// Seconds left; float.MaxValue = never expires.
    /// </summary>
    public float time;

    /// <summary>
    /// Seconds to the next run of an INTERVAL buff.
    /// </summary>
    public float interval;
}
