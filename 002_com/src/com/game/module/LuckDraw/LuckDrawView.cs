/*
 * Builds the lucky-draw screen's three panels and sends button clicks to LuckDrawMode draw and
 * purchase calls. Init looks up the widgets and wires the handlers. HandleAfterOpenView reads
 * prices from the price table and the coupon item name, then fills the third panel. Update
 * refreshes the countdown labels once per second from the cooldowns held in LuckDrawMode.
 * dataUpdated events from LuckDrawMode and TrumpMode refresh the third panel, the coupon count and
 * the panel-2 texts. Pet models load asynchronously: the load callback disposes any model that
 * arrives after the view closed, and HandleBeforeCloseView disposes the models and the background
 * effect.
 */
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using Com.Game.Module.LuckDraw;
namespace Com.Game.Module.LuckDraw
{
    ///<summary>
    ///幸运抽奖
    ///</summary>
    public class LuckDrawView : BaseView<LuckDrawView>
    {
		/// <summary>
		/// Item id looked up in HandleAfterOpenView; its name becomes goodsName, which the
		/// coupon-count label shows.
		/// </summary>
		private const uint ZhenBaoQuanId = 610255;//珍宝券
        /// <summary>
        /// Copied from LuckDrawMode.data when the view opens and again by the gold single-draw
        /// click, its only reader, while AutoUpdateCDTime reads the live value from LuckDrawMode.data instead.
        /// </summary>
        private uint goldFreeTimes;
        /// <summary>
        /// Price strings filled in HandleAfterOpenView; the one-draw prices are written back to
        /// their labels whenever the matching free draw is not on offer.
        /// </summary>
        private string diamOnePrice;
        private string diamTenPrice;
        private string goldOnePrice;
        private string goldTenPrice;
        /// <summary>
        /// Original caption of the gold one-draw button, captured at the end of Init;
        /// AutoUpdateCDTime overwrites both one-draw captions with free-draw text and restores this
        /// one when paying applies.
        /// </summary>
        private string textBuyOne;
        private UILabel labGoldCd;
        private UILabel labDiamCd;
        private UILabel labHunXiaPrice;
        private UILabel labGoldOnePrice;
        private UILabel labGoldTenPrice;
        private UILabel labDiamOnePrice;
        private UILabel labDiamTenPrice;
        public Button btnGoldBuyOne;
        public Button btnDiamBuyOne;
        private GameObject part1;
        private GameObject part2;
        private GameObject part3;
        private EffectControler _effectBgControler;
        /// <summary>
        /// One model per panel; trump1 and trump2 load in Init, and trump3 is swapped by
        /// InitHunXiaItem when the weekly id changes.
        /// </summary>
        private PetDisplay trump1;
        private PetDisplay trump2;
        private PetDisplay trump3;
        
        private UILabel labText1;
        private UILabel labText2;


		/// <summary>
		/// Mirrors LuckDrawMode.Myzhenbaoquan, refreshed by updateZhenbaoQuan; at 1 or more the
		/// paid diamond single draw asks for confirmation first.
		/// </summary>
		private int myzhenbaoquan;	//珍宝券数量
	    private UILabel lbl_zhenbaoquan;	//显示珍宝券数量	
		
		private string goodsName;
        
        public override string url
        {
            get
            {
                return "UI/LuckDraw/LuckDraw.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool MoneyViewChangePosition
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
                return 11;
            }
        }
        protected override void Init()
        {
			// Captured by the diamond one-draw handler below as the confirmation text.
			string ConfirmMgrStr = LanguageManager.GetWord("LuckDrawView_1100");
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) {
                    this.CloseView();
             };

