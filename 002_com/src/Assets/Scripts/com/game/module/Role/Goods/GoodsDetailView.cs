/*
 * Shows the detail panel for the goods entry held in GoodsView's currentGoods: name, owned count,
 * a description or attribute bonus text, and a count selector. The use button does one of four
 * things: use in place, batch use, combine, or open a guide. HandleAfterOpenView calls
 * showGoodsDetail, which asks CheckCanMerge first; when that returns true the panel is in combine
 * mode, with a total cost and a max count taken from the bag count. The count buttons keep
 * currentUseCount between 1 and curCanUseMaxCount, and setCountFormat redraws the labels.
 * onUseClicked sends the request through GoodsControl, whose reply handlers reset currentUseCount,
 * then redraw or close this view.
 */
using System.Collections.Generic;
using com.game.consts;
using Assets.Scripts.com.game.module.Wabao;
using Com.Game.Module.Exchange;
using com.game.Public.Message;
using com.game.vo;
using Proto;
using PCustomDataType;
using com.game.data;
using System;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Trump;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsDetailView : BaseView<GoodsDetailView>
    {
        public override string url
        {
            get { return "UI/Bag/GoodsDetailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private Button closeButton;
        private UILabel lblGoodsName;
        private UILabel lblGoodsCount;
        private UILabel lblUseTip;
        private UILabel lblUse;
        private UILabel lblSell;
        private UILabel lblMergeCost;
        private UILabel lblMerge;
        private UILabel lblSelectCount;

        /// <summary>
        /// Public so that it can be handed to WaitingView.DelayOpenView after each request sent
        /// from onUseClicked.
        /// </summary>
        public Button btnUse;
        private Button btnSell;
        private GameObject selectNumObj;
        private GameObject mergeCostObj;
        private Button btnDecrease;
        private Button btnIncrease;
        private Button btnAll;
        private UILabel lblUseCount;

        private ItemContainer iconContainer;
        /// <summary>
        /// Target item id found in the composite relations table for the shown goods. Zero means no
        /// combine target, and setCountFormat and onUseClicked branch on this value.
        /// </summary>
        private uint combimeGoodId;
        /// <summary>
        /// Price of one combine, parsed from the target item's other field. setCountFormat
        /// multiplies it by the selected count to show the total cost.
        /// </summary>
        private uint combimeOneCost = 0;

        /// <summary>
        /// Public because GoodsControl sets it back to 1 before it redraws this view after a server
        /// reply.
        /// </summary>
        public int currentUseCount = 1;
        /// <summary>
        /// Upper bound for the count selector. It is normally the stack count, and in combine mode
        /// it is the number of combines the bag can afford.
        /// </summary>
        private int curCanUseMaxCount = 1; 


        /// <summary>
        /// Looks up child widgets by path, so these paths must match the prefab loaded from url,
        /// then wires the buttons. Only the close button uses +=; every other handler is assigned
        /// directly to onClick.
        /// </summary>
        protected override void Init()
        {
            closeButton = FindInChild<Button>("btn_close");
            if (closeButton != null)
            {
                closeButton.clickDelegate += delegate {
                    CloseView();
                };
            }

            lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
            lblUseTip = FindInChild<UILabel>("background/lblUseTip");
            lblMergeCost = FindInChild<UILabel>("background/MergeCost/lblPrice");
            lblMerge = FindInChild<UILabel>("background/lblMerge");
            lblSelectCount = FindInChild<UILabel>("background/lblCount");

            lblUse = FindInChild<UILabel>("btn_use/lblUse");
            lblSell = FindInChild<UILabel>("btn_sell/lblSell");
            
            btnUse = FindInChild<Button>("btn_use");
            btnSell = FindInChild<Button>("btn_sell");

            GameObject go = FindInChild<Transform>("background/sprite_icon").gameObject;
            // AddMissingComponent reuses an ItemContainer already on the icon object or adds one,
            // and initContainer must run before showGoodsDetail calls setGoods on it.
            iconContainer = go.AddMissingComponent<ItemContainer>();
            iconContainer.initContainer();
            mergeCostObj = FindChild("background/MergeCost");
            selectNumObj = FindChild("background/numSelect");
            btnDecrease = FindInChild<Button>("background/numSelect/btn_decrease");
            btnDecrease.onClick = onDecreaseCount;
            btnIncrease = FindInChild<Button>("background/numSelect/btn_increase");
            btnIncrease.onClick = onIncreaseCount;
            btnAll = FindInChild<Button>("background/numSelect/btn_all");
            lblUseCount = FindInChild<UILabel>("background/numSelect/use_count/Label");
            btnAll.onClick = onAllClicked;
            btnUse.onClick = onUseClicked;
            btnSell.onClick = onSellClicked;
        }

        private void onIncreaseCount(GameObject go)
        {
            // With a max of 0, for example a combine where the bag holds too few items, the count
            // is not raised.
            if (curCanUseMaxCount <= 0)
                return;

            currentUseCount++;
            // Clamps to the max. With a max of 5 and a count of 5, one press gives 6, which is set
            // back to 5.
            if (currentUseCount >= curCanUseMaxCount)
                currentUseCount = curCanUseMaxCount;
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void onDecreaseCount(GameObject go)
        {
            // Only lowers the count, so the only bound checked here is the floor of 1.
            currentUseCount--;
            if (currentUseCount <= 0)
                currentUseCount = 1;
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        private void onAllClicked(GameObject go)
        {
            if (curCanUseMaxCount <= 0)
                return;

            currentUseCount = curCanUseMaxCount;
            setCountFormat(currentUseCount, curCanUseMaxCount);
        }

        /// <summary>
        /// Draws "current/total" and picks the use label by whether more than one is selected. In
        /// combine mode it also shows the total cost; for example, 3 selected at a unit cost of 20
        /// shows 60.
        /// </summary>
        private void setCountFormat(int current , int total)
        {
            lblUseCount.text = string.Format("{0}/{1}", current, total);
            if (combimeGoodId > 0)
            {
                lblUse.text = current > 1 ? LanguageManager.GetWord("GoodsDetailView_100") : LanguageManager.GetWord("GoodsDetailView_200");
                lblMergeCost.text = (current * combimeOneCost).ToString();
            }
            else
            {
                lblUse.text = current > 1 ? LanguageManager.GetWord("GoodsDetailView_300") : LanguageManager.GetWord("GoodsDetailView_400");
            }
        }

        private void onSellClicked(GameObject go)
        {
            // Opens the sell dialog; GoodsControl's sell reply handler later updates this view and
            // the dialog.
            Singleton<GoodsSellView>.Instance.OpenView();

        }

        /// <summary>
        /// The checks run in order and each can end the click early: level requirement, guild
        /// requirement, automatic digging, trump experience items, combine mode, and finally normal
        /// use. Every path that sends a request also opens WaitingView on btnUse.
        /// </summary>
        private void onUseClicked(GameObject go)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);
            // The item's lvl field is the level the player must have reached; the error text gets
            // that level filled in.
            if (vo.lvl > MeVo.instance.Level)
            {
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("GoodsDetailView_500"),vo.lvl));
                return;
            }

            // Item 610000 cannot be used while the player's guildId is 0.
            if (vo.id == 610000 && MeVo.instance.guildId == 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));
                return;
            }
            // When DiggerModle's listDiggerPosCountsId returns true for 610277 or 610278,
            // AutoWabao takes over and no use request is sent from here.
            if (vo.id == 610277 && (Singleton<DiggerModle>.Instance.listDiggerPosCountsId(610277)))
            {
                Singleton<DiggerModle>.Instance.AutoWabao(610277);
                return;
            }
            if (vo.id == 610278 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(610278))
            {
                Singleton<DiggerModle>.Instance.AutoWabao(610278);
                return;
            }
            // Otherwise the matching first-request flag is set on DiggerModle, and the click goes
            // on to the normal use path below.
            if(vo.id == 610277)
                Singleton<DiggerModle>.Instance.isFirstRequest_low = true;
            else if (vo.id == 610278)
                Singleton<DiggerModle>.Instance.isFirstRequest_high = true;
            // Trump experience items open TrumpExpView with this goodsId instead of sending a use
            // or combine request.
            if (GoodsConst.isTrumpExpItem(Singleton<GoodsView>.Instance.currentGoods.goodsId))
            {
                Singleton<TrumpExpView>.Instance.Show(Singleton<GoodsView>.Instance.currentGoods.goodsId,TrumpExpViewOpenType.BY_GOODSID);
            }
            else
            {
                if (combimeGoodId > 0)
                {
        
                    // Sends the combine target id and the selected count. mergeGoodsId records the
                    // source goodsId in GoodsMode and is set back to 0 in HandleBeforeCloseView.
                    Singleton<GoodsControl>.Instance.combineGoods(combimeGoodId, (uint)currentUseCount);
                    Singleton<GoodsMode>.Instance.mergeGoodsId = Singleton<GoodsView>.Instance.currentGoods.goodsId;
                    Singleton<WaitingView>.Instance.DelayOpenView(btnUse);
                }
                else
                {
                    if (vo.can_use)
                    {
                        // A direction of 0 means the item is used in place. Any other value is
                        // passed to UIGuideConst.openByUIGuideID as a guide id.
                        if (vo.direction == 0)
                        {
                            // Counts above 1 go out as a batch use of this bag entry's id; a count
                            // of exactly 1 is sent as a single use with an empty name.
                            if (currentUseCount > 1)
                            {
                                Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsView>.Instance.currentGoods.id, (ushort)currentUseCount);
                                Singleton<WaitingView>.Instance.DelayOpenView(btnUse);
                            }
                            else if (currentUseCount == 1)
                            {
                                Singleton<GoodsControl>.Instance.UseGoods(Singleton<GoodsView>.Instance.currentGoods.id, "");
                                Singleton<WaitingView>.Instance.DelayOpenView(btnUse);
                            }
                        }
                        else
                        {
                            UIGuideConst.openByUIGuideID(vo.direction);
                        }
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_700"), MessageManager.ShowType.NORMAL);
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is drawn when GoodsView has no current goods.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            PGoods good = Singleton<GoodsView>.Instance.currentGoods;
            if (good != null)
                showGoodsDetail(good);
        }

        /// <summary>
        /// Resets the selector, the combine target and GoodsMode's mergeGoodsId, so the next open
        /// does not carry over the previous item's state.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            combimeGoodId = 0;
            Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
        }

        /// <summary>
        /// Redraws every part of the panel for one goods entry. It is called on open and by
        /// GoodsControl after use, batch use, sell, combine and list replies. Optional widgets are
        /// hidden first, then switched back on by the combine check or by the use rules.
        /// </summary>
        public void showGoodsDetail(PGoods goods)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);


            // Clears the previous item's target before CheckCanMerge looks this item up again.
            combimeGoodId = 0;

            //在退出装备栏时，刷新道具界面会报空
            iconContainer.setGoods(goods.goodsId, goods.id,true);
            iconContainer.updateGoodsSprite();
            lblGoodsName.text = vo.name;
            // The count value is wrapped in an NGUI color tag between two localized text pieces.
            lblGoodsCount.text = LanguageManager.GetWord("GoodsDetailView_800") + string.Format("[03cc04]{0}[-]",goods.count.ToString()) + LanguageManager.GetWord("GoodsDetailView_900");
            string tip;
            bool isExpire = false;
            // For property items, the attr string is parsed into one line per attribute. For
            // example, the entry "2,33.3" becomes the name of property 2 followed by " + 33.3".
            // Entries that do not split into exactly two parts are skipped.
            if (vo.type == (int)GoodsConst.GOODS_TYPE.KEY_VALUE && vo.subtype == (int)GoodsConst.GOODS_SUBTYPE.TYPE_FOR_PROPERTY)
            {
                string[] result = StringUtils.GetValueCost(vo.attr);
                var value = string.Empty;
                if (result.Length > 0)
                {
                    //    格式: "1,10.2|2,33.3|3,55.5|4,44" 属性加成;int类型加成;浮点 ，多属性以 ｜ 分割
                    foreach (string ss in result)
                    {
                        var sss = ss.Split(',');
                        if (sss.Length == 2)
                        {
                            var propertyID = Convert.ToUInt32(sss[0]);
                            // InvariantCulture makes "." the decimal separator whatever the device
                            // locale is.
                            var val = Convert.ToSingle(sss[1], System.Globalization.CultureInfo.InvariantCulture);
                            var name = PlayerConst.getPropertyNameById((PropertyConst)propertyID);
                            // A newline is added only before the second and later entries, so the
                            // text has no leading blank line.
                            value += (string.IsNullOrEmpty(value) ? string.Empty : "\n") + name + " + " + val;
                        }
                    }
                }
                tip = value;
            }
            else if (vo.type == (int)GoodsConst.GOODS_TYPE.MENSTRUE)
            {
                //只有药品有有效期
                tip = vo.desc;
                // Expired medication sets isExpire, which skips the combine check below.
                // Medication that has not expired gets its expiry time, formatted by TimeUtil,
                // appended in a color tag.
                if (vo.subtype == (int)GoodsConst.GOODS_MASSTRUE_SUBTYPE.MEDICATION && GoodsConst.isExpire(goods))
                {
                    tip = tip + "";
                    isExpire = true;
                }
                else if (vo.subtype == (int)GoodsConst.GOODS_MASSTRUE_SUBTYPE.MEDICATION)
                    tip = tip + string.Format("[03cc04]{0}[-]",LanguageManager.GetWord("GoodsDetailView_1000") + TimeUtil.GetTimeYyyymmddHhmmss(goods.expire));
            }
            else
                tip = vo.desc;
            lblUseTip.text = tip;


            // Sell follows can_sell, and every optional part is hidden here before the steps below
            // decide what to show.
            btnSell.SetActive(vo.can_sell);
            selectNumObj.SetActive(false);
            lblMerge.SetActive(false);
            lblSelectCount.SetActive(false);
            mergeCostObj.SetActive(false);

            bool needResearch = false;
            // Only items that have not expired are checked for a combine target.
            if (!isExpire)
            {
                needResearch = CheckCanMerge(goods.goodsId);
                lblMerge.SetActive(needResearch);
                mergeCostObj.SetActive(needResearch);
                selectNumObj.SetActive(needResearch);
                // In combine mode the count, labels and cost were already set inside
                // CheckCanMerge, so the use rules below and the btnUse visibility step are
                // skipped.
                if (needResearch)
                {
                    return;
                }
            }

            // For usable items the label depends on whether the goodsId is equipment. The count
            // selector and its label show only for in-place use (direction 0).
            if (vo.can_use)
            {
                lblUse.text = (GoodsConst.IsEquip(goods.goodsId)) ? LanguageManager.GetWord("GoodsDetailView_1100") : LanguageManager.GetWord("GoodsDetailView_1200");
                selectNumObj.SetActive(vo.direction == 0);
                lblSelectCount.SetActive(vo.direction == 0);
            }

            // 默认每次使用1个，而不是最大值
            currentUseCount = 1;
            // Outside combine mode, the selector's max is the whole stack.
            curCanUseMaxCount = goods.count;
            setCountFormat(currentUseCount, curCanUseMaxCount);

            // For items with type 50 and subtype 1, the use button is hidden when ExchangeMode
            // lists the id in ExchangeGoodsIds. All other items show it.
            if (vo.type == 50 && vo.subtype == 1)
            {
                // 不能使用兑换的物品
                btnUse.SetActive(!Singleton<ExchangeMode>.Instance.ExchangeGoodsIds.Contains((uint)vo.id));
            }
            else
            {
                btnUse.SetActive(true);
            }
        }

        /// <summary>
        /// 检测道具能否合成，如果可以合成则显示合成数显示，并刷新相关参数显示，如果不可以，则返回false
        /// </summary>
        /// <returns></returns>
        private bool CheckCanMerge(uint goodId)
        {
            //获取合成信息
            Dictionary<uint, uint> relations = BaseDataMgr.instance.getCompositeRelations();
            // An item with no entry in the relations table gets 0, which means no combine target.
            combimeGoodId = relations.ContainsKey(goodId) ? relations[goodId] : 0;
            if (combimeGoodId == 0)
            {
                //没有可合成新道具
                return false;
            }
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goodId);
            SysItemVo combineVo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
            //可合成挞币的物品
            if (goodsVo.cost != 1)
            {
                // Only source items whose cost field is 1 enter combine mode.
                return false;
            }
            lblUse.text = LanguageManager.GetWord("GoodsDetailView_1300");
            //显示合成数
            int[] costGoodsData = StringUtils.GetArrayStringToInt(combineVo.formula);
            int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId);
            // The required amount takes the first color tag when the bag holds at least that many
            // and the second tag otherwise. For example, 10 owned against 3 needed uses the first
            // tag.
            lblMerge.text = LanguageManager.GetWord("GoodsDetailView_1400") + (ownCount >= costGoodsData[1] ? "[03cc04]" : "[db0d0d]")
                + costGoodsData[1] + LanguageManager.GetWord("GoodsDetailView_1500") + ColorUtils.GetEquipColor(combineVo.color, combineVo.name);
            //刷新合成挞币
            combimeOneCost = UInt32.Parse(combineVo.other);
            //刷新最大使用数
            currentUseCount = 1;
            // Integer division: 10 owned with 3 per combine gives a max of 3. If 2 are owned, the
            // max is 0, and the increase and all buttons then do nothing.
            curCanUseMaxCount = ownCount / costGoodsData[1];
            setCountFormat(currentUseCount, curCanUseMaxCount);
            return true;
        }
    }
}
