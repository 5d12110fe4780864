/*
 * Fills one row of the guild-war score ranking with rank number, score and guild name from a
 * PGuildWarScoreRank; Init must run first so all three labels are bound.
 */
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	public class GuildBattleRankItem : SimpleView
	{
		private UILabel lab_id;
		private UILabel lab_score;
		private UILabel lab_guildName;
		private PGuildWarScoreRank rankVO;

		protected override void Init()
		{
			lab_id = FindInChild<UILabel>("lab_id");
			lab_score = FindInChild<UILabel>("lab_score");
			lab_guildName = FindInChild<UILabel>("lab_guildName");
		}

		public void SetInfo(PGuildWarScoreRank vo)
		{
			rankVO = vo;
			lab_id.text = vo.rank.ToString();

			lab_score.text = vo.score.ToString();
			lab_guildName.text = vo.name;
		}
	}
}
