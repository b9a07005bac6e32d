/// <summary>
/// Plain record of one hit: amount, damage type, dealing and receiving entities, and the skill.
/// </summary>
public class DamageInfo
{
	public float value;
	public DamageType damageType;

	public BaseEntity source;
	public BaseEntity target;

	public SkillInfo skill;
}
