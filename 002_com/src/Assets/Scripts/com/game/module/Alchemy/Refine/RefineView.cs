/*
 * Drives the equipment refine panel. It shows the selected equipment's refine level as a row of
 * fire icons, along with the current and next bonus, the success chance, the gold cost and the
 * material count, and it sends refine requests through RefineControl. The selection arrives
 * through EquipList events, and updateAll rebuilds every label from curEquip and RefineMode's
 * star-indexed lookups. Players at vip 8 or above can tick auto refine. Each updateAll then calls
 * doAutoRefine, which waits half a second and calls doRefine again until it fails, the selection
 * changes, the top level is reached or the player presses the button, which then shows the stop
 * label.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;

using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role.Equip;
using com.game.module.Mall;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineView : BaseView<RefineView>
    {
        private UILabel equipName;
        private UILabel attrAdd;
        private UILabel rate;
        private UILabel itemName;
        private UILabel money;
        private UILabel attr;
        private UISprite equipIcon;
        private UISprite jiantou;
        private List<UISprite> fires;
        private UIToggle autoBuy;

        private ItemContainer item;

        private Button refineBtn;

        private GameObject none;
        private GameObject itemObj;

        /// <summary>
        /// Refine level of curEquip as last drawn by updateAll; updateItemCount uses it to find the
        /// next level's material cost.
        /// </summary>
        private uint refine = 1;
        /// <summary>
        /// Top refine level, read once when the view object is created; it also sets how many fire
        /// icons Init builds.
        /// </summary>
        readonly int maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();

        private ItemContainer curEquip;

        private UIToggle ckbAutoRefine;
        /// <summary>
        /// Auto-refine state: curAutoRefineEquiptId is the equipment id the loop started on,
        /// canUseAutoRefine comes from the vip check on open, and isDoingAuto is true while the
        /// loop runs and selects the stop label.
        /// </summary>
        private uint curAutoRefineEquiptId;
        private bool canUseAutoRefine;
        private bool isDoingAuto;

        static ClickCallback qx;

        /// <summary>
        /// Index 0 is the start label and index 1 the stop label; onRefine compares the button text
        /// with index 1 to tell which mode it is in.
        /// </summary>
        private string[] refineBtnLabels = new string[] { LanguageManager.GetWord("RefineView_1000"), LanguageManager.GetWord("RefineView_1100") };

        protected override void Init()
        {
            none = FindChild("right_OK");
            itemObj = FindChild("right_NO");

            equipName = FindInChild<UILabel>("right/equipName");
            attr = FindInChild<UILabel>("right/attr");
            attrAdd = FindInChild<UILabel>("right/attrAdd");
            rate = FindInChild<UILabel>("right/rate");
            itemName = FindInChild<UILabel>("right_NO/itemName");
            money = FindInChild<UILabel>("right_NO/money");
            equipIcon = FindInChild<UISprite>("right/equipIcon");
            item = FindChild("right_NO/itemIcon").AddMissingComponent<ItemContainer>().initContainer();
            item.transform.localScale = new Vector3(0.8f, 0.8f, 0);

            jiantou = FindInChild<UISprite>("right/jiantou");

            refineBtn = FindInChild<Button>("right_NO/refineBtn");

            // The material slot always shows item 100066, the same id whose bag count doRefine and
            // updateItemCount read.
            item.setGoods(100066, 0, true);
            item.updateGoodsSprite();
            item.setItemCount(1, false, true);
            SysItemVo itemvo = BaseDataMgr.instance.GetDataById<SysItemVo>(100066);
            itemName.text = ColorUtils.GetEquipColor(itemvo.color, itemvo.name);
            autoBuy = FindInChild<UIToggle>("right_NO/autoBuy");
            autoBuy.value = Singleton<RefineMode>.Instance.AutoBuyItem;
            // Keeps RefineMode.AutoBuyItem in step with the toggle, so the choice outlives closing
            // and reopening the view.
            EventDelegate.Add(autoBuy.onChange,delegate()
            {
                Singleton<RefineMode>.Instance.AutoBuyItem = autoBuy.value;
            });

            fires = new List<UISprite>();
            ckbAutoRefine = FindInChild<UIToggle>("right_NO/autoRefine");

            GameObject fire = FindChild("right/huo");

            UISprite xx = NGUITools.FindInChild<UISprite>(fire, "huo");
            xx.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            xx.grayAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
            xx.normalAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            xx.spriteName = "700002";

            // Builds one fire icon per refine level. Index 0 reuses the template object itself,
            // every other index is a clone, and indices 4, 7 and 11 get a different sprite. Each
            // icon sits 31 units right of the previous one, so index 2 lands at x = -170 + 62 =
            // -108.
            for (int i = 0; i < maxRefineLv; ++i)
            {
                GameObject g = fire;
                if (i > 0 && i != 4 && i != 7 && i != 11)
                {
                    g = Object.Instantiate(fire) as GameObject;
                    g.transform.parent = fire.transform.parent;
                    g.transform.localScale = Vector3.one;
                    xx = NGUITools.FindInChild<UISprite>(g, "huo");
                    xx.spriteName = "700002";
                }
                else if (i == 4 || i == 7 || i == 11)
                {
                    g = Object.Instantiate(fire) as GameObject;
                    g.transform.parent = fire.transform.parent;
                    g.transform.localScale = Vector3.one;
                    xx = NGUITools.FindInChild<UISprite>(g, "huo");
                    xx.spriteName = "700002_1";
                }
                g.transform.localPosition = new Vector3(-170 + i * 31, 40);
                xx = NGUITools.FindInChild<UISprite>(g, "huo");
                fires.Add(xx);
            }
            refineBtn.onClick = onRefine;
        }

        /// <summary>
        /// One button serves both modes: while auto refine runs it shows the stop label, and a
        /// click only stops the loop.
        /// </summary>
        private void onRefine(GameObject go)
        {
            if (refineBtn.label.text == refineBtnLabels[1])
            {
                StopAutoRefine(); 
                return;
            }
            doRefine();
        }

        /// <summary>
        /// Returns true only when a request is sent at once. It returns false with no request when
        /// there is no equipment, the level is already at the top, or isGoldEnough rejects the next
        /// level's cost. It also returns false when a confirm dialog is shown, so an auto loop
        /// stops there.
        /// </summary>
        private bool doRefine()
        {
            if (curEquip == null)
            {
                return false;
            }

            if (curEquip.GoodsInfo.equip[0].refine >= maxRefineLv)
            {
                MessageManager.Show(LanguageManager.GetWord("RefineView_200"), MessageManager.ShowType.NORMAL);
                return false;
            }

            if (!GoodsConst.isGoldEnough(Singleton<RefineMode>.Instance.GetCostMoney(curEquip.GoodsInfo.equip[0].refine + 1u), null))
            {
                return false;
            }

            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100066);
            SysItemVo cfg = BaseDataMgr.instance.GetDataById<SysItemVo>(100066);
            PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetLimitGoods(1, 96);
            // Without auto-buy and with none of the material in the bag, the player is only
            // offered the shop.
            if (!Singleton<RefineMode>.Instance.AutoBuyItem && num <= 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("RefineView_300") + cfg.name + LanguageManager.GetWord("RefineView_400"), LanguageManager.GetWord("ConfirmView.Ok"), delegate()
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.EQUIP_REFINE);
                });
            }
            else if (Singleton<RefineMode>.Instance.AutoBuyItem && num <= 0 && Singleton<RefineMode>.Instance.AutoBuyTips)
            {
                // With auto-buy on, an empty bag and tips still enabled, the price is shown first.
                // Confirming turns tips off for later attempts, re-arms auto mode from the
                // checkbox and sends the request.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("RefineView_500"), cfg.name, limitGoods.price), LanguageManager.GetWord("ConfirmView.Ok"), delegate()
                {
                    Singleton<RefineMode>.Instance.AutoBuyTips = false;
                    isDoingAuto = canUseAutoRefine && ckbAutoRefine.value;
                    if (isDoingAuto)
                    {
                        curAutoRefineEquiptId = curEquip.Id;
                    }
                    Singleton<RefineControl>.Instance.Request14_3(curEquip.Id, Singleton<RefineMode>.Instance.AutoBuyItem);
                    Singleton<WaitingView>.Instance.DelayOpenView(refineBtn);
                });
            }
            else
            {
                // Every other case sends at once: there is material in the bag, or auto-buy is on
                // with tips already off. The auto state is re-read from the checkbox each time a
                // request goes out.
                isDoingAuto = canUseAutoRefine && ckbAutoRefine.value;
                if (isDoingAuto)
                {
                    curAutoRefineEquiptId = curEquip.Id;
                }
                Singleton<RefineControl>.Instance.Request14_3(curEquip.Id, Singleton<RefineMode>.Instance.AutoBuyItem);
                Singleton<WaitingView>.Instance.DelayOpenView(refineBtn);
                return true;
            }
            return false;
        }

        /// <summary>
        /// These subscriptions must match CancelUpdateHandler one for one, or the handlers stay
        /// attached to the static events and singletons.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            EquipList.AlchemyEquipSelected += selectEquip;
            EquipList.EquipListLoadFinished += equipListLoaded;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RefineMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            EquipList.AlchemyEquipSelected -= selectEquip;
            EquipList.EquipListLoadFinished -= equipListLoaded;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RefineMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only GoodsMode's goods update is acted on here, refreshing the material count; other
        /// senders and codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
        }

        private void selectEquip(ItemContainer item)
        {
            // Equipment with no EquipVo, or whose pos is 7, 8, 9 or 10, is ignored and the current
            // selection is kept.
            if (item.EquipVo != null && item.EquipVo.pos != 9 && item.EquipVo.pos != 8 && item.EquipVo.pos != 7 && item.EquipVo.pos != 10)
            {
                curEquip = item;
                updateAll();
            }
        }

        /// <summary>
        /// Acts only when the refine tab is active and nothing is selected yet; it then selects the
        /// first equipment unless that slot is empty.
        /// </summary>
        private void equipListLoaded(GameObject go)
        {
            if (Singleton<AlchemyView>.Instance.currentClickNavID != AlchemyView.NAVIGATION_TYPE.NAV_REFINE)
            {
                return;
            }

            if (Singleton<EquipList>.Instance.currentSelectedItem == null)
            {
                ItemContainer item = Singleton<EquipList>.Instance.GetFirstEquip();
                if (item != null)
                {
                    if (item.isEmpty())
                    {
                        return;
                    }
                    Singleton<EquipList>.Instance.SetSelectItem(item);
                    curEquip = item;
                    updateAll();
                }
            }
        }

        public void updateAll()
        {
            // The label and the enabled state are reset before the null check, so the button is
            // correct even with no equipment.
            refineBtn.label.text = isDoingAuto ? refineBtnLabels[1] : refineBtnLabels[0];
            refineBtn.isEnabled = true;

            if (curEquip == null)
            {
                return;
            }

            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.GoodsId);
            PEquip peq = curEquip.GoodsInfo.equip[0];
            equipName.text = string.Format("{0} {1}", ColorUtils.GetEquipColor(peq.color, vo.name), ColorUtils.GetColorText("[FED600]", "+" + peq.stren));
            equipName.color = ColorConst.WHITE_COLOR;
            equipIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            equipIcon.spriteName = vo.icon.ToString();
            refine = peq.refine;

            // Fires below the refine level are lit and the rest are grayed: at refine 3, indices 0
            // to 2 are normal and index 3 onward is gray.
            for (int i = 0; i < fires.Count; i++)
            {
                if (refine <= i)
                {
                    UIUtils.ChangeGrayShader(fires[i], 0);
                }
                else
                {
                    UIUtils.ChangeNormalShader(fires[i], 0);
                }
            }
            string attrAddStr;
            string rateStr;
            string moneyStr;
            int attrAddValue = Singleton<RefineMode>.Instance.GetAttrAdd(peq.refine);
            // At the top level there is no next step, so only the current bonus, a fixed rate text
            // and a cost of 0 are shown, and the arrow is hidden.
            if (peq.refine >= maxRefineLv)
            {
                attrAddStr = string.Format(LanguageManager.GetWord("RefineView_600"), attrAddValue + "%");
                rateStr = LanguageManager.GetWord("RefineView_700");
                moneyStr = "0";
                NGUITools.SetActive(jiantou, false);
            }
            else
            {
                int nextRateValue = Singleton<RefineMode>.Instance.GetAttrAdd(peq.refine + 1u);
                // The green part is the gain of the next level over the current one; for example,
                // current 10 and next 15 shows +5%.
                attrAddStr = string.Format(LanguageManager.GetWord("RefineView_800"), attrAddValue + "%", ColorUtils.GetColorText("[03cc04]", "+" + (nextRateValue - attrAddValue) + "%"));
                // GetRate returns hundredths of a percent, so integer division by 100 gives whole
                // percent: 4550 shows 45%.
                rateStr = string.Format(LanguageManager.GetWord("RefineView_900"), (uint)(Singleton<RefineMode>.Instance.GetRate(peq.refine + 1u) / 100) + "%");
                int needMoney = Singleton<RefineMode>.Instance.GetCostMoney(peq.refine + 1u);
                // The cost shows red when it exceeds the player's gold and green otherwise.
                moneyStr = ColorUtils.GetColorText(needMoney > MeVo.instance.gold ? "[db0d0d]" : "[03cc04]", needMoney.ToString());
                NGUITools.SetActive(jiantou, true);

                string addstr = string.Empty;
                // RefineMode.ListAddRate may hold an extra rate for each equipment pos. Its val is
                // in hundredths of a percent, so 250 adds +2.5%; a missing entry or 0 adds
                // nothing.
                if (Singleton<RefineMode>.Instance.ListAddRate != null && curEquip != null && curEquip.EquipVo != null)
                {
                    PKeyValue keyValue = Singleton<RefineMode>.Instance.ListAddRate.Find(o => o.key == curEquip.EquipVo.pos);
                    if (keyValue != null)
                    {
                        uint addrate = keyValue.val;
                        if (addrate != 0)
                        {
                            addstr = ColorUtils.GetColorText("[03cc04]", "+" + addrate / (float)100 + "%");
                        }
                    }
                }

                rateStr += addstr;
            }

            attrAdd.text = attrAddStr;
            rate.text = rateStr;
            money.text = moneyStr;

            // The attribute shown is the first id in the equipment's stren_type list. The bonus is
            // value * percent / 100 in integer math, so 250 at 12% gives +30.
            int stren_type = StringUtils.GetStringToInt(vo.stren_type)[0];
            string nameStr = PlayerConst.getPropertyNameById((PropertyConst)stren_type);
            int value = GoodsConst.GetEquipProperty(vo, peq, false);
            int addValue = value * attrAddValue / 100;
            attr.text = nameStr + " " + value + ColorUtils.GetColorText("[03cc04]", "+" + addValue + "(" + attrAddValue + "%)");

            updateItemCount();

            // Called last, so each refresh while auto refine is on schedules the next attempt.
            doAutoRefine();
        }

        private void updateItemCount()
        {
            if (curEquip == null)
            {
                return;
            }
            // At the top level the material panel is swapped for the right_OK object.
            if (curEquip.GoodsInfo.equip[0].refine >= maxRefineLv)
            {
                none.SetActive(true);
                itemObj.SetActive(false);
                return;
            }
            itemObj.SetActive(true);
            none.SetActive(false);
            // The needed count is element 1 of the next level's goods_re. The label reads bag/need
            // and turns red when the bag holds fewer.
            uint nextlv = (uint)(refine + 1);
            SysPurify purify = BaseDataMgr.instance.GetDataById<SysPurify>(nextlv);
            int needCount = (int)purify.goods_re[1];
            int countInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100066);
            item.labelNumber.text = string.Format("{0}/{1}", countInBag, needCount);
            item.labelNumber.color = countInBag >= needCount ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
        }

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override int panelID { get { return 124; } }

        /// <summary>
        /// Auto refine is offered only at vip 8 or above, and it starts unchecked every time the
        /// view opens.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            curAutoRefineEquiptId = 0;
            canUseAutoRefine = MeVo.instance.vip >= 8;
            ckbAutoRefine.value = false;
            ckbAutoRefine.SetActive(canUseAutoRefine);
        }

        /// <summary>
        /// Closes the shared EquipList only when it is parented under this view. Clearing the auto
        /// state here makes any pending timer callback return without acting.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (Singleton<EquipList>.Instance.IsOpened && Singleton<EquipList>.Instance.parent == this.gameObject.transform)
            {
                Singleton<EquipList>.Instance.CloseView();
            }
            isDoingAuto = false;
            curAutoRefineEquiptId = 0;
        }

        private void doAutoRefine()
        {
            // No loop runs when auto mode is off or not allowed, no equipment id is recorded, or
            // the equipment is already at the top level.
            if (!isDoingAuto || !canUseAutoRefine || curAutoRefineEquiptId == 0 || curEquip.GoodsInfo.equip[0].refine >= maxRefineLv)
            {
                return;
            }

            // The retry runs after 0.5 seconds, so by then the view may have closed or the
            // selection may have changed.
            vp_Timer.In(0.5f, delegate()
            {
                //防止关闭界面，协议延时返回，导致操作已关闭的gameobject
                if (this.gameObject == null || !IsOpened || !isDoingAuto)
                {
                    return;
                }
                //处理需要精炼的装备与当时的装备不一致的问题
                if (curEquip.GoodsInfo.id != curAutoRefineEquiptId)
                {
                    StopAutoRefine();
                }
                else if (!doRefine())
                {
                    StopAutoRefine();
                }
            });
        }

        /// <summary>
        /// Does nothing unless auto mode is on. Otherwise it clears auto mode and calls updateAll,
        /// which restores the start label and, with isDoingAuto now false, schedules nothing
        /// further.
        /// </summary>
        public void StopAutoRefine()
        {
            if (this.gameObject == null || !IsOpened)
            {
                return;
            }
            if (isDoingAuto)
            {
                isDoingAuto = false;
                curAutoRefineEquiptId = 0;
                updateAll();
            }
        }
    }
}
