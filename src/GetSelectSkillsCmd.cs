/*
 * Offers up to three skills for a battle entity to learn or level, resolving with null in every
 * case. Candidates are configs with positive weight that the entity lacks or holds below MaxLevel.
 * Up to three are drawn by weight without repeats and turned into SkillInfo at the level they
 * would reach. An entity with no aIConfig gets them as selectable choices; an AI entity gets one
 * at random through AddSkillCmd.
 */
using System.Collections.Generic;
using System.Linq;

public class GetSelectSkillsCmd : MsgCmd
{
	public GetSelectSkillsCmd(GameApp _app) : base(_app)
	{

	}

	public override RSG.IPromise<object> Send(params object[] args)
	{
		RSG.Promise<object> promise = new RSG.Promise<object>();

		BattleEntity battleEntity = args[0] as BattleEntity;
		SkillComponent skillComponent = battleEntity.GetComponent<SkillComponent>();

		List<SkillConfig> skillWeight = GetSkillWeight(skillComponent);

		if(skillWeight.Count <= 0)
		{
			promise.Resolve(null);
			return promise;
		}

		List<SkillConfig> selectSkills = GetSelectSkills(skillWeight, 3);

		if(selectSkills.Count > 0)
		{
			List<SkillInfo> skillInfos = InitSkills(skillComponent, selectSkills);

			if(battleEntity.aIConfig == null)
			{
				skillComponent.setSelectSkills(skillInfos);
				skillComponent.commit();
			}
			else
			{
				SkillInfo random = Utils.GetRandomInList(skillInfos);
				new AddSkillCmd(app).Send(new object[] { battleEntity, random.skillConfig.ID });
			}
		}

		promise.Resolve(null);

		return promise;
	}

	private List<SkillInfo> InitSkills(SkillComponent skillComponent, List<SkillConfig> selectSkills)
	{
		List<SkillInfo> res = new List<SkillInfo>();

		int count = selectSkills.Count;
		for(int i = 0; i < count; i ++)
		{
			string skillId = selectSkills[i].ID;
			int level = 1;

			SkillInfo skillInfo = skillComponent.GetSkillByConfigId(skillId);
			if(skillInfo != null)
			{
				// Offers the next level: a held level-2 skill is shown at level 3.
				level = skillInfo.level + 1;
			}

			SkillInfo skill = new SkillInfo(skillId, level);
			skill.skillConfig = selectSkills[i];

			res.Add(skill);
		}

		return res;
	}

	private List<SkillConfig> GetSkillWeight(SkillComponent skillComponent)
	{
		List<SkillConfig> weight = new List<SkillConfig>();

		app.configData.skillConfigs.Values.ToList().FindAll(skill => skill.Weight > 0).ForEach(skillConfig =>
		{
			SkillInfo skillInfo = skillComponent.GetSkillByConfigId(skillConfig.ID);

			if(skillInfo != null)
			{
				if(skillInfo.level < skillInfo.skillConfig.MaxLevel)
				{
					weight.Add(skillConfig);
				}
			}
			else
			{
				weight.Add(skillConfig);
			}
		});

		return weight;
	}

	private List<SkillConfig> GetSelectSkills(List<SkillConfig> skills, int count)
	{
		List<SkillConfig> res = new List<SkillConfig>();

		// Each drawn entry is removed from the passed list so no skill appears twice; with fewer
		// than three candidates, that many are returned.
		for(int i = 0; i < count && skills.Count > 0; i ++)
		{
			SkillConfig skillConfig = Utils.GetItemByWeight(skills);

			res.Add(skillConfig);
			skills.Remove(skillConfig);
		}

		return res;
	}
}
