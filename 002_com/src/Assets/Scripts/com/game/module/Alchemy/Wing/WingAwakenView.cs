/*
 * Drives the awakening panel for the wing selected in WingView. showInfo looks up the owned star
 * count, using 0 when the wing is not owned, and lights that many of ten star sprites. It also
 * shows the current awakening row's attribute, its success rate plus the stored bless, and the
 * material cost; the cost controls are hidden when no row exists for the next star. Clicking
 * awaken checks materials, may confirm auto-buy or offer the shop, then sends request6 with the
 * selected id. Wing-model codes 6 and 2 and goods updates redraw the panel, and playStarTween
 * animates a newly lit star.
 */
using System.Linq;
using com.game.Public.Confirm;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;
using com.game.Public.UICommon;
using com.game.module.Mall;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
	/// <summary>
	/// 翅膀 觉醒界面
	/// </summary>
	class WingAwakenView : BaseView<WingAwakenView>
	{
		/// <summary>
		/// 翅膀阶级
		/// </summary>
		private UILabel txtStar;

		private UILabel txtEffectDesc;

		/// <summary>
		/// 祝福值
		/// </summary>
		private UILabel txtRatio;

		/// <summary>
		/// 消耗材料
		/// </summary>
		private UILabel txtItem;
		private Button btnAwaken;

		/// <summary>
		/// 自动购买 材料
		/// </summary>
		private UIToggle ckbAutoBuyItem;

		/// <summary>
		/// 消耗原材料 图标
		/// </summary>
		private UISprite itemIcon;

        /// <summary>
        /// Ten star sprites found under stars/0 to stars/9. Sprite i is lit when i is below the
        /// star count.
        /// </summary>
        private UISprite[] spStars;

		private GameObject consumeGo;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			consumeGo = FindChild ("consume");
			txtStar = FindInChild<UILabel> ("txtStar");
			txtEffectDesc = FindInChild<UILabel> ("txtEffectDesc");
			txtRatio = FindInChild<UILabel> ("txtRatio");
			txtItem = FindInChild<UILabel> ("consume/txtItem");
			itemIcon = FindInChild<UISprite> ("consume/itemIcon");
            spStars = new UISprite[10];
            for (int i = 0; i < spStars.Length; i++)
            {
                spStars[i] =FindInChild<UISprite>("stars/" + i);
            }
			btnAwaken = FindInChild<Button> ("btn_awaken");
			btnAwaken.onClick = OnAwakenClick;
			ckbAutoBuyItem = FindInChild<UIToggle> ("ckb_danxuan_gou");
			// The auto-buy setting is stored on the wing model, separately from the training
			// panel's setting.
			ckbAutoBuyItem.value = Singleton<WingMode>.Instance.autoBuyItem_awaken;
			EventDelegate.Add(ckbAutoBuyItem.onChange, delegate()
			                  {
				Singleton<WingMode>.Instance.autoBuyItem_awaken = ckbAutoBuyItem.value;
			});
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated (object sender, int code)
		{
			if (sender == Singleton<WingMode>.Instance) {
				// Either wing code redraws the panel and refreshes the wing display in WingView.
				// Goods changes only redraw, since they can affect only the material line.
				if(code == Singleton<WingMode>.Instance.UPDATE_CODE_6||code == Singleton<WingMode>.Instance.UPDATE_CODE_2){
					showInfo();
					Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId,10);
				}
			} else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
			{
				showInfo ();
			}
		}

		protected override void HandleAfterOpenView()
		{
			showInfo();
			Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId,10);
    
		}

		protected override void HandleBeforeCloseView()
		{
		}

		public void OnSelectWingIdChange()
		{
			// Called from outside when the selection changes, and skipped while the view is
			// closed; HandleAfterOpenView redraws on open.
			if (gameObject == null || !IsOpened) {
				return;
			}
			showInfo();
		}



		/// <summary>
		/// 显示翅膀信息
		/// </summary>
		private void showInfo() 
		{
			uint id = Singleton<WingView>.Instance.curSeclectGoodsId;
			// A wing not in the owned list is drawn as star 0.
			PCustomDataType.PKeyValue pKeyValue = Singleton<WingMode>.Instance.FindOwnWing(id);
			byte star = 0;
			if(pKeyValue!=null){
				star = (byte)pKeyValue.val;
			}
			setStars(star);

			float bless =  Singleton<WingMode>.Instance.FindWingBless(id);
			// The row for the current star supplies the shown attribute, the rate and the cost of
			// reaching the next star. Its att string is parsed into an attribute id and a value.
			SysWingAwakeVo awakeVo = BaseDataMgr.instance.GetWingAwakenVo(id, star);
			int[] att = StringUtils.GetStringToInt(awakeVo.att);
			txtStar.text = LanguageManager.GetWord("WingAwakenView_100") + string.Format(UIUtils.wingAwakenColorFormat(star),string.Format(LanguageManager.GetWord("WingAwakenView_200"),VoUtils.GetRoleAttr(att[0]),att[1],star));
			// If no row exists for star + 1, the top star has been reached. The cost block, button
			// and checkbox are then hidden, and a fixed text replaces the rate.
			bool isLast = BaseDataMgr.instance.GetWingAwakenVo (id, (byte)(star + 1)) == null;
			consumeGo.SetActive (!isLast);
			btnAwaken.SetActive (!isLast);
			ckbAutoBuyItem.SetActive (!isLast);

			if (isLast) {
				txtRatio.text = LanguageManager.GetWord ("WingAwakenView_300");
			} else {
				// pro is divided by 100 before formatting, so 2500 becomes 25. The bless value is
				// appended as an extra percentage.
				txtRatio.text = string.Format(LanguageManager.GetWord ("WingAwakenView_400"), awakeVo.pro / 100f) + ColorUtils.GetColorText ("[10DF41]"," +" + bless + "%");
				int[] goods = StringUtils.GetStringToInt (awakeVo.goods);
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo> ((uint)goods [0]);
				int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag ((uint)itemVo.id);
				// The material amount is colored by whether the bag holds at least goods[1].
				txtItem.text = ColorUtils.GetEquipColor (itemVo.color, itemVo.name) + " " + (count >= goods [1] ? "[03cc04]" : "[db0d0d]") + "X" + goods [1];
				itemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				itemIcon.spriteName = itemVo.icon.ToString();
			}
		}
		
		private void setStars(byte star)
		{
			for (int i = 0; i < spStars.Length; i++) {
				spStars[i].spriteName = i < star ? "star04" : "star03";
			}
		}


        
		
		public void playStarTween(uint wingId, byte star)
		{
			// Ignored when the awakened wing is no longer the selected one, because the stars
			// shown belong to the selection.
			if(Singleton<WingView>.Instance.curSeclectGoodsId != wingId)
			{
				return;
			}
			// Index star is the sprite just past the ones already lit; for example, star 3 lights
			// the fourth sprite.
			GameObject starGO_n = spStars[(int)star].gameObject;
			spStars[(int)star].spriteName = "star04";
			TweenScale tween = starGO_n.GetComponent<TweenScale>();
			// The tween is created on first use and reused afterwards. It shrinks the star from
			// 1.8 times its size to normal size in 0.2 seconds.
			if(tween == null)
			{
				tween = starGO_n.AddComponent<TweenScale>();
				tween.style = UITweener.Style.Once;
				tween.method = UITweener.Method.BounceIn;
				tween.duration = 0.2f;
				tween.to = Vector3.one;
				tween.from  = Vector3.one * 1.8f;
			}
			else
			{
				tween.ResetToBeginning();
			}
			
			tween.PlayForward();
		}

		private void OnAwakenClick(GameObject go)
		{	
			uint id = Singleton<WingView>.Instance.curSeclectGoodsId;
			PCustomDataType.PKeyValue pKeyValue = Singleton<WingMode>.Instance.FindOwnWing(id);
			// An unowned wing cannot be awakened, so the click does nothing.
			byte star = 1;
			if(pKeyValue!=null){
				star = (byte)pKeyValue.val;
			}else{
				return;
			}




			SysWingAwakeVo awakeVo = BaseDataMgr.instance.GetWingAwakenVo (id, star);
			int[] goods = StringUtils.GetStringToInt (awakeVo.goods);
			// Rows whose goods string parses to an empty array skip the material check and send
			// the request directly.
			if (goods.Length > 0)
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo> ((uint)goods [0]);
				int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag ((uint)itemVo.id);
				if (count < goods [1]) {
					string desc = string.Empty;
					PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetLimitGoods ((byte)StoreType._STORE_SHOP, MallConst.GetMallId ((uint)itemVo.id));
					// Follows the same flow as training. With auto-buy on, it prompts once,
					// guarded by the don't-ask flag, and then requests; with auto-buy off, it
					// offers the wing shop and sends nothing.
					if (ckbAutoBuyItem.value) {
						if (!Singleton<WingMode>.Instance.notTipsAgain_awaken) {
							desc = LanguageManager.GetWord ("WingAwakenView_600") + "[db0d0d]{0}[-]" + LanguageManager.GetWord ("WingAwakenView_700");
							desc = string.Format (desc, itemVo.name, limitGoods.price);
							ConfirmMgr.Instance.ShowOkCancelAlert (desc, LanguageManager.GetWord ("ConfirmView.Ok"), delegate() {
								Singleton<WingMode>.Instance.notTipsAgain_awaken = true;
								requestAwaken ();
							});
							return;
						}		
					} else {
						desc = LanguageManager.GetWord ("WingAwakenView_900") + string.Format ("[db0d0d]{0}[-]", itemVo.name) + LanguageManager.GetWord ("WingAwakenView_1000");
						ConfirmMgr.Instance.ShowOkCancelAlert (desc, LanguageManager.GetWord ("ConfirmView.Ok"), delegate() {
							Singleton<MallShopView>.Instance.OpenView (MallShopView.OpenType.Item, StoreShopConst.StoreType.STORE_WING);
						});
						return;
					}
				}
			}
			requestAwaken ();
		}
		
		private void requestAwaken()
		{
			// Awakens the wing currently selected in WingView and passes along the auto-buy
			// choice.
			Singleton<WingControl>.Instance.request6(Singleton<WingView>.Instance.curSeclectGoodsId, ckbAutoBuyItem.value);
		
		}
		

	}
}
