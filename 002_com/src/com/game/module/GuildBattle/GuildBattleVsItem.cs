/*
 * Renders one guild-versus-guild pairing with an optional rank-range title. It colours both names
 * when the player's guild is in the pairing, and SetInfo returns whether it is.
 */
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	public class GuildBattleVsItem : SimpleView
	{
		private UILabel lab_lName;
		private UILabel lab_ltitle;
		private UILabel lab_rName;
		private PGuildWarVsInfo vsVO;

		protected override void Init()
		{
			lab_ltitle = FindInChild<UILabel>("ltitle");
			lab_lName = FindInChild<UILabel>("lName");
			lab_rName = FindInChild<UILabel>("rName");
		}

		public bool SetInfo(PGuildWarVsInfo vo)
		{
			vsVO = vo;
			// The title is empty when posMax is 0, "(3)" when posMin and posMax are both 3, and
			// "(3-4)" for 3 and 4.
			lab_ltitle.text = vo.posMax == 0 ? string.Empty : "(" + vo.posMin + (vo.posMin == vo.posMax ? ")" : "-" + vo.posMax + ")");

			// A guildId of 0 never counts, so a player without a guild gets white names even if a
			// side also has id 0.
			bool isSelf = MeVo.instance.guildId != 0 && (MeVo.instance.guildId == vo.guildIdA || MeVo.instance.guildId == vo.guildIdB);
			string lName = GetGuildName(vo.guildNameA);
			string rName = GetGuildName(vo.guildNameB);
			lab_lName.text = lName;
			lab_rName.text = rName;
			if (isSelf)
			{
				// The player's guild is blue and the opponent red, whichever side the player's
				// guild sits on.
				if (MeVo.instance.guildId == vo.guildIdA)
				{
					lab_lName.color = ColorConst.BLUE_COLOR;
					lab_rName.color = ColorConst.RED_COLOR;
				}
				else
				{
					lab_lName.color = ColorConst.RED_COLOR;
					lab_rName.color = ColorConst.BLUE_COLOR;
				}
			}
			else
			{
				lab_lName.color = lab_rName.color = ColorConst.WHITE_COLOR;
			}

			return isSelf;
		}

		private string GetGuildName(string guildName)
		{
			// A null or empty name is replaced by a fallback text from the language table.
			return string.IsNullOrEmpty(guildName) ? LanguageManager.GetWord("GuildBattleVsItem_100") : guildName;
		}
	}
}
