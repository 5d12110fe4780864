/*
 * Overlay shown during guild-war battles that keeps the stronghold score panel and a one-second
 * countdown current, and points the camera at a living teammate when the player dies. TryOpen,
 * given the battle view, opens it only on guild-war maps and sets up the stop button and chat. On
 * subtype 7 it reports ready; on subtype 8 the promotion panel is shown and StopGame offers to
 * quit the foothold. GuildBattleMode codes 1008 and 1011 refresh the panel, and 1012 starts the
 * quit countdown. While NeedWaiting is set, the UI camera and map input stay off from open until
 * close.
 */
using Assets.Scripts.com.game.consts;
using com.game.Public.Confirm;
using com.game.manager;
using Com.Game.Module.Chat;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	public class GuildWarTipsView : BaseView<GuildWarTipsView>, BattleViewNode, IView
	{
		public GuildWarTipsView()
		{
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		private UILabel labChange;
		private UILabel labDesc;
		private UILabel labLNum;
		private UILabel labRNum;
		private UILabel labLScore;
		private UILabel labRScore;
		private GameObject promotion;

		/// <summary>
		/// True only on subtype 8 maps; the promotion panel is shown only then.
		/// </summary>
		private bool show;
		/// <summary>
		/// Seconds left on the countdown label; Update ticks it down and does nothing at 0.
		/// </summary>
		private int time;
		/// <summary>
		/// Set by code 1012; a quit countdown ends without a camera change, and RoleDead ignores
		/// deaths from then on.
		/// </summary>
		private bool quit;
		/// <summary>
		/// Time.time after which the next tick may happen; 0 makes the next Update tick at once.
		/// </summary>
		private float changeTime;

		protected override void Init()
		{
			labChange = FindInChild<UILabel>("change");

			promotion = FindChild("promotion");
			labDesc = FindInChild<UILabel>("promotion/desc");
			labLNum = FindInChild<UILabel>("promotion/lNum");
			labRNum = FindInChild<UILabel>("promotion/rNum");
			labLScore = FindInChild<UILabel>("promotion/ljf");
			labRScore = FindInChild<UILabel>("promotion/rjf");
		}

		protected override void HandleAfterOpenView()
		{
			show = AppMap.Instance.mapParser.MapVo.subtype == 8;
			NGUITools.SetActive(labChange, false);
			promotion.SetActive(false);
			time = 0;
			changeTime = 0;
			quit = false;

			// Fills the panel at once from data already held instead of waiting for the next score
			// code.
			if (show && Singleton<GuildBattleMode>.Instance.FootholdInfo!=null)
			{
				dataUpdated(null, 1008);
			}
			if (Singleton<GuildBattleMode>.Instance.NeedWaiting)
			{
				Singleton<MapControl>.Instance.doUICamera(false);
				MapMode.DisableInput = true;
			}
		}

		protected override void HandleBeforeCloseView()
		{
			// Restores NeedWaiting, the UI camera and input only when the view was actually open.
			if (!IsOpened) return;

			Singleton<GuildBattleMode>.Instance.NeedWaiting = false;
			Singleton<MapControl>.Instance.doUICamera(true);
			MapMode.DisableInput = false;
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
			if (code == 1011 || code == 1008)
			{
				promotion.SetActive(show);

				var vo = Singleton<GuildBattleMode>.Instance.FootholdScore;
				var svo = Singleton<GuildBattleMode>.Instance.updateScore;

				if (vo != null)
				{
					labDesc.text = "[03cc04]" + (vo.isOccupy ? LanguageManager.GetWord("GuildWarTipsView_100") : LanguageManager.GetWord("GuildWarTipsView_200")) + LanguageManager.GetWord("GuildWarTipsView_300") + vo.score + LanguageManager.GetWord("GuildWarTipsView_400");
					labLNum.text = vo.friendNum.ToString();
					labRNum.text = vo.enemyNum.ToString();

					// Shows a message when the occupation state differs from the stored one. It
					// also shows one on a first occupation with the player alone, no enemies and
					// no earlier score (friendNum 1, enemyNum 0, oldScore 0). Both values are then
					// stored for the next comparison.
					if (vo.isOccupy == !Singleton<GuildBattleControl>.Instance.isOccup ||
						(vo.isOccupy && vo.enemyNum == 0 && vo.friendNum == 1 && Singleton<GuildBattleControl>.Instance.oldScore == 0))
					{
						MessageManager.Show(LanguageManager.GetWord("GuildWarTipsView_500"));
					}

					Singleton<GuildBattleControl>.Instance.isOccup = vo.isOccupy;
					Singleton<GuildBattleControl>.Instance.oldScore = vo.score;
				}

				// The latest score update takes priority; without one, the scores come from the
				// initial foothold info.
				if (svo != null)
				{
					labLScore.text = "+ " + svo.myGuildScore;
					labRScore.text = "+ " + svo.youGuildScore;
				}
				else if (Singleton<GuildBattleMode>.Instance.FootholdInfo != null)
				{
					labLScore.text = "+ " + Singleton<GuildBattleMode>.Instance.FootholdInfo.myGuildScore;
					labRScore.text = "+ " + Singleton<GuildBattleMode>.Instance.FootholdInfo.youGuildScore;
				}
			}
			else if (code == 1012)
			{
				quit = true;
				time = Singleton<GuildBattleMode>.Instance.QuitTime;
			}
		}

		public override void Update()
		{
			// Starting from 3, the label shows 2, 1 and 0 one second apart. At 0, a non-quit
			// countdown hides the label and retargets the camera.
			if (time>0 && Time.time > changeTime)
			{
				changeTime = Time.time + 1;
				time--;
				NGUITools.SetActive(labChange, true);
				labChange.text = time + (quit ? LanguageManager.GetWord("GuildWarTipsView_600") : LanguageManager.GetWord("TeamCopyTipsView_100"));
				
				if (time == 0 && !quit)
				{
					NGUITools.SetActive(labChange, false);
					ChangeCameraTarget();
				}
			}
		}

		void ChangeCameraTarget()
		{
			Transform tran = AppMap.Instance.me.GoBase.transform;
			// A dead player follows the first living teammate of the same camp; with none found,
			// or while alive, the camera stays on the player.
			if (MeVo.instance.CurHp == 0)
			{
				tran = GetTeammateTransform();
			}
			if (tran == null)
			{
				tran = AppMap.Instance.me.GoBase.transform;
			}
			Singleton<MapControl>.Instance.MyCamera.MeTransform = tran;
		}

		Transform GetTeammateTransform()
		{
			foreach (PlayerDisplay player in AppMap.Instance.playerList)
			{
				var vo = player.GetMeVoByType<PlayerVo>();
				// Skips the player, other camps and dead players; the first match in playerList
				// order wins.
				if (vo.Id != MeVo.instance.Id && vo.fightCamp == MeVo.instance.fightCamp && vo.CurHp>0)
				{
					return player.GoBase.transform;
				}
			}
			return null;
		}

		public void RoleDead(ulong roleId, Transform transform)
		{
			// Acts only when the dead role is the one the camera follows and a living teammate
			// exists. The player's own death starts a 4-second countdown before switching; a
			// followed teammate's death switches at once.
			if (quit) return;
			if (Singleton<MapControl>.Instance.MyCamera.MeTransform != transform) return;
			if (GetTeammateTransform() == null) return;

			if (roleId == MeVo.instance.Id)
			{
				time = 4;
				changeTime = 0;
			}
			else
			{
				ChangeCameraTarget();
			}
		}

		public bool StopGame()
		{
			var subtype = AppMap.Instance.mapParser.MapVo.subtype;

			// Only subtype 8 maps show the one-button prompt whose callback quits the foothold;
			// the return value reports whether the prompt was shown.
			if (subtype == 8)
			{
				ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GuildWarTipsView_700"), "SELECT_ONE", delegate
				{
					Singleton<GuildBattleControl>.Instance.QuitFoothold();
				}, LanguageManager.GetWord("BattleView_800"), null, LanguageManager.GetWord("BattleView_900"));
				return true;
			}
			return false;
		}

		public bool TryOpen(com.game.module.battle.BattleView battle)
		{
			if (Singleton<GuildBattleMode>.Instance.IsGuildWarMap())
			{
				battle.OpenTopView();
				battle._btnStop.SetActive(AppMap.Instance.mapParser.MapVo.subtype == 8);
				// When the stop button is hidden, the half-entrust button moves to a fixed
				// position.
				if (!battle._btnStop.gameObject.activeSelf)
				{
					battle.HalfEntrustBtn.transform.localPosition = new Vector3(29, 4.5f, 0);
				}

				if (AppMap.Instance.mapParser.MapVo.subtype == 7)
				{
					Singleton<GuildBattleControl>.Instance.ImReady();
				}

				OpenView();
				Singleton<ChatSmallView>.Instance.OpenView(battle.smallChatParent, ChatSmallViewType.guildWar);
				return true;
			}
			// On any other map the view is closed and false is returned.
			CloseView();
			return false;
		}
	}
}
