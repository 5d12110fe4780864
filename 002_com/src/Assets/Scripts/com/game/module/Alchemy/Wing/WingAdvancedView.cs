/*
 * Drives the wing training panel. It shows the current growth level, three growth bars measured
 * against that level's caps, and the material and gold cost of one training. Train checks gold and
 * materials, may go through a confirm dialog or the shop, and then requestTrain records the
 * current growth list and sends the request. When the wing model reports UPDATE_CODE_2,
 * showWingDetails redraws the bars; if a recorded list exists, it flashes the gain on each bar and
 * then clears the list. Goods and fortune updates only redraw the cost line, and level-up is sent
 * separately from the up button.
 */
using System.Collections.Generic;

using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.Mall;

using Proto;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.vo;
using com.game.utils;
using com.game.Public.Message;
using com.game.Public.UICommon;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// 翅膀 培养界面
    /// </summary>
    class WingAdvancedView : BaseView<WingAdvancedView>
    {
        
        private Button btn_train;
        private Button btn_train10;
        private Button btn_up;
        private UIToggle ckbAutoBuyItem;
        private UISprite featherIcon;
        private UILabel txtFeatherName;
        private UILabel txtMoneyCount;
        private UILabel curWingLv;
        /// <summary>
        /// Growth values recorded just before a training request. While this is non-null, the next
        /// showWingDetails shows the gain on each bar and then sets it back to null.
        /// </summary>
        private List<uint> oldGrowAttr;

		/**是否可以培养*/
		private bool isTrain=true;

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
            btn_train = FindInChild<Button>("train/btn_train");
            btn_train10 = FindInChild<Button>("train/btn_train10");
            btn_up = FindInChild<Button>("train/btn_up");
            curWingLv = FindInChild<UILabel>("train/title/hh");
            ckbAutoBuyItem = FindInChild<UIToggle>("train/ckb_danxuan_gou");
            featherIcon = FindInChild<UISprite>("train/consume/itemIcon");
            txtFeatherName = FindInChild<UILabel>("train/consume/itemName");
            txtMoneyCount = FindInChild<UILabel>("train/consume/txtMoney");

            btn_train.onClick = onBtnTrainClick;
            btn_train10.onClick = onBtnTrain10Click;
            btn_up.onClick = onBtnUpClick;

            // The checkbox starts from the value stored on the wing model singleton and writes
            // every change back, so the choice carries over between openings of this view.
            ckbAutoBuyItem.value = Singleton<WingMode>.Instance.autoBuyItem_advanced;
            EventDelegate.Add(ckbAutoBuyItem.onChange, delegate()
            {
                Singleton<WingMode>.Instance.autoBuyItem_advanced = ckbAutoBuyItem.value;
            });
            InitLanguage();
            
        }

        private void InitLanguage()
        { 
          this.btn_train.label.text=  LanguageManager.GetWord("WingAdvancedView_100");
          this.btn_train10.label.text = LanguageManager.GetWord("WingAdvancedView_200");
          this.btn_up.label.text = LanguageManager.GetWord("WingAdvancedView_300");
        }

        protected override void HandleAfterOpenView()
        {
            // Refreshes the panel, then asks the wing view to display the selected wing at its
            // current star.
            showWingDetails();
            Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId, Singleton<WingMode>.Instance.GetWingStar(Singleton<WingView>.Instance.curSeclectGoodsId));
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing here keeps a gain recorded before closing from being flashed on the next
            // open.
            oldGrowAttr = null;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only the wing model's UPDATE_CODE_2 redraws the bars. Goods and fortune changes can only
        /// alter what the player owns, so they redraw just the cost line.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_2)
            {
                showWingDetails();
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                updateItemCount();
            }
        }

        public void showWingDetails() 
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            // The row for the current level supplies the caps (hp, att, def) that each bar is
            // measured against.
            SysWingGrowVo growVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);

            curWingLv.text = info.level.ToString();

            GameObject attrGo = null;
			// Starts false and becomes true if any bar is still below its cap, so training stays
			// available until every handled bar is full.
			isTrain=false;
            // Child objects named train/0, train/1 and so on hold the bars. Only indexes 0 to 2
            // get a label and value from the switch.
            for (int i = 0; i < info.growAdd.Count; i++)
            {
                attrGo = FindChild("train/" + i);
                UILabel lb_add = NGUITools.FindInChild<UILabel>(attrGo, "add");
                UISlider sl = NGUITools.FindInChild<UISlider>(attrGo, "slider");
                UILabel lb_hh = NGUITools.FindInChild<UILabel>(sl.gameObject, "hh");
                switch (i) 
                {
                    case 0:
                        lb_hh.text = string.Format("{0}/{1}", info.growAdd[i], growVo.hp);
                        // Multiplying by 1.0f avoids integer division; for example, 50 against a
                        // cap of 200 gives a slider value of 0.25.
                        sl.value = info.growAdd[i] * 1.0f / growVo.hp;

                        if (info.growAdd[i] < growVo.hp)
                            isTrain = true;

                        break;

                    case 1:
                        lb_hh.text = string.Format("{0}/{1}", info.growAdd[i], growVo.att);
                        sl.value = info.growAdd[i] * 1.0f / growVo.att;

						if (info.growAdd[i] < growVo.att)
							isTrain = true;

                        break;

                    case 2:
                        lb_hh.text = string.Format("{0}/{1}", info.growAdd[i], growVo.def);
                        sl.value = info.growAdd[i] * 1.0f / growVo.def;

						if (info.growAdd[i] < growVo.def)
							isTrain = true;

                        break;
                }

                // A full bar (value 1 or more) gets a different foreground sprite from a partial
                // one.
                NGUITools.FindInChild<UISprite>(sl.gameObject, "foreground").spriteName = sl.value >= 1f ? "hp4" : "hp6";


                // This is set only by requestTrain, so the gain appears after a training reply.
                // For example, 50 before and 62 now shows +12, which fades in after a 1.5 second
                // delay.
                if (oldGrowAttr != null)
                {
                    TweenAlpha tween = lb_add.GetComponent<TweenAlpha>();
                    tween.ResetToBeginning();
                    lb_add.text = "+" + (info.growAdd[i] - oldGrowAttr[i]);
                    tween.delay = 1.5f;
                    tween.PlayForward();
                }
                else
                {
                    lb_add.text = string.Empty;
                }
                
            }
			
			// The up button appears only when every bar is full and a row exists for the next
			// level. At the highest configured level, neither training nor upgrading is offered.
			btn_up.SetActive (!isTrain && BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level + 1u) != null);
			btn_train.SetActive (isTrain);
			btn_train10.SetActive (isTrain);
			// Each button's enabled state is kept equal to whether it is shown.
			btn_up.isEnabled = btn_up.gameObject.activeSelf;
			btn_train.isEnabled = btn_train.gameObject.activeSelf;
			btn_train10.isEnabled = btn_train10.gameObject.activeSelf;
            updateItemCount(); 
            // Resetting after the draw means each recorded list produces only one gain display.
            oldGrowAttr = null;
        }

        /// <summary>
        /// 刷新背包中材料数量， 所需金币数量 富贵币
        /// </summary>
        private void updateItemCount()
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;

            // goods is parsed into an int array: index 0 is the material item id and index 1 is
            // the amount one training needs.
            SysWingGrowVo growVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            int[] goods = StringUtils.GetStringToInt(growVo.goods);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);

            // The gold cost gets one color when the player's current gold covers one training and
            // another when it does not.
            txtMoneyCount.text = string.Format(growVo.gold <= MeVo.instance.gold ? "[FFFFFF]{0}[-]" : "[db0d0d]{0}[-]", growVo.gold.ToString()); ;
            // The material amount gets one color when the bag holds at least the needed amount and
            // another otherwise.
            txtFeatherName.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name) + " " + (count >= goods[1] ? "[03cc04]" : "[db0d0d]") + "X" + goods[1];
            featherIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            featherIcon.spriteName = itemVo.icon.ToString();
            
        }


        /// <summary>
        /// 翅膀等级提升显示特效
        /// </summary>
        /// <param name="oldLv"></param>
        /// <param name="newLv"></param>
        public void showLvUp(int oldLv, int newLv)
        {
            // Ignores a negative old level or any change smaller than one level; for example, 3 to
            // 4 plays the effect and 4 to 4 does not.
            if (oldLv < 0 || newLv - oldLv < 1)
                return;
            MessageManager.Show(LanguageManager.GetWord("WingAdvancedView_400"), MessageManager.ShowType.NORMAL);
            TweenScale tween = curWingLv.transform.GetComponent<TweenScale>();
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        /// <summary>
        /// 培养
        /// </summary>
        /// <param name="count"></param>
        private void Train(byte count)
        {
            // Cost comes from the current level's row and is scaled by count. With gold 1000 and a
            // need of 5 items, ten trainings need 10000 gold and 50 items. If gold falls short,
            // the method returns without a request.
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            SysWingGrowVo vo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            int[] goods = StringUtils.GetStringToInt(vo.goods);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int own = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);

            //检查金币富贵币是否足够
            if (!GoodsConst.isGoldEnough(vo.gold * count)) return;			
            //检查材料是否足够
            if (own < goods[1] * count)
            {
                string desc = string.Empty;
                // The shop entry for the material supplies the unit price shown in the auto-buy
                // prompt.
                PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetLimitGoods((byte)StoreType._STORE_SHOP, MallConst.GetMallId((uint)goods[0]));

                //是否自动购买
                if (ckbAutoBuyItem.value)
                {
                    // With auto-buy on, the first shortfall asks for confirmation, and accepting
                    // sets the don't-ask flag and sends the request. After that, later shortfalls
                    // skip the prompt and fall through to requestTrain.
                    if (!Singleton<WingMode>.Instance.notTipsAgain_advanced)
                    {
                        desc = LanguageManager.GetWord("WingAdvancedView_600") + "[db0d0d]{0}[-]" + LanguageManager.GetWord("WingAdvancedView_700");
                        desc = string.Format(desc, itemVo.name, limitGoods.price);
                        ConfirmMgr.Instance.ShowOkCancelAlert(desc, LanguageManager.GetWord("ConfirmView.Ok"), delegate()
                        {
                            Singleton<WingMode>.Instance.notTipsAgain_advanced = true;
                            requestTrain(count);
                        });
                        return;
                    }
                }
                else
                {
                    // With auto-buy off, a shortfall sends no request and instead offers to open
                    // the wing shop's item page.
                    desc = LanguageManager.GetWord("WingAdvancedView_900") + string.Format("[db0d0d]{0}[-]", itemVo.name) + LanguageManager.GetWord("WingAdvancedView_1000");
                    ConfirmMgr.Instance.ShowOkCancelAlert(desc, LanguageManager.GetWord("ConfirmView.Ok"), delegate()
                    {
                        Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.STORE_WING);
                    });
                    return;
                }
            }
            requestTrain(count);
        }

        private void requestTrain(byte count)
        {
            // Records the growth list before the reply so that showWingDetails can compute the
            // gain. The auto-buy choice is sent with the request.
            oldGrowAttr = Singleton<WingMode>.Instance.wingInfo.growAdd;
            Singleton<WingControl>.Instance.request3(count, ckbAutoBuyItem.value);

        }

        private void onBtnTrainClick(GameObject go)
        {
            Train(1);
        }

        private void onBtnTrain10Click(GameObject go)
        {
            // Trains ten times at once; Train multiplies the gold and material needs by 10.
            Train(10);
        }

        private void onBtnUpClick(GameObject go)
        {
            // The level-up request is sent with no local cost check.
            Singleton<WingControl>.Instance.request4();

        }



    }
}
