/*
 * Holds the player's top-level skill states, keyed by skill id, and the event codes
 * TopLevelControl raises when they change. Its helpers read that dictionary to build one tab's
 * skill list and to rebuild MeVo.instance.topSkills from the active skills.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using System.Collections.Generic;

namespace com.game.module.TopLevel
{
	public class TopLevelMode : BaseMode<TopLevelMode>
	{
		public const int Update_Skill_Active = 1001;
		public const int Update_Skill_Upgrade = 1002;
		public const int Update_Reset_Point = 1003;
		public const int Update_Info = 1004;
		public const int TopPointMax = 200;
		public const int TopLevelStart = 80;

		public Dictionary<uint, PCustomDataType.PTopSkill> skillStateList = new Dictionary<uint, PCustomDataType.PTopSkill>();

		public TopLevelMode()
		{

		}


		public List<SysSkillBaseVo> GetSkillListBySubType(int subType)
		{
			List<SysSkillBaseVo> skillList = new List<SysSkillBaseVo>();
			foreach (uint id in skillStateList.Keys)
			{
				SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
				// Every id in the dictionary must have a SysSkillBaseVo, because vo is read
				// without a check. Results follow the dictionary's enumeration order.
				if (vo.subtype == subType)
				{
					skillList.Add(vo);
				}
			}
			return skillList;
		}

		public void UpdateMyTopSkillList()
		{
			var list = new List<uint>();
			foreach (var v in skillStateList.Values)
			{
				if (v.isActive)
				{
					list.Add(v.skillId);
				}
			}
			MeVo.instance.topSkills = list;
		}
	}
}
