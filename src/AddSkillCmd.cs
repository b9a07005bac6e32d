/// <summary>
/// Grants a skill to a battle entity (args[0]) by config id (args[1]) and resolves at once with
/// null. If the entity already holds the skill, it gains a level. Otherwise a level-1 skill is
/// built from config and added; for an active skill, the first common cast skill is removed first.
/// Max-HP changes from passive skills are then carried into current HP before the entity and its
/// skills are committed.
/// </summary>
public class AddSkillCmd : MsgCmd
{
	public AddSkillCmd(GameApp _app) : base(_app)
	{
		
	}

	public override RSG.IPromise<object> Send(params object[] args)
	{
		RSG.Promise<object> promise = new RSG.Promise<object>();

		BattleEntity battleEntity = args[0] as BattleEntity;
		string skillConfigId = args[1].ToString();

		SkillComponent skillComponent = battleEntity.GetComponent<SkillComponent>();
		SkillInfo skill = skillComponent.GetSkillByConfigId(skillConfigId);

		if(skill != null)
		{
			skillComponent.AddSkillLevel(skill.skillConfig.ID);
		}
		else
		{
			SkillConfig skillConfig = app.configData.skillConfigs[skillConfigId];

			if (skillConfig.CastType == CastType.ACTIVE)
			{
				SkillInfo commonSkillInfo = skillComponent.GetFirstCommonCastSkill();

				if(commonSkillInfo != null)
				{
					skillComponent.removeSkill(commonSkillInfo);
				}
			}

			SkillInfo reSkill = SkillUtils.InitSkill(app, skillConfigId, 1, skillConfig);
			skillComponent.AddSkill(reSkill);

			skill = reSkill;
		}

		RefreshAttribute(battleEntity, skill);
		battleEntity.PlayerFollowFx("Battle/Prefabs/SpecialEffects/30_FX_YD_shengjijineng", 10f);
		battleEntity.commit();
		skillComponent.commit();

		promise.Resolve(null);

		return promise;
	}

	/// <summary>
	/// Current HP moves by the same delta as max HP and is then capped at the new max: max 100→120
	/// with hp 80 gives hp 100.
	/// </summary>
	private void RefreshAttribute(BattleEntity battleEntity, SkillInfo skill)
	{
		AttributeComponent attributeComponent = battleEntity.GetComponent<AttributeComponent>();

		float oldValue = attributeComponent.maxHpValue;
		RefreshSkillAttribute(battleEntity, skill);
		float newValue = attributeComponent.maxHpValue;

		CurrentAttributeComponent current = battleEntity.GetComponent<CurrentAttributeComponent>();
		current.hp += (newValue - oldValue);
		current.hp = System.Math.Min(current.hp, attributeComponent.maxHpValue);
		current.commit();
	}

	/// <summary>
	/// Only passive skills trigger an attribute recompute here.
	/// </summary>
	private void RefreshSkillAttribute(BattleEntity battleEntity, SkillInfo skill)
	{
		if (skill.skillConfig.CastType == CastType.PASSIVE)
		{
			AttributeUtils.RefreshSingleAttribute(battleEntity);
		}
	}
}
