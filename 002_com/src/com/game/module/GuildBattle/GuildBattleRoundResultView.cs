/*
 * Shows the outcome of one guild-war stronghold round: score, kills, deaths, a win or loss sprite
 * and the dropped goods. It leaves the instance when a ten-second countdown runs out or the back
 * button is pressed. OpenWindow stores the server message before opening, HandleAfterOpenView
 * fills the labels and builds one cell per good, and Update ticks the countdown once per second.
 * Leaving goes through BackOnClick, which either quits the copy or revives a dead player, then
 * closes the view.
 */
using com.game.data;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.module.test;
using Proto;
using com.game.vo;
using UnityEngine;
namespace com.game.module.GuildBattle
{
	class GuildBattleRoundResultView : BaseView<GuildBattleRoundResultView>
	{
		public GuildBattleRoundResultView()
		{
		}

		public override string url
		{
			get
			{
				return "UI/GuildBattle/GuildBattleRoundResult.assetbundle";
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
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		UILabel labScore;
		UILabel labKillnum;
		UILabel labDeathnum;
		UILabel labCountdown;
		UISprite sprResult;
		UIGrid grid;
		UIScrollView scrollView;

		Button btnBack;
		private GameObject baseItemObj;

		/// <summary>
		/// Set by OpenWindow and read by HandleAfterOpenView and addDropGoods, so it must be set
		/// before the view opens.
		/// </summary>
		private GuildWarFootholdResultMsg_55_25 message;
		private int countdown;
		private float lasttime;

		protected override void Init()
		{
			btnBack = FindInChild<Button>("btn_back");
			labScore = FindInChild<UILabel>("awardItems/score");
			labKillnum = FindInChild<UILabel>("awardItems/killnum");
			labDeathnum = FindInChild<UILabel>("awardItems/deathnum");
			labCountdown = FindInChild<UILabel>("countdown");
			sprResult = FindInChild<UISprite>("fail");
			grid = FindInChild<UIGrid>("awardItems/drogScrollView/grid");
			scrollView = FindInChild<UIScrollView>("awardItems/drogScrollView");
			baseItemObj = FindChild("awardItems/drogScrollView/1");

			btnBack.onClick = BackOnClick;
		}

		public override void Update()
		{
			// Ticks once a whole second has passed since lasttime. When the count reaches 0 the
			// view leaves as if back were pressed, and the countdown > 0 check keeps it from
			// firing again.
			if (countdown > 0 && Time.time - lasttime >= 1)
			{
				countdown--;
				SetCountdown();
				lasttime = Time.time;

				if (countdown == 0)
				{
					BackOnClick(null);
				}
			}
		}

		void SetCountdown()
		{
			labCountdown.text = string.Format(LanguageManager.GetWord("GuildBattleMode_Countdown"), countdown);
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Reset on every open so a reopened view restarts the ten seconds instead of staying
			// at 0.
			countdown = 10;
			lasttime = Time.time;
			labScore.text = message.score.ToString();
			labDeathnum.text = message.dead.ToString();
			labKillnum.text = message.kill.ToString();
			sprResult.spriteName = message.isWin ? "tiaozhanchenggong" : "tiaozhanshibai";
			SetCountdown();
			addDropGoods();
		}

		public void OpenWindow(GuildWarFootholdResultMsg_55_25 msg)
		{
			message = msg;
			OpenView();
		}

		private void addDropGoods()
		{
			for (int i = 0; i < message.goods.Count; i++)
			{
				var tmpk = message.goods[i].key;
				var tmpv = message.goods[i].val;
				// Each cell copies the "1" template, is named after the goods key, and shows the
				// value of the pair as its count.
				GameObject tmpObj = GameObject.Instantiate(baseItemObj) as GameObject;
				tmpObj.SetActive(true);
				tmpObj.transform.parent = grid.gameObject.transform;
				tmpObj.transform.localPosition = Vector3.zero;
				tmpObj.transform.localScale = Vector3.one;
				tmpObj.name = tmpk.ToString();
				ItemContainer itemContainer = tmpObj.AddMissingComponent<ItemContainer>().initContainer();
				itemContainer.setGoods(tmpk, 0, true);
				itemContainer.setItemCount(tmpv);
				itemContainer.updateGoodsSprite();
			}

			var panel = FindInChild<UIPanel>("awardItems/drogScrollView");
			grid.Reposition();
			scrollView.ResetPosition();

			// If the cells take less than the clip width, the grid shifts right by half the free
			// space; with a 600-wide clip and 3 cells of height 100 it moves by 150. The cell size
			// used here is cellHeight.
			if (grid.cellHeight * grid.transform.childCount < panel.finalClipRegion.z)
			{
				grid.transform.localPosition = new Vector3((panel.finalClipRegion.z - grid.cellHeight * grid.transform.childCount) / 2.0f, 0);
			}
		}

		private void BackOnClick(GameObject go)
		{
			// A living player asks to quit the copy; a dead one goes through ReviveReturnCity
			// instead.
			if (MeVo.instance.CurHp > 0)
			{
				Singleton<CopyMode>.Instance.ApplyQuitCopy();
			}
			else
			{
				ReviveReturnCity();
			}

			CloseView();
		}

		public void ReviveReturnCity()
		{
			// Stops everything in the controller's ContCutMgr before calling ReLife.
			AppMap.Instance.me.Controller.ContCutMgr.StopAll();
			Singleton<RoleMode>.Instance.ReLife(3);
		}
	}
}
