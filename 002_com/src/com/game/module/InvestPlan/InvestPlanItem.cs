/*
 * Drives one reward row of the invest plan panel. Init binds the row to a prefab, hides it and
 * looks up its widgets, so it must run before either fill method. SePlanInfo fills the labels, the
 * claim button state and the reward icon from a PlanVo, then shows the row. Clicking the button
 * asks InvestPlanControl for that plan's reward, opens a waiting view and flags InvestPlanView as
 * claiming. SeDailyGoalInfo reuses the same widgets to show a daily goal reward with both labels
 * cleared.
 */
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.utils;

namespace com.game.module.InvestPlan
{
    public class InvestPlanItem
    {
        public GameObject guildGameObejct;
        public PlanVo planInfo;

        private UILabel labCondition;
        private UILabel labInfo;
        private Button btnGet;
        private UISprite hasGet;

        private ItemContainer rewardContainer;

        public InvestPlanItem()
        { }

        public void Init(GameObject obj)
        {
            guildGameObejct = obj;
            guildGameObejct.SetActive(false);
            initView();
        }

        private void initView()
        {
            btnGet = NGUITools.FindInChild<Button>(guildGameObejct, "btn_quxiao");
            labCondition = NGUITools.FindInChild<UILabel>(guildGameObejct, "condition");
            labInfo = NGUITools.FindInChild<UILabel>(guildGameObejct, "info");
            hasGet = NGUITools.FindInChild<UISprite>(guildGameObejct, "hasget");

            GameObject rewardOjb = NGUITools.FindChild(guildGameObejct, "reward");
            // AddMissingComponent reuses an ItemContainer already on the "reward" child or adds
            // one, so calling Init again on the same prefab does not stack containers.
            rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(rewardOjb);
            rewardContainer.initContainer();
            Singleton<ItemManager>.Instance.InitItem(rewardContainer, Singleton<ItemManager>.Instance.EMPTY_ICON,
                                                     ItemType.BaseGoods);
        }

        public void SePlanInfo(PlanVo planInfo)
        {
            this.planInfo = planInfo;

            string isBuyInfo = string.Empty;
            // The progress suffix is added only after the plan is bought and progress is still
            // below need[1]; for example, plan 3 with need[1] 7 appends "(3/7)" in colour tags.
            if (Singleton<InvestPlanView>.Instance.hasBuy && planInfo.plan < planInfo.need[1])
            {
                string tips = "(" + planInfo.plan + "/" + planInfo.need[1] + ")";
                string color = planInfo.plan >= planInfo.need[1] ? "[03cc04]" : "[FED600]";
                isBuyInfo = color + tips + "[-]";
            }
            labCondition.text = planInfo.des_b + isBuyInfo;
            labInfo.text = planInfo.des_a;

            // hasGet 0 shows a grey, disabled button, and 1 shows an enabled white button. Any
            // other value hides the button and shows the claimed sprite instead.
            switch (planInfo.hasGet)
            {
                case 0:
                    btnGet.label.text = LanguageManager.GetWord("InvestPlanItem_500");
                    btnGet.isEnabled = false;
                    btnGet.background.color = btnGet.label.color = Color.gray;
                    NGUITools.SetActive(hasGet, false);
                    btnGet.SetActive(true);
                    break;
                case 1:
                    btnGet.label.text = LanguageManager.GetWord("InvestPlanItem_400");
                    btnGet.isEnabled = true;
                    btnGet.background.color = btnGet.label.color = Color.white;
                    NGUITools.SetActive(hasGet, false);
                    btnGet.SetActive(true);
                    break;
                default:
                    btnGet.SetActive(false);
                    NGUITools.SetActive(hasGet, true);
                    break;
            }
            rewardContainer.SetActive();
            rewardContainer.setTipsActive(true);
            rewardContainer.setGoods(planInfo.rewardId);
            rewardContainer.updateGoodsSprite();
            rewardContainer.setItemCount(planInfo.num, true);
            guildGameObejct.SetActive(true);
            // The handler is reassigned on every fill, so a click always claims the planInfo set
            // most recently.
            btnGet.onClick = GetOnClick;
        }

        private void GetOnClick(GameObject go)
        {
            Singleton<InvestPlanControl>.Instance.GetInvestPlanReward(planInfo.planId);
            Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
            Singleton<InvestPlanView>.Instance.getingReward = true;
        }

        public void SeDailyGoalInfo(uint id)
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDailyGoalVo(id);
            rewardContainer.SetActive();
            rewardContainer.setTipsActive(true);
            // The first parsed value of item_reward goes to setGoods, and the second goes both to
            // setGoods and to the shown count; the string needs at least two numbers or indexing
            // fails.
            int[] rewards = StringUtils.GetStringToInt(vo.item_reward);
            rewardContainer.setGoods((uint)rewards[0], (uint)rewards[1]);
            rewardContainer.updateGoodsSprite();
            rewardContainer.setItemCount((uint)rewards[1], true);
            labCondition.text = string.Empty;
            labInfo.text = string.Empty;
            btnGet.SetActive();
        }
    }
}
