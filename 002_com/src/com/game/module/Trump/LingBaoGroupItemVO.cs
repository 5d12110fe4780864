/*
 * Holds one slot's assignment: the main companion id, the item ids and the slot config. Combat
 * power is summed from TrumpChoiceMode lookups.
 */
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
namespace Com.Game.Module.Trump
{
	public class LingBaoGroupItemVO
	{
		public uint group;

		public uint set;

		public uint lingbaoID;

		public List<uint> trumpIDList = new List<uint>();

		public LingBaoGroupConfigVO config;

		public TRUMP_GROUP_TYPE groupType;//灵宝阵形副本类型

		public LingBaoGroupItemVO(TRUMP_GROUP_TYPE groupType, int group = 0, int set = 0)
		{
			this.groupType = groupType;
			// Both numbers are 1-based, so group 2 and set 3 read groupConfig[1][2]; otherwise
			// config stays null. The group and set fields are not filled here.
			if (group > 0 && set > 0)
			{
				config = Singleton<LingBaoGroupMode>.Instance.groupConfig[group - 1][set - 1];
			}
		}

		public uint getFight()
		{
			uint num = 0u;
			TrumpVo trumpVoById = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(this.lingbaoID, groupType);
			// If no main companion is found, the total is 0 even when items are listed.
			if (trumpVoById == null)
			{
				return 0u;
			}
			num += trumpVoById.fight;
			foreach (uint current in this.trumpIDList)
			{
				TrumpVo trumpVoById2 = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(current, groupType);
				num += trumpVoById2.fight;
			}
			return num;
		}

		public LingBaoGroupItemVO clone()
		{
			LingBaoGroupItemVO lingBaoGroupItemVO = new LingBaoGroupItemVO(this.groupType);
			lingBaoGroupItemVO.group = this.group;
			lingBaoGroupItemVO.set = this.set;
			lingBaoGroupItemVO.config = this.config;
			lingBaoGroupItemVO.groupType = this.groupType;
			lingBaoGroupItemVO.lingbaoID = this.lingbaoID;
			// The id list is copied so edits to the clone leave this one unchanged, while config
			// is shared between both.
			lingBaoGroupItemVO.trumpIDList = new List<uint>(this.trumpIDList.ToArray());
			return lingBaoGroupItemVO;
		}
	}
}
