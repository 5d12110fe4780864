/*
 * Role data tied to a master PlayerVo and PlayerDisplay, with a trumpId, skill id and fight value.
 * SysTrump is fetched from BaseDataMgr once, on first read, and is not refreshed if trumpId later
 * changes.
 */
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using com.game.consts;

namespace com.game.vo
{
	public class TrumptVo : BaseRoleVo
	{
		public uint trumpId;

		private SysTrumpVo _sysTrump;

        public uint SkillId;

		public uint fight;

		public PlayerVo MasterVo;

		public PlayerDisplay MasterDisplay;

		public SysTrumpVo SysTrump
		{
			get
			{
				if (_sysTrump == null)
				{
					_sysTrump = BaseDataMgr.instance.GetSysTrump(trumpId);
				}
				return _sysTrump;
			}
		}
	}
}
