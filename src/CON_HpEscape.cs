/// <summary>
/// Condition true when current HP is at or below EscapeHp percent of max HP; EscapeHp 30 with max
/// 200 triggers at 60 HP or less.
/// </summary>
public class CON_HpEscape : BTPrecondition
{
	public override bool IsTrue(BTWorkData wData)
	{
		var battleEntity = wData.As<AIEntityWorkingData>();
		var attributeComponent = battleEntity.player.GetComponent<AttributeComponent>();

		return battleEntity.player.GetComponent<CurrentAttributeComponent>().hp <= (battleEntity.player.aIConfig.EscapeHp / 100f) * attributeComponent.maxHpValue;
	}
}
