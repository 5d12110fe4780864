/*
 * Shows one daily goal, 17 by default, with its name, description, reward item and a single button
 * whose text and click action depend on the goal's state from DailyGoalMode. The view redraws when
 * DailyGoalMode raises code 1 or 2. On code 2 it also pops up the goal's reward in the new-items
 * alert.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.utils;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.vo;
using com.game.module.DailyGoal;
using com.game.module.Mall;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.InvestPlan
{
    class MouthCardView : test.BaseView<MouthCardView>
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

        private UILabel lblName;
        private UILabel lblDes;
        private Button btnGet;
        private UISprite hasGet;
        private ItemContainer rewardContainer;


        /// <summary>
        /// Used both as a SysDailyGoalVo config id and, cast to byte, as the DailyGoalMode goal id.
        /// </summary>
        private uint defaultPlanId = 17;

        protected override void Init()
        {
            lblName = FindInChild<UILabel>("head/name");
            lblDes = FindInChild<UILabel>("head/info");

            btnGet = FindInChild<Button>("item/btn_quxiao");
            hasGet = FindInChild<UISprite>("item/hasget");

            // The reward slot starts as an empty base-goods icon; UpdateView later fills in the
            // real item and count.
            rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/reward"));
            rewardContainer.initContainer();
            Singleton<ItemManager>.Instance.InitItem(rewardContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);


        }

        protected override void HandleAfterOpenView()
        {
            UpdateView();
        }

        public void OpenView(uint id)
        {
            defaultPlanId = id;
            OpenView();
        }

        private void onBuyClicked(UnityEngine.GameObject go)
        {

        }

        /// <summary>
        /// 注册数据更新监听
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            DailyGoal.DailyGoalMode.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 撤销数据更新监听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            DailyGoal.DailyGoalMode.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            
        }

        /// <summary>
        /// 处理数据更新
        /// </summary>
        public override void DataUpdated(System.Object sender, int code)
        {
            // Code 2 redraws the view and then, when the config's item_reward string is longer
            // than two characters, shows the reward that getReward returns for this goal.
            if (code == 1)
            {
                UpdateView();
            }
            if (code == 2)
            {
                UpdateView();
                SysDailyGoalVo daily = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
                if (daily != null && daily.item_reward.Length > 2)
                {
                    uint itemId = 0;
                    uint itemNum = 0;
                    DailyGoalObj.getReward(defaultPlanId, out itemId, out itemNum);

                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(itemId, itemNum);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                }
            }


        }

        /// <summary>
        /// Returns without changes when the config is missing. Each call first resets the button to
        /// its default label, shown and enabled, and hides the claimed mark, so a previous goal's
        /// look does not carry over.
        /// </summary>
        private void UpdateView()
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
            if (vo == null)
            {
                return;
            }
            lblName.text = vo.name;

            // In TW_CHECK mode the description is limited to one line and hidden whenever its text
            // contains "VIP".
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK){
                lblDes.maxLineCount = 1;
                lblDes.text = vo.desc;
                if (vo.desc.IndexOf("VIP") != -1)
                {
                    NGUITools.SetActive(lblDes, false);
                }
                else
                {
                    NGUITools.SetActive(lblDes, true);
                }
            } else
            {
                NGUITools.SetActive(lblDes, true);
                lblDes.text = vo.desc;
            }

            rewardContainer.SetActive(true);
            rewardContainer.setTipsActive(true);
            // The first parsed value is the reward item id and the second is its count, so
            // item_reward must parse to at least two integers.
            int[] itemReward = StringUtils.GetStringToInt(vo.item_reward);
            rewardContainer.setGoods((uint)itemReward[0], 0);
            rewardContainer.updateGoodsSprite();
            rewardContainer.setItemCount((uint)itemReward[1]);
            PCustomDataType.PDailyGoal goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)defaultPlanId);
            
            btnGet.label.text = LanguageManager.GetWord("MouthCardView_100");
            btnGet.SetActive(true);
            NGUITools.SetButtonEnabled(btnGet, true);
            NGUITools.SetActive(hasGet, false);
            // A missing goal leaves the default button as it is. State 0 sends the click to the
            // guide target in vo.direction, state 1 requests the reward while a waiting view is
            // open, and any other state hides the button and shows the claimed mark.
            if (goal != null)
            {
                if (goal.state == 0)//current
                {
                    if (defaultPlanId == 17)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_200");
                        btnGet.onClick = null;
                    }
                    else if (defaultPlanId == 18)
                    {
                        btnGet.label.text = LanguageManager.GetWord("MouthCardView_300");
                    }
                    // onClick is assigned rather than added to, so calling UpdateView again
                    // replaces the handler instead of stacking a new one.
                    btnGet.onClick = (go) =>
                    {
                        UIGuideConst.openByUIGuideID(vo.direction);
                    };
                    lblName.text = vo.name;
                }
                else if (goal.state == 1)//can get reward
                {
                    btnGet.onClick = (UnityEngine.GameObject obj) =>
                    {
                        Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
                        DailyGoalMode.Instance.GetReward((byte)vo.id);
                    };
                }
                else//get complete
                {
                    NGUITools.SetActive(hasGet, true);
                    btnGet.SetActive(false);
                    btnGet.onClick = null;
                }
                // For goal 17, once its state is not 0, the remaining day count from MallMode is
                // appended to the name through the MouthCardView_400 format.
                if (goal.state != 0 && defaultPlanId == 17)
                {
                    lblName.text = vo.name + string.Format(LanguageManager.GetWord("MouthCardView_400"), MallMode.Instance.mouthCardLeftDay);
                }         
            }
        }
    }
}
