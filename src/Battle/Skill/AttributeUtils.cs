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

        RoleConfig roleConfig = battleEntity != null ? battleEntity.roleConfig : roleInfo == null ? null : roleInfo.config;
        List<float> baseValues = roleConfig == null ? null : roleConfig.Attributes;

        foreach (BaseFloatAttribute attribute in attributeComponent.attributes)
        {
            attribute.roleValue = baseValues != null && attribute.type < baseValues.Count ? baseValues[attribute.type] : 0;
            attribute.equipValue = 0;
            attribute.skillValue = 0;
        }

        if (roleInfo != null && roleInfo.equipInfos != null)
        {
            foreach (EquipInfo equip in roleInfo.equipInfos)
            {
                if (equip == null || equip.itemInfo == null || equip.itemInfo.config == null)
                {
                    continue;
                }

                ItemConfig item = equip.itemInfo.config;
                for (int i = 0; i < item.AttrTypes.Count && i < item.AttrValues.Count; i++)
                {
                    attributeComponent.attributes[item.AttrTypes[i]].equipValue += item.AttrValues[i];
                }
            }
        }

        SkillComponent skillComponent = entity.GetComponent<SkillComponent>();
        if (skillComponent != null)
        {
            foreach (SkillInfo skill in skillComponent.skills)
            {
                if (skill.skillConfig == null || skill.skillConfig.CastType != CastType.PASSIVE || skill.level <= 0)
                {
                    continue;
                }

                foreach (int id in skill.skillConfig.Effects)
                {
                    SkillExecutor.ExecuteSkill(entity, entity, skill, skill.GetEffectConfigById(id));
                }
            }
        }

        foreach (BaseFloatAttribute attribute in attributeComponent.attributes)
        {
            attribute.commit();
        }
        attributeComponent.commit();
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
