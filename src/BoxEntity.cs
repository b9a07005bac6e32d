using UnityEngine;

/// <summary>
/// Breakable box entity with attribute, skill, current-HP, sound and camp components, plus the item
/// config it belongs to. revive acts only when the box is dead: it sets HP back to max and raises
/// the REVIVE property change. HIT and OPEN are further keys.
/// </summary>
public class BoxEntity : TransformEntity
{
	public const string HIT = "hit";

	public const string OPEN = "open";

	public const string REVIVE = "revive";

	public ItemConfig config;

	public BoxEntity()
	{
		AddComponent<AttributeComponent>(new AttributeComponent());
		AddComponent<SkillComponent>(new SkillComponent());
		AddComponent<CurrentAttributeComponent>(new CurrentAttributeComponent());
		AddComponent<SoundComponent>(new SoundComponent());
		AddComponent<CampElementComponent>(new CampElementComponent());
	}

	public void revive()
	{
		CurrentAttributeComponent current = GetComponent<CurrentAttributeComponent>();
		if(current.IsDead)
		{
			AttributeComponent attributeComponent = GetComponent<AttributeComponent>();
			current.hp = attributeComponent.maxHpValue;
			current.commit();

			changeProperty(REVIVE);
		}
	}
}
