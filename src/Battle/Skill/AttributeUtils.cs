using System.Collections.Generic;

/// <summary>
/// Recomputes attributes: role base values, worn gear, then passive skills.
/// </summary>
public static class AttributeUtils
{
    /// <summary>
    /// For a RoleInfo, or a BattleEntity (its roleConfig, and the gear of the RoleInfo added to it as
    /// a component, if any). Buff bonuses and current hp are left as they are.
    /// </summary>
    public static void RefreshSingleAttribute(BaseEntity entity)
    {
        AttributeComponent attributeComponent = entity.GetComponent<AttributeComponent>();
        RoleInfo roleInfo = entity as RoleInfo ?? entity.GetComponent<RoleInfo>();
        BattleEntity battleEntity = entity as BattleEntity;

        RoleConfig roleConfig = battleEntity != null ? battleEntity.roleConfig : roleInfo.config;
        List<float> baseValues = roleConfig.Attributes;

        foreach (BaseFloatAttribute attribute in attributeComponent.attributes)
        {
            attribute.roleValue = baseValues[attribute.type];
            attribute.equipValue = 0;
            attribute.skillValue = 0;
        }

        if (roleInfo != null)
        {
            foreach (EquipInfo equip in roleInfo.equipInfos)
            {
                if (equip.itemInfo == null)
                {
                    continue;
                }

                ItemConfig item = equip.itemInfo.config;
                for (int i = 0; i < item.AttrTypes.Count; i++)
                {
                    attributeComponent.attributes[item.AttrTypes[i]].equipValue += item.AttrValues[i];
                }
            }
        }

        foreach (SkillInfo skill in entity.GetComponent<SkillComponent>().skills)
        {
            if (skill.skillConfig.CastType != CastType.PASSIVE || skill.level <= 0)
            {
                continue;
            }

            foreach (int id in skill.skillConfig.Effects)
            {
                SkillExecutor.ExecuteSkill(entity, entity, skill, skill.GetEffectConfigById(id));
            }
        }
    }

    /// <summary>
    /// Refreshes the role's attributes and sets its fight from them.
    /// </summary>
    public static void RefreshAllAttribute(RoleInfo roleInfo)
    {
        RefreshSingleAttribute(roleInfo);

        AttributeComponent attribute = roleInfo.GetComponent<AttributeComponent>();
        roleInfo.fight = (int)(attribute.maxHpValue / 10 + attribute.attackValue + attribute.criticalValue * 5 + attribute.cureValue * 2);
    }
}
