/*
 * Renders one joinable team in the guild-war team list: name, level, job name and member count as
 * "num/max". Pressing its button joins that team. SetInfo must run before any click, because
 * OnJoinClick reads the stored team info.
 */
using Assets.Scripts.com.game.consts;
using com.game.manager;
using Com.Game.Module.TeamCopy;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	public class GuildBattleTeamItem : SimpleView
	{
		private UILabel lab_name;
		private UILabel lab_lvl;
		private UILabel lab_career;
		private UILabel lab_num;
		private Button btn_join;
		private PGuildWarTeamInfo _info;

		protected override void Init()
		{
			lab_name = FindInChild<UILabel>("lab_name");
			lab_lvl = FindInChild<UILabel>("lab_lvl");
			lab_career = FindInChild<UILabel>("lab_career");
			lab_num = FindInChild<UILabel>("lab_num");
			btn_join = FindInChild<Button>("btn_join");

			btn_join.onClick = OnJoinClick;
		}

		public void SetInfo(PGuildWarTeamInfo info)
		{
			_info = info;
			lab_name.text = info.name;
			lab_lvl.text = "Lv." + info.lvl;
			lab_career.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)info.job);
			lab_num.text = info.num + "/" + info.max;
		}

		private void OnJoinClick(GameObject go)
		{
			// The id passed with the acceptance is 40009 by default and 40010 when
			// GuildBattleMode.Type is 2.
			uint id = 40009;
			if (GuildBattleMode.Type == 2)
			{
				id = 40010;
			}
			Singleton<TeamCopyMode>.Instance.AgreeInvite(_info.teamId, id);
		}
	}
}
