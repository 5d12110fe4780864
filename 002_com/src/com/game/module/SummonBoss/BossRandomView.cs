/*
 * Drives the random boss panel: a left list with one entry per boss, and a right side that shows
 * either a betting panel over five boss slots or the current boss model with its HP, countdown and
 * entry button, plus win and fail reward slots. Init looks up the UI nodes and wires the callbacks
 * once. On open, the view hides itself behind the waiting view and builds the left list, and it
 * becomes visible only when SetRightUIData runs after BossRandomMode raises code 4. All data is
 * read from the BossRandomMode singleton, whose dataUpdated codes 1 to 5 pick which part is
 * refreshed. Bets and reward claims go back through that singleton, and the boss countdown re-arms
 * itself every second through a vp_Timer handle that Destroy cancels.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.SummonBoss;

using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.game.module.map;

namespace Com.Game.Module.SummonBoss
{
	/// <summary>
	/// The base class is parameterised with this type, and other code here reaches the view through
	/// Singleton&lt;T&gt;.Instance in the same way as the other views it opens.
	/// </summary>
	public class BossRandomView : BaseView<BossRandomView>
	{
		#region 模块UI定义
		
		private GameObject leftobj;
		private GameObject btnlistobj;
		private GameObject bossobj;
		private GameObject guessobj;
		private GameObject isGuessOk;
		private GameObject leftItem;	

		private GameObject reward_winItem;
		private GameObject reward_failItem;	
		private GameObject reward_winObj;
		private GameObject reward_failObj;		
		private GameObject winEffect;
		private GameObject failEffect;
		private ItemContainer winItem;
		private ItemContainer failItem;

		private UILabel lbl_wintxt;
		private UILabel lbl_failtxt;
		private UILabel lbl_rewardWin;
		private UILabel lbl_rewardFail;
		private UILabel lbl_winDesc;
		private UILabel lbl_failDesc;

		private GameObject guessingObj;
		private GameObject guessendObj;
		private GameObject rightTxtObj;
		private GameObject rightTitleObj;

		private UIGrid leftGrid;
		private TweenPlay tplay;
		private bool isTweenShow = false;

		// 押注猜测
		private Button btn_back;
		private Button btn_next;
		private Button btn_guessNum;
		private Button btn_buy;
		private Button btn_GetFail;
		private Button btn_GetWin;
		private UILabel lbl_guessNum;
		private UILabel lbl_money;

		// BOSS发现
		private Button btn_into;
		private Button btn_history;
		private UILabel lbl_bossState;

		private UISlider hp_progress;
		private UILabel bossName;
		private UILabel progress_value;

		private Button[] btnlist = new Button[4];
		
		/// <summary>
		/// Keeps the last cost computed by SetMoney as text, so the purchase confirmation in
		/// GuessingBuy shows the same figure as lbl_money; it starts at "0" until a multiplier or
		/// selection change recomputes it.
		/// </summary>
		private string linshi = "0";
		/// <summary>
		/// Shared by every UpdateBossTime reschedule, so one Cancel in Destroy stops the whole
		/// countdown chain.
		/// </summary>
		private vp_Timer.Handle vp_timeh = new vp_Timer.Handle();

		#endregion

		public PCustomDataType.PRandomBoss randomBossInfo;
		public List<PCustomDataType.PRandomBoss> list_ranBoss;
		public RightInfo rightInfo;

		private GameObject bossPoint1;
		private GameObject bossPoint2;
		private GameObject bossPoint3;
		private GameObject bossPoint4;
		private GameObject bossPoint5;
		private GameObject bossItem;
		private GameObject[] bossPoints;
		
		private GameObject[] leftItems;

		private UILabel rightTopTxt;		

		private MonsterDisplay MonModel;
		private GameObject modelBg;
		/// <summary>
		/// Seconds left on the boss countdown; because it is unsigned, UpdateBossTime checks for a
		/// value above zero before decrementing so it never wraps.
		/// </summary>
		private uint time_end;


		#region override
		public override string url
		{
			get
			{
				return "UI/SummonBoss/BossRandomView.assetbundle";
			}
		}

		public override int panelID
		{
			get
			{
				return (int)PanelConst.NUM_Boss;
			}

		}


		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}

		}


		/// <summary>
		/// Returning true asks the base view to destroy this panel on close rather than keep it, so
		/// Init and the clones it creates are rebuilt on the next open.
		/// </summary>
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Runs once when the panel is built. It caches every UI node by hierarchy path and hooks
		/// the button callbacks; the later refresh methods assume these fields are already set.
		/// </summary>
		protected override void Init ()
		{
			FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
				CloseView();
			};

			leftobj = FindChild("left/ScrolView/grid");
			leftItem = FindChild("left/ScrolView/grid/btnItem");
			leftGrid = FindInChild<UIGrid>("left/ScrolView/grid");

			// BOSS竞猜
			guessingObj = FindChild("right/bottom/guessing");
			btn_guessNum = FindInChild<Button>("right/bottom/guessing/guessNum/btn_multiple");
			lbl_guessNum = FindInChild<UILabel>("right/bottom/guessing/guessNum/btn_multiple/label");
			lbl_money = FindInChild<UILabel>("right/bottom/guessing/lblxiaohao/num");
			tplay = FindInChild<TweenPlay>("right/bottom/guessing/guessNum/btn_multiple");

			btn_buy = FindInChild<Button>("right/bottom/guessing/btn_buy");
			btn_buy.onClick = GuessingBuy;
			
			btn_back = FindInChild<Button>("right/bottom/guessing/guessNum/btn_left");
			btn_back.onClick += SetGuessBackNum;
			
			btn_next = FindInChild<Button>("right/bottom/guessing/guessNum/btn_right");
			btn_next.onClick += SetGuessNextNum;


			//BOSS发现			
			guessendObj = FindChild("right/bottom/guessend");
			btn_into = FindInChild<Button>("right/bottom/guessend/btn_into");
			btn_into.onClick = IntoBossMap;
			lbl_bossState = FindInChild<UILabel>("right/bottom/guessend/boss_state");
			btn_history = FindInChild<Button>("right/bottom/guessend/btn_history");
			btn_history.onClick = openHistoryView;

			//奖励
			lbl_wintxt = FindInChild<UILabel>("right/reward/lbl_wintxt");			
			reward_winItem = FindChild("right/reward/lbl_wintxt/reward_win");
			winItem = NGUITools.AddMissingComponent<ItemContainer>(reward_winItem);
			winItem.initContainer();
			lbl_winDesc = FindInChild<UILabel>("right/reward/lbl_wintxt/reward_desc");	
			btn_GetWin = FindInChild<Button>("right/reward/lbl_wintxt/reward_win");
			reward_winObj = FindChild("right/reward/lbl_wintxt/rewardimg");			
			lbl_rewardWin = FindInChild<UILabel>("right/reward/lbl_wintxt/rewardimg/Label");
			winEffect = FindChild("right/reward/lbl_wintxt/reward_win/effect");

			lbl_failtxt = FindInChild<UILabel>("right/reward/lbl_failtxt");
			reward_failItem = FindChild("right/reward/lbl_failtxt/reward_fail");
			failItem = NGUITools.AddMissingComponent<ItemContainer>(reward_failItem);
			failItem.initContainer();
			lbl_failDesc = FindInChild<UILabel>("right/reward/lbl_failtxt/reward_desc");
			btn_GetFail = FindInChild<Button>("right/reward/lbl_failtxt/reward_fail");
			reward_failObj = FindChild("right/reward/lbl_failtxt/rewardimg");
			lbl_rewardFail = FindInChild<UILabel>("right/reward/lbl_failtxt/rewardimg/Label");
			failEffect = FindChild("right/reward/lbl_failtxt/reward_fail/effect");

			//BOSS界面
			bossobj = FindChild("right/bossinfo");
			modelBg = FindChild("right/bossinfo/juesebg");
			hp_progress = FindInChild<UISlider>("right/bossinfo/hp_progress");
			progress_value = FindInChild<UILabel>("right/bossinfo/hp_progress/progress_value");
			bossName = FindInChild<UILabel>("right/bossinfo/bossname");
			isGuessOk = FindChild("right/bossinfo/isOKsprite");

			//竞猜界面
			guessobj = FindChild("right/guessinfo");
			bossPoint1 = FindChild("right/guessinfo/1");
			bossPoint2 = FindChild("right/guessinfo/2");
			bossPoint3 = FindChild("right/guessinfo/3");
			bossPoint4 = FindChild("right/guessinfo/4");
			bossPoint5 = FindChild("right/guessinfo/5");
			bossItem = FindChild("right/guessinfo/bossItem");
			bossPoints = new GameObject[]{ bossPoint1, bossPoint2, bossPoint3, bossPoint4, bossPoint5 };
			// Puts one clone of the bossItem template under each of the five anchor points at 85%
			// scale; SetBossGuessData later finds each clone by the Unity-generated name
			// "bossItem(Clone)".
			for (int i = 0; i < bossPoints.Length; i++)
			{
				GameObject obj = NGUITools.AddChild(bossPoints[i], bossItem);
				obj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
			}
			// The template is hidden only after cloning, so the clones, which copy its active
			// state, are created active.
			bossItem.SetActive(false);
			// BOSS发现后的title
			rightTxtObj = FindChild("right/top/bosstitle");
			rightTopTxt = FindInChild<UILabel>("right/top/bosstitle");
			// 猜测BOSS的title
			rightTitleObj = FindChild("right/top/right_title");
			
			FindInChild<UIWidgetContainer>("title_bg/rule").onClick = delegate(GameObject go) {
				RulesView.instance.ShowWindow(this.panelID);
			};
		}

		protected override void HandleAfterOpenView ()
		{
			// The panel stays hidden, with the waiting view on top, until SetRightUIData has the
			// right-hand data and reactivates it.
			gameObject.SetActive(false);
			Singleton<WaitingView>.Instance.OpenView();
			// Only the left list is built here; the right side waits for BossRandomMode to raise
			// code 4.
			UpdateRandomBossInfo();
		}

		public override void OpenView ()
		{
			base.OpenView();
		}
		
		#endregion


		#region Left--猜测BOSS
		

		/// <summary>
		/// 设置左侧Items的默认数据
		/// </summary>
		public void SetLeftItemsData()
		{
			// A null or empty list leaves the left column untouched, and the template item stays
			// visible in that case.
			if (list_ranBoss == null || list_ranBoss.Count <= 0)
			{
				return;
			}
			// Indexed in list order so that UpdateLeftItemData can find an entry as leftItems[id -
			// 1].
			leftItems = new GameObject[list_ranBoss.Count];

			for (int i = 0; i < list_ranBoss.Count; i++)
			{
				GameObject leftButtonItem = NGUITools.AddChild(leftobj, leftItem);
				leftButtonItem.name = list_ranBoss[i].id.ToString();
				leftItems[i] = leftButtonItem;

				// Each BossLeftItem wraps its clone only while filling it; no reference is kept,
				// and later refreshes wrap the same GameObject again.
				BossLeftItem item = new BossLeftItem(leftButtonItem, list_ranBoss[i]);
				item.InitItemData(false);
			}
			leftGrid.Reposition();
			// The template is hidden after Reposition, leaving only the clones in the grid.
			leftItem.SetActive(false);
		}

		/// <summary>
		/// 更新左侧单个Item数据
		/// </summary>
		private void UpdateLeftItemData()
		{
			// Refreshes a single left entry from the mode's leftRandombossinfo. It relies on ids
			// starting at 1 in list order; for example, id 3 updates leftItems[2].
			PCustomDataType.PRandomBoss info = Singleton<BossRandomMode>.Instance.leftRandombossinfo;
			if (info != null)
			{
				BossLeftItem item = new BossLeftItem(leftItems[info.id - 1], info);
				item.InitItemData(true);
			}
		}
		# endregion

		#region Right-预览BOSS界面
		/// <summary>
		/// 加载BOSS动作
		/// </summary>
		/// <param name="monsterVo"></param>
		private void loadMonsterMode(MonsterVo monsterVo)
		{
			// Any previous preview model is disposed first, so switching bosses never leaves two
			// models under the container.
			if (MonModel != null)
			{
				MonModel.Dispose();
				MonModel = null;
			}

			if (MonModel == null)
			{
				// The callback is attached before CreateMonster so that it is already in place
				// when the asynchronous model load finishes.
				monsterVo.ModelLoadCallBack = delegate(BaseDisplay dp)
				{
					LoadMonsterCallback(dp, monsterVo);
				};
				
				MonModel = MonsterDisplay.CreateMonster(monsterVo);
				// The root is parented under the background at once; LoadMonsterCallback later
				// moves the loaded display into the model container.
				MonModel.GoBase.transform.parent = modelBg.transform;
			}
		}

		/// <summary>
		/// 怪物加载后的处理
		/// </summary>
		/// <param name="display"></param>
		/// <param name="monsterVo"></param>
		private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
		{

			// The load can finish after the panel has closed; in that case the display is disposed
			// instead of being attached to a view that no longer exists.
			if ( !IsOpened)
			{
				display.Dispose();
				return;
			}
			SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
			
			display.GoBase.transform.parent = FindChild("right/bossinfo/modelContianer").transform;
			NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
			display.GoBase.transform.localPosition = Vector3.zero;
			// The configured model_radio becomes the per-axis scale, because 100 × 0.01 cancels
			// out; for example, model_radio 150 gives a scale of (150, 150, 150).
			display.GoBase.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f) * vo.model_radio * 0.01f;
			display.ChangeDire((int)Direction2D.Down);

			// Removing the AI controller keeps the preview model still and facing down instead of
			// letting monster AI move it.
			MonsterAiController animate = display.Controller.gameObject.GetComponent<MonsterAiController>();
			if (null != animate)
				GameObject.Destroy(animate);
		}


		/// <summary>
		/// 销毁模型
		/// </summary>
		public override void Destroy()
		{
			// The countdown is cancelled before the base teardown so that UpdateBossTime cannot
			// fire against destroyed labels.
			vp_timeh.Cancel();
			base.Destroy();
			
			if (MonModel != null)
			{
				MonModel.Dispose();
				MonModel = null;
			}
		}
		#endregion

		#region Right-竞猜或者结束时界面操作
		
		/// <summary>
		/// 设置右侧模块UI数据
		/// </summary>
		public void SetRightUIData()
		{
			// Only randomBossInfo is checked here, but SetBossRewardInfo and ChangeBottomState
			// also read rightInfo, so UpdateRightInfo sets both before calling this.
			if (randomBossInfo == null)
			{
				return;
			}
			// With bossState 1, the guessing panel and the betting controls are shown, and the top
			// line shows the boss time. Any other state shows the boss model panel and the
			// countdown with the enter button. For example, state 3 shows the boss panel with the
			// enter button disabled.
			bool isShowBoss  = (randomBossInfo.bossState == 1) ? true : false;
			bool isCanKill   = (randomBossInfo.bossState != 1) ? true : false;
			bool isGuessing  = (randomBossInfo.bossState != 0 && randomBossInfo.bossState < 3) ? true : false;
			
			// The two title objects are mutually exclusive: state 1 shows the timed title, and
			// every other state shows the plain title.
			rightTitleObj.SetActive(!isShowBoss);
			rightTxtObj.SetActive(isShowBoss);
			
			if (isShowBoss)
			{
				rightTopTxt.text = LanguageManager.GetWord("BossRandomView_100") + string.Format("[03cc04]{0}[-]", Singleton<BossRandomMode>.Instance.bossTime) + LanguageManager.GetWord("BossRandomView_200") + string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("BossRandomView_300"));
			}
			
			SetBossRewardInfo();
			ChangeBottomState(isCanKill, isGuessing);
			ChangeRightState(!isShowBoss);

			// This is the point at which the panel hidden in HandleAfterOpenView becomes visible
			// and the waiting view is dismissed.
			this.gameObject.SetActive(true);
			Singleton<WaitingView>.Instance.CloseView();
		}

		

		/// <summary>
		/// 设置奖励信息
		/// </summary>
		private void SetBossRewardInfo()
		{
			// Both reward slots are filled from rightInfo item ids, and their descriptions come
			// from the item table. UpdateRewardState then decides which of them can be claimed.
			Singleton<ItemManager>.Instance.InitItem(winItem, rightInfo.win_reward, ItemType.BaseGoods);
			winItem.setGoods(rightInfo.win_reward, 0, true);
			winItem.transform.localScale = new Vector3(0.9F, 0.9F, 0.9F);
			SysItemVo sysitem = BaseDataMgr.instance.GetDataById<SysItemVo>(rightInfo.win_reward);
			lbl_winDesc.text = sysitem.use_tips;
			
			Singleton<ItemManager>.Instance.InitItem(failItem, rightInfo.fail_reward, ItemType.BaseGoods);
			failItem.setGoods(rightInfo.fail_reward, 0, true);
			failItem.transform.localScale = new Vector3(0.9F, 0.9F, 0.9F);
			SysItemVo sysitem2 = BaseDataMgr.instance.GetDataById<SysItemVo>(rightInfo.fail_reward);
			lbl_failDesc.text = sysitem2.use_tips;
			UpdateRewardState();
		}

		/// <summary>
		/// 设置BOSS信息（名字，怪物图片）
		/// </summary>
		private void SetBossInfo()
		{
			bossName.text = Singleton<BossRandomMode>.Instance.bossName;
			UpdateBossHp();
		}

		/// <summary>
		/// 更新BOSS的血量
		/// </summary>
		public void UpdateBossHp()
		{
			// boss_hp is on a 0 to 10000 scale. For example, 6543 sets the slider to 0.6543, and
			// the label reads 65.43 rounded by "N0" to "65%". Zero or less shows the defeated text
			// instead.
			if (rightInfo.boss_hp > 0)
			{
				hp_progress.value = rightInfo.boss_hp * 0.0001f;
				progress_value.text = String.Format("{0:N0}", rightInfo.boss_hp * 0.01f) + "%";
			}
			else
			{
				hp_progress.value = 0;
				progress_value.text = LanguageManager.GetWord("BossRandomView_400");
			}
		}

		/// <summary>
		/// 改变右侧框界面 （显示BOSS信息 or 竞猜界面）
		/// </summary>
		/// <param name="isShowBoss">If set to <c>true</c> 显示BOSS</param>
		private void ChangeRightState(bool isShowBoss)
		{
			// The boss panel and the guess panel are mutually exclusive. The parameter is passed
			// inverted from SetRightUIData, so true here means bossState is not 1.
			bossobj.SetActive(isShowBoss);
			guessobj.SetActive(!isShowBoss);
		
			if (isShowBoss)
			{
				// A model is loaded only when bornBoss is positive; otherwise any previously
				// loaded model stays as it is.
				if (randomBossInfo.bornBoss > 0)
				{
					MonsterVo monsterVo = new MonsterVo();
					monsterVo.Type = EntityType.TYPE_MONSTER_BOSS;
					monsterVo.monsterId = Convert.ToUInt32(randomBossInfo.bornBoss);
						
					loadMonsterMode(monsterVo);
				}
				SetBossInfo();
				isGuessOk.SetActive(Singleton<BossRandomMode>.Instance.IsGuessOK());
			}
			else
			{
				SetBossGuessData(false);
			}
		}

		/// <summary>
		/// 设置右侧竞猜BOSS的界面值
		/// </summary>
		private void SetBossGuessData(bool isAutoUpdate)
		{
			// The latest data is pulled from the mode before the five slots are filled, because
			// code 3 arrives without going through UpdateRightInfo.
			randomBossInfo = Singleton<BossRandomMode>.Instance.RandomBossInfo;
			rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
			
			if (randomBossInfo.betRate > 0)
			{
				btn_buy.label.text = LanguageManager.GetWord("BossRandomView_500");
				btn_buy.isEnabled = false;
			}
			// rightInfo.list_boss is indexed once per anchor point, so it must hold at least five
			// entries.
			for (int i = 0; i < bossPoints.Length; i++)
			{
				BossRightItem item = new BossRightItem(NGUITools.FindChild(bossPoints[i], "bossItem(Clone)"), 
				                                       bossPoints, rightInfo.list_boss[i], randomBossInfo, rightInfo);
				// A full init is used when the panel is first built, and only the bet figures are
				// refreshed on a code 3 update.
				if (!isAutoUpdate)
				{
					item.InitItemData();
				}
				else
				{
					item.UpdateBetInfo();
				}
			}
		}

		/// <summary>
		/// 进入当前BOSS地图
		/// </summary>
		/// <param name="go">Go.</param>
		private void IntoBossMap(GameObject go)
		{
			// The view is closed before the scene change is requested, and the target map id is
			// taken from rightInfo.
			CloseView();
			Singleton<MapMode>.Instance.changeScene(rightInfo.mapId, false, 5.0f, 1.5f);
		}

		/// <summary>
		/// 改变底部界面的界面（显示猜测 or 显示击杀）	
		/// </summary>
		/// <param name="isCanKill">If set to <c>true</c> 显示击杀</param>
		/// <param name="isGuessing">If set to <c>true</c> 显示猜测.</param>
		private void ChangeBottomState(bool isCanKill, bool isGuessing)
		{
			// Shows either the enter and countdown controls or the betting controls, never both.
			guessendObj.SetActive(isCanKill);
			guessingObj.SetActive(!isCanKill);
			
			if (isCanKill)
			{
				// The countdown restarts from rightInfo.boss_time each time this runs;
				// UpdateBossTime shows the first value one second lower.
				time_end = rightInfo.boss_time;
				UpdateBossTime();

				// Entry is blocked when no entries remain or when bossState is 3, even while the
				// countdown is still running.
				if (randomBossInfo.restEnterTimes <= 0 || randomBossInfo.bossState == 3)
				{
					btn_into.isEnabled = false;
				}
				else
				{
					btn_into.isEnabled = true;
				}
				
				btn_history.SetActive(Singleton<BossRandomMode>.Instance.ShowBossHistory());
			}
			else	
			{
				// The betting controls reset to a multiplier label of 1 and a cost of 0, and the
				// buy button is disabled once a bet already exists (betRate above zero).
				lbl_guessNum.text = String.Format("[FED600]{0}[-]", "1");
				lbl_money.text = "0";
				if (randomBossInfo.betRate > 0)
				{
					btn_buy.label.text = LanguageManager.GetWord("BossRandomView_600");
					btn_buy.isEnabled = false;
				}
				else
				{
					btn_buy.isEnabled = true;
					btn_buy.label.text = LanguageManager.GetWord("BossRandomView_700");
				}
			}
		}

		/// <summary>
		/// 点击数字
		/// </summary>
		/// <param name="go">Go.</param>
		private void SelectGuessingNum(GameObject go)
		{
			tplay.PlayReverse();
			lbl_guessNum.text = NGUITools.FindInChild<UILabel>(go, "label").text;
		}

		/// <summary>
		/// 设置押金钱
		/// </summary>
		/// <param name="bitNum">倍率</param>
		/// <param name="bossNum">BOSS数量</param>
		public void SetMoney(int bitNum, int bossNum)
		{
			// Adds the first bossNum entries of list_betMoney and multiplies the sum by the
			// multiplier. For example, [10, 20, 30] with bossNum 2 and bitNum 3 gives (10 + 20) ×
			// 3 = 90. A bossNum larger than the list simply adds every entry.
			int money = 0;
			for (int i = 0; i < rightInfo.list_betMoney.Count; i++)
			{
				if (i < bossNum)
				{
					money += rightInfo.list_betMoney[i];
				}
			}
			// The same figure is written to linshi and to the label, so the confirmation text
			// matches what is displayed.
			linshi = (money * bitNum).ToString();
			lbl_money.text = (money * bitNum).ToString();
		}
	
		/// <summary>
		/// 竞猜购买，押金
		/// </summary>
		/// <param name="go">Go.</param>
		private void GuessingBuy(GameObject go)
		{
			if (isTweenShow){}

			// A bet needs at least one selected boss. The confirmation shows the cached cost, and
			// RequestBet is sent only if the player confirms.
			if (Singleton<BossRandomMode>.Instance.selectBossNum > 0)
			{
				ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("BossRandomView_800"), "[03cc04]" + linshi + "[-]"), "OK_CANCEL", delegate() {
					Singleton<BossRandomMode>.Instance.RequestBet();
				});
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("BossRandomView_900"));
			}
		}


		/// <summary>
		/// 竞猜BOSS选择猜测
		/// </summary>
		/// <param name="go">Go.</param>
		private void SelecteGuessNum(GameObject go)
		{
		}
		
		/// <summary>
		/// 领取竞猜奖励
		/// </summary>
		/// <param name="go">Go.</param>
		private void GetRewardWin(GameObject go)
		{
			// The win slot claims with argument 1 and the fail slot with 2; each is wired only
			// while UpdateRewardState finds that reward available.
			Singleton<BossRandomMode>.Instance.RequestReward(1);
		}

		private void GetReardFail(GameObject go)
		{
			Singleton<BossRandomMode>.Instance.RequestReward(2);
		}
		
		private void UpdateRewardState()
		{
			bool isGuess = randomBossInfo.betRate != 0 ? true : false;
			// Every slot is first reset, with its effect, label and click handler cleared, so a
			// slot from a previous state cannot stay clickable.
			reward_winObj.SetActive(false);
			reward_failObj.SetActive(false);
			creatRewardEffect(reward_winItem, false);
			creatRewardEffect(reward_failItem, false);
			btn_GetFail.onClick = null;
			btn_GetWin.onClick = null;
			
			// Rewards are considered only when a bet exists and bossState is not 1; otherwise both
			// slots stay in the reset state.
			if (isGuess && randomBossInfo.bossState != 1)
			{
				switch (randomBossInfo.rewardState)
				{
					// In rewardState 1, only the fail reward is offered, and only when more than
					// one boss was bet on. For example, with betRate 2 and three bosses bet, the
					// amount is 2 × 2 = 4 if the guess was right and 2 × 3 = 6 if not.
					case 1:
						if ((randomBossInfo.betBoss.Count - 1) > 0)
						{
							creatRewardEffect(reward_failItem, true);
							reward_failObj.SetActive(true);
					
							btn_GetFail.onClick = GetReardFail;
							
							if (Singleton<BossRandomMode>.Instance.IsGuessOK())
							{
								// With a correct guess, one of the bet bosses is the winner, so
								// only the others count towards the fail reward.
								lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1000"), randomBossInfo.betRate * (randomBossInfo.betBoss.Count - 1));
							}
							else
							{
								lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1100"), randomBossInfo.betRate * randomBossInfo.betBoss.Count);
							}
						}
						break;
					// In rewardState 2, only the win reward can appear, and only for a correct
					// guess.
					case 2:
						if (Singleton<BossRandomMode>.Instance.IsGuessOK())
						{
							creatRewardEffect(reward_winItem, true);
							btn_GetWin.onClick = GetRewardWin;
							reward_winObj.SetActive(true);
							lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1200"), randomBossInfo.betRate);
						}
						break;
					// In rewardState 0, a correct guess offers the win reward, plus the fail
					// reward when other bosses were also bet on. A wrong guess offers only the
					// fail reward, counted over every boss bet.
					case 0:
						if (Singleton<BossRandomMode>.Instance.IsGuessOK())
						{
							creatRewardEffect(reward_winItem, true);
							reward_winObj.SetActive(true);
							btn_GetWin.onClick = GetRewardWin;
							lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1300"), randomBossInfo.betRate);
					
							if ((randomBossInfo.betBoss.Count - 1) > 0)
							{
								creatRewardEffect(reward_failItem, true);
								reward_failObj.SetActive(true);
								btn_GetFail.onClick = GetReardFail;
								lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1400"), randomBossInfo.betRate * (randomBossInfo.betBoss.Count - 1));
							}
						}
						else
						{
							creatRewardEffect(reward_failItem, true);
							reward_failObj.SetActive(true);
							btn_GetFail.onClick = GetReardFail;
							
							lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1500"), randomBossInfo.betRate * randomBossInfo.betBoss.Count);
						}
						break;
					default:
						creatRewardEffect(reward_winItem, false);
						creatRewardEffect(reward_failItem, false);
						reward_winObj.SetActive(false);
						reward_failObj.SetActive(false);
						break;
				}
			}
		}
		

		#endregion
		
		/// <summary>
		/// Re-reads the left boss list from the mode and builds clones from it; runs on open and on
		/// code 1.
		/// </summary>
		private void UpdateRandomBossInfo()
		{
			list_ranBoss = Singleton<BossRandomMode>.Instance.List_LeftrandomBoss;
			SetLeftItemsData();
		}

		/// <summary>
		/// Both right-hand sources are refreshed before SetRightUIData reads them.
		/// </summary>
		private void UpdateRightInfo()
		{
			randomBossInfo = Singleton<BossRandomMode>.Instance.RandomBossInfo;
			rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
			SetRightUIData();
		}

		#region 数据层处理相关
	
		/// <summary>
		/// 注册数据监听
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			// Must be balanced by CancelUpdateHandler so that the mode does not keep calling a
			// closed view.
			Singleton<BossRandomMode>.Instance.dataUpdated += DataUpdated;
		}
		
		/// <summary>
		/// 取消数据监听
		/// </summary>
		public override void CancelUpdateHandler()
		{
			Singleton<BossRandomMode>.Instance.dataUpdated -= DataUpdated;
		}
	

		/// <summary>
		/// 数据更新处理
		/// </summary>
		/// <param name="sender">Sender.</param>
		public override void DataUpdated(object sender, int code)
		{
			// The codes map to these refreshes: 4 rebuilds the right side, 2 refreshes one left
			// entry, 3 updates only the bet figures, 1 rebuilds the left list, and 5 re-evaluates
			// the reward slots. Any other code is ignored.
			if (code == 4)
			{
				UpdateRightInfo();
			}
			else if (code == 2)
			{
				UpdateLeftItemData();
			}
			else if (code == 3)
			{
				SetBossGuessData(true);
			}
			else if (code == 1)
			{
				UpdateRandomBossInfo();
			}
			else if (code == 5)
			{
				UpdateRewardState();
			}
		}
		#endregion

		/// <summary>
		/// 设置减去猜测的数量
		/// </summary>
		/// <param name="go">Go.</param>
		private void SetGuessBackNum(GameObject go)
		{
			// Steps guessNum to the previous value in the mode's nums array and wraps from the
			// first to the last entry; for example, with nums [1, 2, 5], going back from 1 gives
			// 5. If guessNum is not found, it is left as it is, but the cost is still recomputed.
			for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
			{
				if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
				{
					if (i > 0)
					{
						Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[i-1];
						lbl_guessNum.text = String.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
					}
					else
					{
						Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[Singleton<BossRandomMode>.Instance.nums.Length - 1];
						lbl_guessNum.text = String.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
					}
					break;
				}
			}
			SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
		}

		/// <summary>
		/// 设置增加猜测的数量
		/// </summary>
		/// <param name="go">Go.</param>
		private void SetGuessNextNum(GameObject go)
		{
			// Mirror of SetGuessBackNum: it steps forward and wraps from the last entry to the
			// first, so with nums [1, 2, 5], going forward from 5 gives 1.
			for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
			{
				if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
				{
					if (i < (Singleton<BossRandomMode>.Instance.nums.Length - 1))
					{
						Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[i + 1];
						lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
					}
					else
					{
						Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[0];
						lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
					}
					break;
				}
			}
			SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
		}
		
		/// <summary>
		/// 更新Boss的倒计时
		/// </summary>
		private void UpdateBossTime()
		{
			// The value is decremented before it is shown. For example, 125 becomes 124 and
			// displays as 02:04; at zero the expired text is shown and the chain stops.
			if (time_end > 0)
			{
				time_end -= 1;
				var m = time_end / 60;
				var s = time_end % 60;
				lbl_bossState.text = LanguageManager.GetWord("BossRandomView_1600") + "[03cc04]" + String.Format("{0:D2}", m) + ":" + String.Format("{0:D2}", s) + "[-]";
				// Re-arms itself through the shared handle, so there is one pending tick at a time
				// per handle.
				vp_Timer.In(1f, UpdateBossTime, vp_timeh);
			}
			else
			{
				lbl_bossState.text = string.Format("[db0d0d]{0}[-]", LanguageManager.GetWord("BossRandomView_1700"));
			}
		}

		/// <summary>
		/// 创建奖励特效
		/// </summary>
		/// <param name="parentObj">Parent game object.</param>
		/// <param name="isShowEffect">If set to <c>true</c> 是否展示特效创建.</param>
		private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
		{
			// Any existing "effect" child is hidden straight away, so hiding works without waiting
			// for a load.
			GameObject effect = NGUITools.FindChild(parentObj, "effect");	
			if (effect != null)
			{
				effect.SetActive(false);
			}
			if (isShowEffect)
			{
				uint effectId = 30048;
				string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
				// The effect asset loads asynchronously. The callback removes whatever "effect"
				// child exists when it runs before adding a fresh one, so repeated calls do not
				// stack effects.
				AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject obj1) {				
					effect = NGUITools.FindChild(parentObj, "effect");
					if (effect != null)
					{
						effect.SetActive(false);
						UnityEngine.Object.Destroy(effect);
					}
					if (obj1 != null)
					{
						GameObject go = UnityEngine.Object.Instantiate(obj1) as GameObject;
						
						com.game.module.effect.CommonEffectControler.DoGameObject(go, url);
						go.SetActive(false);
						go.name = "effect";
						// The prefab's own scale is saved because reparenting keeps the world
						// transform and would change the local scale; it is restored after the
						// move.
						Vector3 orgScale = go.transform.localScale;
						go.transform.parent = parentObj.transform;
						
						go.transform.localPosition = Vector3.zero;	
						go.transform.localScale = orgScale;
						go.transform.localEulerAngles = Vector3.zero;
						
						go.SetActive(true);
					}
				}, null, true, true);
			}
		}

		/// <summary>
		/// Opens the history view on top of this panel without closing it.
		/// </summary>
		private void openHistoryView(GameObject go)
		{
			Singleton<BossHistoryView>.Instance.OpenView();
		}

	}

}
