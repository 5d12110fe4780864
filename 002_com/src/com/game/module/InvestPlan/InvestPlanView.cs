/*
 * Shows one investment plan group as a scrolling list of rows, with a buy button and price taken
 * from the selected plan's config. Opening the view builds one PlanVo per config entry in the same
 * group, and UpdateGridItems merges the stored InvestPlanMode state into those rows. Afterwards
 * the view refreshes only when InvestPlanMode raises UPDATE_INVEST_INFO.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using System;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;

namespace com.game.module.InvestPlan
{
    class InvestPlanView : test.BaseView<InvestPlanView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public UIScrollView scrollView;
        public UIGrid       grid;
        public UnityEngine.GameObject baseGridItem;

        /// <summary>
        /// The first element wraps the template row found in Init; further rows are clones of it
        /// that are added as needed and never destroyed.
        /// </summary>
        private List<InvestPlanItem> investItemList;

        private Button btnBuy;

        private UILabel buyCost;
        private UILabel lblDes;

        /// <summary>
        /// defaultPlanId selects both the group shown and the plan bought; OpenView(id) replaces
        /// it.
        /// </summary>
        private uint defaultGroupId = 1;
        private ushort defaultPlanId = 1001;

        private List<PlanVo> _planVos;  //投资详情

        /// <summary>
        /// While this is true, the next UpdateGridItems skips grid.Reposition, so the scroll
        /// position stays where it is; the flag is cleared after each refresh.
        /// </summary>
        public bool getingReward = false;
        public bool hasBuy = false;
       
        protected override void Init()
        {
            scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "scrollView");
            grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "scrollView/grid");
            baseGridItem = NGUITools.FindChild(this.gameObject, "scrollView/grid/item");

            investItemList = new List<InvestPlanItem>();
            // The template row itself becomes the first data row, so there is always at least one
            // row.
            InvestPlanItem item = new InvestPlanItem();
            item.Init(baseGridItem);
            investItemList.Add(item);

            btnBuy = FindInChild<Button>("head/btn_queding");
            btnBuy.onClick += onBuyClicked;

            buyCost = FindInChild<UILabel>("head/lingshi");
            lblDes = FindInChild<UILabel>("head/info");

            // After each grid reposition, the scroll view resets its position to fit the new
            // content.
            grid.onReposition = scrollView.ResetPosition;

        }

        /// <summary>
        /// Rows are built in the order the config dictionary lists its values, keeping only entries
        /// in the selected plan's group. need is kept only when it parses to at least 2 values, and
        /// the first two goods values become reward item id and count. _planVos must exist before
        /// UpdateGridItems runs.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(defaultPlanId);
            buyCost.text = vo.price.ToString();
            lblDes.text = vo.remark;

            _planVos = new List<PlanVo>();

            Dictionary<uint, System.Object>.ValueCollection items = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values;
            foreach (SysInvestmentVo itemVo in items)
            {
                if (vo.group != itemVo.group) continue;

                PlanVo planVo = new PlanVo();
                planVo.planId = (ushort)itemVo.id;
                planVo.des_a = itemVo.desc_a;
                planVo.des_b = itemVo.desc_b;
                int[] need = StringUtils.GetArrayStringToInt(itemVo.need);
                if (need.Length >= 2)
                {
                    planVo.need = need;
                }
                int[] rewards = StringUtils.GetArrayStringToInt(itemVo.goods);
                if (rewards.Length >= 2)
                {
                    planVo.rewardId = (uint)rewards[0];
                    planVo.num = (uint)rewards[1];
                }
                _planVos.Add(planVo);
            }

            UpdateGridItems();
            getingReward = false;
        }

        public void OpenView(ushort id)
        {
            // Stored before the base OpenView so the header and group lookups that follow use this
            // plan.
            defaultPlanId = id;
            OpenView();
        }
        private void onBuyClicked(UnityEngine.GameObject go)
        {
            InvestPlanControl.Instance.BuyInvestPlan(defaultPlanId);
        }

        public override void RegisterUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
        }
       
        /// <summary>
        /// Other InvestPlanMode codes, such as the gift and activity codes, do not change this
        /// view.
        /// </summary>
        public override void DataUpdated(System.Object sender, int code)
        {
            if (code == InvestPlanMode.Instance.UPDATE_INVEST_INFO)
            {
                UpdateGridItems();
            }
        }

        /// <summary>
        /// Any stored investment in the plan's group counts as bought and disables the buy button.
        /// Rows are cloned until there are as many as plans: 1 row and 4 plans add 3 clones. Rows
        /// beyond the plan count are hidden, not removed.
        /// </summary>
        private void UpdateGridItems()
        {
            hasBuy = false;

            List<PCustomDataType.PInvestment> curItems = InvestPlanMode.Instance.getListPlanById(defaultPlanId);

            if (curItems != null && curItems.Count > 0)
            {
                hasBuy = true;
                btnBuy.label.text = LanguageManager.GetWord("InvestPlanView_400");
                NGUITools.SetButtonEnabled(btnBuy, false);
            }
            else
            {
                btnBuy.label.text = LanguageManager.GetWord("InvestPlanView_500");
                NGUITools.SetButtonEnabled(btnBuy, true);
            }

            int itemLength = investItemList.Count;
            int dataLength = _planVos.Count;
            for (int i = 0; i < dataLength - itemLength; i++)
            {
                UnityEngine.GameObject go = UnityEngine.Object.Instantiate(baseGridItem) as UnityEngine.GameObject;
                go.gameObject.name = baseGridItem.gameObject.name;
                go.transform.parent = baseGridItem.transform.parent.transform;
                go.transform.localPosition = UnityEngine.Vector3.zero;
                go.transform.localRotation = UnityEngine.Quaternion.identity;
                go.transform.localScale = UnityEngine.Vector3.one;
                NGUITools.SetLayer(go, UnityEngine.LayerMask.NameToLayer("NGUI"));

                InvestPlanItem item = new InvestPlanItem();
                item.Init(go);
                investItemList.Add(item);
            }

            for (int i = 0; i < _planVos.Count; i++)
            {
                // Copies state and n from the stored investment with the same plan id onto its
                // row; rows with no stored entry keep their current values.
                if (hasBuy)
                {
                    foreach (PCustomDataType.PInvestment itemVo in curItems)
                    {
                        if (_planVos[i].planId == itemVo.id)
                        {
                            _planVos[i].hasGet = itemVo.state;
                            _planVos[i].plan = itemVo.n;
                        }
                    }
                }
            }

            for (int i = 0; i < investItemList.Count; i++)
            {
                if (i < dataLength)
                {
                    investItemList[i].SePlanInfo(_planVos[i]);
                }
                else
                {
                    investItemList[i].guildGameObejct.SetActive(false);
                }
            }

            if (!getingReward)
            {
                grid.Reposition();
            }
            getingReward = false;

        }
    }
}
