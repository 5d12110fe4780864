/*
 * Wraps one companion normal skill and reads its config row lazily by id. Values scale with level,
 * except for pet skills, which use config values as they are.
 */
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
	public class TrumpNormalSkillVo
	{

		public uint id;
		public bool isPetSkill = false;

		private uint _lv;
		private SysSkillBaseVo _skillInfo;
		public bool isOpen = false;


		public SysSkillBaseVo skillInfo
		{
			get
			{
				if (_skillInfo == null) {
					_skillInfo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
				}
				return _skillInfo;
			}

		}

		public int attrType
		{
			get
			{
				return skillInfo.key;
			}
		}

		public int attrValue
		{
			get
			{
				// A non-pet skill with data_fixed 30 at level 4 gives 120.
				return isPetSkill ? valueBase : (int)(valueBase * lv);
			}
		}

		public uint beiley
		{
			get
			{
				return (uint)skillInfo.beiley * lv;
			}
		}

		public int valueBase
		{
			get
			{
				return skillInfo.data_fixed;
			}
		}

		public uint lv
		{
			get
			{
				// For pet skills, the assigned level is ignored and skill_lvl from config is used.
				return (uint)(isPetSkill ? skillInfo.skill_lvl : (int)_lv);
			}
			set
			{
				_lv = value;
			}
		}
	}
}
