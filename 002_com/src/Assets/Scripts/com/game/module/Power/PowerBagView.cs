/*
 * Shows the power bag as a grid of item slots split across five tabs, and lets the player open a
 * power's tip, go to the collection view, or combine all eligible fragments at once. Opening the
 * view asks PowerControl for bag data. PowerMode then raises update code 1, which refills the grid
 * from PowerMode.bagList without moving the scroll position. Choosing a tab parses the toggle's
 * name into selectPowerType, filters the bag into powerList, and rebuilds the slots with a scroll
 * reset. Slot GameObjects are pooled in icList and named by their index, which is how a click
 * finds its power in powerList.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.net.interfaces;
using Com.Game.Module.Manager;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerBagView : BaseView<PowerBagView>
    {
        /// <summary>
        /// Tab toggles found at bag/function/1 through 5, stored at their name minus one; each
        /// toggle's name is also parsed as the power type that tab shows.
        /// </summary>
        private UIToggle[] togList;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        /// <summary>
        /// Parent that setPowerTipsPos moves the power tip view under, so the tip appears inside
        /// this view's left area.
        /// </summary>
        private Transform leftTrans;

        private Button btnClose;
        public Button btnGotoCollect;
        private Button btnCombineAll;

        //参数设置
        private PCustomDataType.PPower leftPPower;
        /// <summary>
        /// Pool of grid slots; it only grows, and slots beyond the needed count are hidden rather
        /// than destroyed.
        /// </summary>
        private List<ItemContainer> icList = new List<ItemContainer>();
        /// <summary>
        /// Bag powers of the selected tab in PowerMode's sort order; entry i here is shown by slot
        /// icList[i], which onItemClick relies on.
        /// </summary>
        private List<PCustomDataType.PPower> powerList = new List<PCustomDataType.PPower>();

        /// <summary>
        /// 1-based tab to switch on when the view opens; both OpenView overloads set it and closing
        /// resets it to 1.
        /// </summary>
        private int selectTogIndex = 1;
        /// <summary>
        /// Tab used for filtering, taken from the active toggle's name, so it changes only when a
        /// toggle turns on.
        /// </summary>
        private uint selectPowerType = 1;

        public override string url
        {
            get { return "UI/Power/PowerBagView.assetbundle"; }
        }

        public override global::com.game.module.test.ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            togList = new UIToggle[5];
            for (int i = 1; i <= 5; i++)
            {
                togList[i - 1] = FindInChild<UIToggle>("bag/function/" + i);             
                togList[i - 1].onStateChange = onTogChange;
            }
            leftTrans = FindInChild<Transform>("left");
            scrollView = FindInChild<UIScrollView>("bag/ScrollView");
            grid = FindInChild<UIGrid>("bag/ScrollView/Grid");
            gridItemTemplate = FindChild("bag/ScrollView/Grid/item");
            // The template gets an ItemContainer before it is hidden, so every clone made in
            // UpdateBag already carries one.
            gridItemTemplate.AddMissingComponent<ItemContainer>().initContainer();
            gridItemTemplate.SetActive(false);           
            btnGotoCollect = FindInChild<Button>("bag/btn_goto_collect");
            btnCombineAll = FindInChild<Button>("bag/btn_onekey_combian");
            btnClose = FindInChild<Button>("bag/btn_close");
            btnGotoCollect.onClick = onBtnGotoCollect;
            btnCombineAll.onClick = onBtnCombineAll;
            btnClose.onClick = onCloseClick;
        }

        /// <summary>
        /// 当左侧打开这个界面的时候，要打开指定的表格
        /// </summary>
        public void OpenView(PCustomDataType.PPower pPower)
        {
            leftPPower = pPower;
            // The power's config type picks the tab, so the bag opens on the category of the power
            // passed in from the left side.
            selectTogIndex = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId).type;
            base.OpenView();
        }

        /// <summary>
        /// 右侧的正常打开，打开指定分类界面
        /// </summary>
        public void OpenView(int index)
        {
            selectTogIndex = index;
            leftPPower = null;
            base.OpenView();
        }


        protected override void HandleAfterOpenView()
        {
            // With no arguments this asks for the bag (type 1); if the bag was already fetched,
            // PowerControl raises update code 1 at once instead of sending.
            Singleton<PowerControl>.Instance.request1();
            // Every tip opened while this view is up gets placed by setPowerTipsPos; closing
            // clears this hook.
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.handleAfterOpen = setPowerTipsPos;
            if (leftPPower != null)
            {
                Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.openViewByPPower(leftPPower, Com.Game.Module.Tips.PopupRule.BorderDown, 0, 0, Assets.Scripts.com.game.module.Tips.PowerTipsType.Power);
                // Cleared so the tip for this power opens once per OpenView call.
                leftPPower = null;
            }
            // Turning the toggle on fires onTogChange, which sets selectPowerType and rebuilds the
            // grid for that tab.
            togList[selectTogIndex - 1].value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            // Resets the opening state so a plain reopen starts on tab 1 unless another index is
            // passed, then detaches and closes the tip view this view was placing.
            selectTogIndex = 1;
            leftPPower = null;
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.handleAfterOpen = null;
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only the bag code refreshes here; false keeps the current scroll position so a
            // server update does not jump the list.
            if (sender == Singleton<PowerMode>.Instance)
            {
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1)
                {
                    UpdateBag(false);
                }
            }
        }

        /// <summary>
        /// 准备数据
        /// </summary>
        void prepareData()
        {
            // A new list is built on each call, so powerList always matches the current tab. Tab n
            // keeps config types n and n + 10; for example, tab 2 keeps types 2 and 12 and drops
            // everything else, including types above 15.
            powerList = new List<PCustomDataType.PPower>();
            foreach (var power in Singleton<PowerMode>.Instance.bagList)
            {
                int type = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId).type;
                if (selectPowerType == 1)
                {
                    if (type == 1 || type == 11)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 2)
                {
                    if (type == 2 || type == 12)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 3)
                {
                    if (type == 3 || type == 13)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 4)
                {
                    if (type == 4 || type == 14)
                    {
                        powerList.Add(power);
                    }
                }
                else if (selectPowerType == 5)
                {
                    if (type == 5 || type == 15)
                    {
                        powerList.Add(power);
                    }
                }
            }
        }

        private void UpdateBag(bool needReposition = true)
        {
            prepareData();
            //先计算应该有的个数
            int count = powerList.Count;
            // Rounds the slot count up to a full row by removing the remainder and adding 8; e.g.
            // 13 powers at 8 per line gives 13 - 5 + 8 = 16.
            if (count % grid.maxPerLine != 0)
            {
                count = count - count % grid.maxPerLine + 8;
            }
            //最少6行
            if (count < grid.maxPerLine * 6)
            {
                // At least six full rows are always shown, so at 8 per line a bag of 3 powers
                // still gets 48 slots, 45 of them empty.
                count = grid.maxPerLine * 6;
            }
            //创建
            while (icList.Count < count)
            {
                var item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                // The zero-padded index becomes the name, e.g. slot 7 becomes 0007; onItemClick
                // parses it back to find the power.
                item.name = string.Format("{0:D4}", icList.Count);
                item.transform.localScale = gridItemTemplate.transform.localScale;
                var container = item.GetComponent<ItemContainer>();
                container.setTipsActive(false);
                icList.Add(container);
            }
            for (int i = 0; i < icList.Count; i++)
            {
                var container = icList[i];
                // Slots past count stay pooled but hidden. Slots between powerList.Count and count
                // show the empty icon with no click handler, so clicks on them never reach
                // onItemClick.
                if (i >= count)
                {
                    container.SetActive(false);
                }
                else if (i >= powerList.Count)
                {//空道具
                    container.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    container.buttonType = Button.ButtonType.None;
                    container.setItemCount(0, true);
                    container.GoodsId = 0;
                    container.onClick = null;
                }
                else
                {
                    var powerData = powerList[i];
                    container.SetActive(true);
                    // The number label stays blank for a single power, so only stacks of two or
                    // more show a count.
                    if (powerData.count > 1)
                    {
                        container.FindInChild<UILabel>("num").text = string.Empty + powerData.count;
                    }
                    else
                    {
                        container.FindInChild<UILabel>("num").text =string.Empty;
                    }
                    container.setGoods(powerData.powerId);
                    container.setItemCount(powerData.count, true);
                    container.updateGoodsSprite();
                    container.buttonType = Button.ButtonType.AlwaysClick;
                    container.onClick = onItemClick;
                }
            }
            // Only tab changes reset the scroll view and re-lay out the grid; data refreshes pass
            // false.
            if (needReposition)
            {
                scrollView.ResetPosition();
                grid.Reposition();
            }
        }

        void onTogChange(bool state)
        {
            if (!state)
            {
                return;
            }
            // Toggle names are the digits 1 to 5, so the name doubles as the power type to filter.
            // The off event of the previous toggle returned early above.
            selectPowerType = uint.Parse(UIToggle.current.name);
            UpdateBag(true);
        }

        private void onItemClick(GameObject go)
        {
            // Only filled slots carry this handler, and their names equal their powerList index,
            // so the index points at the power shown as long as powerList is unchanged since the
            // last UpdateBag.
            int index = int.Parse(go.name);
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.openViewByPPower(powerList[index], Com.Game.Module.Tips.PopupRule.BorderDown, 0, 0, Assets.Scripts.com.game.module.Tips.PowerTipsType.Power);
        }

        void setPowerTipsPos()
        {
            // Runs as the tip view's after-open hook. It parents the tip under leftTrans, moves it
            // to that layer so the same camera draws it, centres it there, and gives it a panel
            // depth one above this view so it draws on top.
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.gameObject.transform.parent = leftTrans;
            NGUITools.SetLayer(Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.gameObject, leftTrans.gameObject.layer);
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.gameObject.transform.localPosition = Vector3.zero;
            Singleton<Assets.Scripts.com.game.module.Tips.PowerTipsView>.Instance.gameObject.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
        }

        private void onBtnGotoCollect(GameObject go)
        {
            Singleton<global::com.game.module.PowerStar.PowerStarView>.Instance.OpenView();
            CloseView();
        }

        private void onBtnCombineAll(GameObject go)
        {
            // Builds one combine request per fragment that has enough copies. For each bag power
            // of type 11 to 15 listed in the composite relations, the target power's formula gives
            // the number of fragments needed, and only whole multiples are requested.
            List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
            Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations_power();

            uint suppliceOrig = 0;
            uint needOrigNum = 0;
            uint myOrigNum = 0;
            foreach (var power in Singleton<PowerMode>.Instance.bagList)
            {
                var data = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                //升级相关的才参与一键合成
                if (data.type >= 11 && data.type <= 15)
                {
                    if (dic.ContainsKey((uint)data.id))
                    {
                        // dic maps a fragment's config id to the config id of the power it
                        // combines into.
                        suppliceOrig = dic[(uint)data.id];
                        //需求能量表
                        var formla_data = BaseDataMgr.instance.GetDataById<SysPower>(suppliceOrig);
                        //需求能量数量
                        needOrigNum = (uint)StringUtils.GetArrayStringToInt(formla_data.formula)[1];
                        //拥有能量数量
                        var p = Singleton<PowerMode>.Instance.GetBagPowerByPowerId((uint)data.id);
                        // The needed amount is the second integer parsed from the target's formula
                        // string; the owned amount comes from the first bag entry with this config
                        // id, or 0 if none.
                        myOrigNum = p != null ? p.count : 0;
                        if (myOrigNum >= needOrigNum)
                        {
                            PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
                            keyValue.key = suppliceOrig;
                            // Whole combines only: 25 owned and 10 needed gives 25 / 10 = 2, and
                            // the other 5 stay in the bag.
                            keyValue.val = (ushort)(myOrigNum / needOrigNum);
                            list.Add(keyValue);
                        }
                    }
                }
            }
            // When nothing can be combined, only a message is shown and no request is sent.
            if (list.Count <= 0)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PowerBagView_100"),global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                // All requests are sent in one loop; only the last passes showTips 2, which picks
                // PowerControl's combine message, and the others pass 0.
                Singleton<PowerControl>.Instance.request7(list[i].key,(ushort)list[i].val, i == list.Count - 1 ? (byte)2 : (byte)0);
            }
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