            part1 = FindChild("part1");
            part2 = FindChild("part2");
            part3 = FindChild("part3");
            btnGoldBuyOne = FindInChild<Button>("part1/btn_one");
            btnGoldBuyOne.onClick = delegate(GameObject obj) {
                // Free only when the cooldown has run out and free draws remain; for example,
                // cooldown 0 with goldFreeTimes 0 sends GoldOnce.
                goldFreeTimes = Singleton<LuckDrawMode>.Instance.data.goldFreeTimes;
                if (Singleton<LuckDrawMode>.Instance.GoldFreeCd <= 0 && goldFreeTimes > 0)
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.GoldFree);
                }else
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.GoldOnce);
                }
            };
            this.FindInChild<Button>("part1/btn_ten").onClick = delegate(GameObject obj) {
                Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.GoldTen);

            };
            btnDiamBuyOne = FindInChild<Button>("part2/btn_one");
            btnDiamBuyOne.onClick = delegate(GameObject obj)
            {
                // The diamond free draw depends only on the cooldown, with no count check; a paid
                // draw with at least one coupon goes through a dialog whose OK runs OkClickback1,
                // which sends the same DiamOnce.
                if (Singleton<LuckDrawMode>.Instance.DiamFreeCd <= 0)
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamFree);
                }else
                {
					if (myzhenbaoquan >= 1) {
						ConfirmMgr.Instance.ShowOkAlertClose2(ConfirmMgrStr,string.Empty,
                             new ClickCallback(OkClickback1),string.Empty);
					}else {
						Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamOnce);
					}
                }
            
            };
            this.FindInChild<Button>("part2/btn_ten").onClick = delegate(GameObject obj)
            {
                Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamTen);
            };
            Button btnRank = this.FindInChild<Button>("btn_rank");
            // Hides this view's object rather than closing it, so its state and models stay in
            // place while the ranking view is open; Update does nothing while it is hidden.
            btnRank.onClick = delegate(GameObject obj) {
                this.gameObject.SetActive(false);
                Singleton<LuckDrawRankView>.Instance.OpenView();
            };
            // The ranking button is shown only when DifferentManager allows it.
            btnRank.SetActive(DifferentManager.instance.LuckDrawCostRankActive());
            labGoldCd = FindInChild<UILabel>("part1/time");
            labDiamCd = FindInChild<UILabel>("part2/time");
            labGoldOnePrice = FindInChild<UILabel>("part1/onePrice");
            labGoldTenPrice = FindInChild<UILabel>("part1/tenPrice");
            labDiamOnePrice = FindInChild<UILabel>("part2/onePrice");
            labDiamTenPrice = FindInChild<UILabel>("part2/tenPrice");
            labHunXiaPrice = FindInChild<UILabel>("part3/price");
            this.FindInChild<Button>("part3/btn_buy").onClick = delegate(GameObject obj)
            {
                Singleton<LuckDrawMode>.Instance.BuyHunXia();
            };
            // The effect may finish loading after the view has closed; the callback then clears it
            // at once, because HandleBeforeCloseView has already run and will not clear it.
            EffectMgr.Instance.CreateUIEffect("30038", gameObject.transform.position, null, true, delegate(GameObject obj)
            {
                _effectBgControler = obj.GetComponent<EffectControler>();
                if (!IsOpened)
                {
                    _effectBgControler.Clear(true);
                    _effectBgControler = null;
                }
            }, false, false);

            // Started here, but placed only in onTrumpModelLoadBack once each model has loaded.
            trump1 = loadTrumpModel(192, FindChild("part1/modelContainer"));
			trump2 = loadTrumpModel(101, FindChild("part2/modelContainer"));

            labText1 = FindInChild<UILabel>("part2/bg/hh");
            labText2 = FindInChild<UILabel>("part2/bg/hh/hh");
            SetText();

            // In TW_CHECK mode both hint labels are hidden.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(FindInChild<UILabel>("part1/bg/hh"), false);
                NGUITools.SetActive(labText1, false);
            }
            
			lbl_zhenbaoquan = FindInChild<UILabel>("part2/zhenbaoquan");
            // Must run after Init's lookups and before any AutoUpdateCDTime call rewrites the
            // button label.
            textBuyOne = btnGoldBuyOne.label.text;
        }

        /// <summary>
        /// Picks one of two text pairs for panel 2 according to TrumpMode.have101; it is called
        /// again through UpdateText when TrumpMode reports a change.
        /// </summary>
        private void SetText()
        {
            if (Singleton<TrumpMode>.Instance.have101)
            {
                labText1.text = LanguageManager.GetWord("LuckDrawView_100");
                labText2.text = LanguageManager.GetWord("LuckDrawView_200");
            }
            else
            {
                labText1.text = LanguageManager.GetWord("LuckDrawView_300");
                labText2.text = LanguageManager.GetWord("LuckDrawView_400");
            }
        }

        /// <summary>
        /// Only code 1 from TrumpMode triggers a text refresh; other codes are ignored.
        /// </summary>
        private void UpdateText(object sender, int code)
        {
            if (code == 1)
            {
                SetText();
            }
        }

        /// <summary>
        /// Runs on every open: it resets the panel positions and activates part3 first, because
        /// InitHunXiaItem returns early while part3 is not active in the hierarchy. The one-draw
        /// price labels are left to AutoUpdateCDTime.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            part1.transform.localPosition = new Vector3(-290,30,0);
            part2.transform.localPosition = new Vector3(0,30,0);
            part3.transform.localPosition = new Vector3(290, 30, 0);

            part3.SetActive(true);

            goldFreeTimes = Singleton<LuckDrawMode>.Instance.data.goldFreeTimes;
            diamOnePrice = getDataFromSysPrice(3300u);
            diamTenPrice = getDataFromSysPrice(3301u);
            goldOnePrice = getDataFromSysPrice(3302u);
            goldTenPrice = getDataFromSysPrice(3303u);
            labHunXiaPrice.text = getDataFromSysPrice(3700u);

            labGoldTenPrice.text = goldTenPrice;
            labDiamTenPrice.text = diamTenPrice;

            InitHunXiaItem();
			// Caches the coupon item's name for updateZhenbaoQuan's format string.
			SysItemVo itemsvo = BaseDataMgr.instance.GetDataById<SysItemVo> (ZhenBaoQuanId);
			goodsName=itemsvo.name;
			this.updateZhenbaoQuan ();
        }

        /// <summary>
        /// Nulling each field after disposal lets InitHunXiaItem and later opens start without
        /// stale models.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (_effectBgControler != null)
            {
                _effectBgControler.Clear(true);
                _effectBgControler = null;
            }
            if (trump1 != null)
            {
                trump1.Dispose();
                trump1 = null;
            }
            if (trump2 != null)
            {
                trump2.Dispose();
                trump2 = null;
            }
            if (trump3 != null)
            {
                trump3.Dispose();
                trump3 = null;
            }
        }

        /// <summary>
        /// These subscriptions must match CancelUpdateHandler one for one, or handlers would stay
        /// attached to the singletons.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += UpdateHandle;
            Singleton<TrumpMode>.Instance.dataUpdated += UpdateText;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated -= UpdateHandle;
            Singleton<TrumpMode>.Instance.dataUpdated -= UpdateText;
        }

        /// <summary>
        /// UPDATE_TODAYID rebuilds the third panel and UPDATE_ZHENBAOQUAN refreshes the coupon
        /// count; every other code is ignored.
        /// </summary>
        private void UpdateHandle(object sender, int code)
        {
            if (Singleton<LuckDrawMode>.Instance.UPDATE_TODAYID == code)
            {
                InitHunXiaItem();
            }
			else if(Singleton<LuckDrawMode>.Instance.UPDATE_ZHENBAOQUAN == code)
			{
				this.updateZhenbaoQuan ();
			}
        }
        /// <summary>
        /// Returns the first comma-separated entry of the diam field as text; for example,
        /// "300,500" yields "300".
        /// </summary>
        private string getDataFromSysPrice(uint id)
        {
            SysPriceVo sysPriceVo = BaseDataMgr.instance.GetSysPriceVos(id);
            return StringUtils.GetValueListFromString(sysPriceVo.diam, ',')[0];
        }
        /// <summary>
        /// Time of the last countdown refresh; because it starts at 0, the first Update refreshes
        /// at once.
        /// </summary>
        private float prevTime = 0;
        /// <summary>
        /// Skips all work while the view object is missing or inactive, for example while the
        /// ranking view has hidden it.
        /// </summary>
        public override void Update()
        {
            if (null == gameObject || !gameObject.activeSelf)
            {
                return;
            }
            float nowTime = Time.time;
            if (nowTime - prevTime >= 1)//间隔1秒刷新倒计时
            {
                prevTime = nowTime;
                AutoUpdateCDTime();
            }
        }
        /// <summary>
        /// Rewrites the captions as well as the prices, so a button switches between free text and
        /// its original caption as the cooldowns change.
        /// </summary>
        private void AutoUpdateCDTime()
        {
            // While the diamond cooldown runs, the label shows the remaining time and the paid
            // price; at zero, the free text goes on both the price label and the button.
            if (Singleton<LuckDrawMode>.Instance.DiamFreeCd > 0)
            {
                 labDiamCd.text = string.Format("[FED600]{0}[-]", TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.DiamFreeCd)) + LanguageManager.GetWord("LuckDrawView_500");
                 labDiamOnePrice.text = diamOnePrice;
                 btnDiamBuyOne.label.text = textBuyOne;
            }else
            {
                labDiamCd.text = LanguageManager.GetWord("LuckDrawView_600");
                labDiamOnePrice.text = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("LuckDrawView_700"));
                btnDiamBuyOne.label.text = labDiamOnePrice.text;
            }

            // Gold has three states: free draws left with the cooldown running shows a countdown;
            // free draws left with no cooldown shows free text and a remaining count such as
            // "3/5"; no free draws left shows the price and clears the countdown.
            if (Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0 && Singleton<LuckDrawMode>.Instance.GoldFreeCd > 0)
            {
                btnGoldBuyOne.label.text = textBuyOne;
                labGoldOnePrice.text = goldOnePrice;
                labGoldCd.text = string.Format("[03cc04]{0}[-]", TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.GoldFreeCd)) + LanguageManager.GetWord("LuckDrawView_800");
            }else if (Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0)
            {
                labGoldOnePrice.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("LuckDrawView_900"));
                labGoldCd.text = LanguageManager.GetWord("LuckDrawView_1000") + Singleton<LuckDrawMode>.Instance.data.goldFreeTimes + "/" + 5;
                btnGoldBuyOne.label.text = labGoldOnePrice.text;
            }else
            {
                labGoldOnePrice.text = goldOnePrice;
                labGoldCd.text = null;
                btnGoldBuyOne.label.text = textBuyOne;
            }

        }
        /// <summary>
        /// Returns early until OpenView's request has filled HunXiaInfo; the later UPDATE_TODAYID
        /// event runs this again.
        /// </summary>
        private void InitHunXiaItem()
        {
            if (!part3.activeInHierarchy || Singleton<LuckDrawMode>.Instance.HunXiaInfo == null)
                return;

            GameObject container = FindChild("part3/items");
            uint[] arr = Singleton<LuckDrawMode>.Instance.HunXiaInfo.todayHot.ToArray();
            for (int i = 0; i < arr.Length; i++)
            {
                // Child objects are named "0", "1" and so on, one for each todayHot entry;
                // AddMissingComponent reuses an existing ItemContainer when this runs again.
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(container.transform.FindChild(i.ToString()).gameObject).initContainer();
                itemContainer.setGoods(arr[i], 0, true);
                itemContainer.updateGoodsSprite();
            }
            // Keeps the current model when weekHot is unchanged; otherwise it disposes the model
            // and loads the new id.
            if (trump3 != null)
            {
                if (Singleton<LuckDrawMode>.Instance.HunXiaInfo.weekHot == trump3.GetMeVoByType<TrumpVo>().trumpId)
                    return;
                trump3.Dispose();
                trump3 = null;
            }

            trump3 = loadTrumpModel(Singleton<LuckDrawMode>.Instance.HunXiaInfo.weekHot, FindChild("part3/modelContainer"));
        }
        /// <summary>
        /// Registers a tip only if the parent has a UIWidgetContainer. It returns the PetDisplay at
        /// once, and the closure passes the parent on to the load callback.
        /// </summary>
        private PetDisplay loadTrumpModel(uint trumpId, GameObject parent)
        {
            UIWidgetContainer container = parent.GetComponent<UIWidgetContainer>();
            if (container != null)
            {
                Singleton<TipsManager>.Instance.regisetTipsByTrump(trumpId, parent.GetComponent<UIWidgetContainer>(), PopupRule.A_AutoRule);
            }

            TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(trumpId);
            trumpVo.ModelLoadCallBack = (obj) => 
            {
                onTrumpModelLoadBack(obj, parent);
            };

            return PetDisplay.CreatePet(trumpVo);
        }
        /// <summary>
        /// Disposes the model if the view has closed meanwhile. The scale is model_radio times
        /// ModelDisplayScale on every axis (1.5 and 2 give 3), the z of -100 sets its depth, and
        /// the y rotation comes from show_angle.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go, GameObject parent)
        {
            if (!IsOpened) 
            {
                go.Dispose();
                return;
            }
            TrumpVo trumpVo = (TrumpVo)go.GetVo();
            float scale = TrumpView.ModelDisplayScale(trumpVo.trumpId);
            go.GoBase.transform.parent = parent.transform;
            go.GoBase.transform.localPosition = new Vector3(0, 0, -100);
            Vector3 BaseScale = go.GoBase.transform.localScale;
            go.GoBase.transform.localScale = new Vector3(trumpVo.SysTrump.model_radio * scale, trumpVo.SysTrump.model_radio * scale, trumpVo.SysTrump.model_radio * scale);
            go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localEulerAngles.x, trumpVo.SysTrump.show_angle, go.GoBase.transform.localEulerAngles.z);
            // Moves the container onto the view's layer so the model renders with the UI.
            NGUITools.SetLayer(parent, gameObject.layer);
            BoxCollider BC = go.GoBase.GetComponentInChildren<BoxCollider>();
            if (BC != null)
            {
                // Turns the model's collider off, and the view object is re-activated.
                BC.enabled = false;
                gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// The screen is closed on reconnect.
        /// </summary>
        public override void OnReConnect()
        {
            CloseView();
        }

        /// <summary>
        /// Requests the info before opening, so that the reply's UPDATE_TODAYID event can fill the
        /// third panel.
        /// </summary>
        public override void OpenView()
        {
            Singleton<LuckDrawMode>.Instance.GetHunxiaInfo();
            base.OpenView();
        }
		
		private void OkClickback1() {
			Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamOnce);
		
		}
		
		/// <summary>
		/// Relies on goodsName, which is set in HandleAfterOpenView; the label format receives the
		/// name and the count.
		/// </summary>
		private void updateZhenbaoQuan () {
			this.myzhenbaoquan = Singleton<LuckDrawMode>.Instance.Myzhenbaoquan;
			this.lbl_zhenbaoquan.text =string.Format(LanguageManager.GetWord("LuckDrawView_1200"),this.goodsName,this.myzhenbaoquan);
		}
		
    }
}
