/*
 * Shows the stronghold map of a guild war: both guild names and scores, plus one flag per
 * stronghold that can be clicked to try to occupy it. Opening asks GuildBattleControl for foothold
 * info. GuildBattleMode then raises code 1006 with the full list, 1007 with a single stronghold
 * change and 1008 with new scores. Flags are redrawn through ChangeFoothold, and stronghold state
 * is read from GuildBattleMode.Strongholds, keyed by type on click and by id on updates.
 */
using com.game.data;
using com.game.manager;
using com.game.module.GuildBattle.view;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	public class GuildStrongholdView : BaseView<GuildStrongholdView>
	{
		public GuildStrongholdView()
		{
		}

		public override string url
		{
			get
			{
				return "UI/GuildBattle/GuildStronghold.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopLayer;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		public override int panelID
		{
			get
			{
                // Also passed as the rules window id when the rule widget is clicked.
                return 87;
			}
		}
       
		private UILabel lab_lName;
		private UILabel lab_rName;
		private UILabel lab_lfen;
		private UILabel lab_rfen;

		Button[] foots;

		protected override void Init()
		{
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
			{
				CloseView();
			};
			lab_lName = FindInChild<UILabel>("lName");
			lab_rName = FindInChild<UILabel>("rName");
			lab_lfen = FindInChild<UILabel>("ljf");
			lab_rfen = FindInChild<UILabel>("rjf");

			this.FindInChild<UIWidgetContainer>("rule").onClick = delegate
			{
				RulesView.instance.ShowWindow(panelID);
			};
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<GuildBattleControl>.Instance.GetFootInfo();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildBattleMode>.Instance.dataUpdated += dataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildBattleMode>.Instance.dataUpdated -= dataUpdated;
		}

		void dataUpdated(object sender, int code)
		{
			if (code == 1006)
			{
				GuildWarFootholdMsg_55_14 info = Singleton<GuildBattleMode>.Instance.FootholdInfo;
				lab_lName.text = info.myGuildName;
				lab_rName.text = info.youGuildName;
				lab_lfen.text = "+ " + info.myGuildScore;
				lab_rfen.text = "+ " + info.youGuildScore;

				// Buttons are found by the stronghold type used as the child name. Each click
				// closure captures its own fVO because fVO is declared inside the loop.
				foots = new Button[info.info.Count];
				for (int i = 0; i < foots.Length; i++)
				{
					PGuildWarFoothold fVO = info.info[i];
					foots[i] = FindInChild<Button>(fVO.type.ToString());
					foots[i].onClick = delegate(GameObject obj)
					{
						OnFootholdClick(fVO.type);
					};
					ChangeFoothold(fVO);
				}
			}
			else if (code == 1007)
			{
				GuildWarFootholdUpdateMsg_55_16 info = Singleton<GuildBattleMode>.Instance.updatefoot;
				// Copies the new state, occupation flag and role count into the record from
				// Strongholds before redrawing.
				var str = Singleton<GuildBattleMode>.Instance.Strongholds[(byte)info.id];
				str.state = info.state;
				str.isOccupy = info.isOccupy;
				str.roleNum = info.roleNum;
				ChangeFoothold(str);
			}
			else if (code == 1008)
			{
				lab_lfen.text = "+ " + Singleton<GuildBattleMode>.Instance.updateScore.myGuildScore;
				lab_rfen.text = "+ " + Singleton<GuildBattleMode>.Instance.updateScore.youGuildScore;
			}
		}

		void ChangeFoothold(PGuildWarFoothold str)
		{
			UISprite img = FindInChild<UISprite>(str.type.ToString());
			// State 0 shows "qizhi_2"; any other state shows "qizhi_1" when occupied and "qizhi"
			// when free.
			if (str.state == 0)
				img.spriteName = "qizhi_2";
			else if (str.isOccupy)
				img.spriteName = "qizhi_1";
			else
				img.spriteName = "qizhi";

			// The pk marker is visible only in state 2.
			FindChild(str.type + "/pk").SetActive(str.state == 2);
			FindInChild<UILabel>(str.type + "/lab_roleNum").text = string.Format(LanguageManager.GetWord("GuildStrongholdView_100"), str.roleNum);
			// Assigned with =, so each redraw replaces the previous handler; it opens the info
			// view by stronghold id.
			FindInChild<Button>(str.type + "/btn_help").onClick = delegate(GameObject go)
			{
				Singleton<GuildStrongholdInfoView>.Instance.OpenView(str.id);
			};
		}

		void OnFootholdClick(byte type)
		{
			var str = Singleton<GuildBattleMode>.Instance.Strongholds[type];
			// An occupied stronghold only shows a message. Otherwise a prompt shows its score, and
			// only OK sends OccupyFoothold.
			if (str.isOccupy)
			{
				MessageManager.Show(LanguageManager.GetWord("GuildStrongholdView_200"));
				return;
			}

			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildStrongholdView_300"), str.score), "OK_CANCEL", delegate
			{
				Singleton<GuildBattleControl>.Instance.OccupyFoothold(str.id);
			}, NGUIText.Alignment.Automatic);
		}
	}

}
