/*
 * Builds one reward row in the recharge and spending activities panel from a pay data record. It
 * shows the condition text for the activity type, the claim state, an email or times note, and up
 * to four reward icons. The constructor wires the claim button to request the reward with the
 * activity id and this record's index, and RewardOk switches the row to its after-claim look.
 * State 1 shows the claim button and state 2 the claimed mark. The two repeatable single-recharge
 * types show a times note instead of the mark.
 */
namespace com.game.module.InvestPlan {
using System;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.CommonNewItemsAlert;

using StringUtils = com.game.utils.StringUtils;

    public class ActivitiesItem {
        private GameObject item;
        private GameObject hasget;
        private UILabel email;
        private PCustomDataType.PPayData data;
        private Button btnGet;
        private UILabel labCondition;
        private UILabel labValue;
        /// <summary>
        /// Picks the condition text and note rules in the constructor, and the branch taken in
        /// RewardOk.
        /// </summary>
        private ActivitiesView.ActivitiesType activitiesType;

        public ActivitiesItem(GameObject obj, PCustomDataType.PPayData data, ActivitiesView.ActivitiesType activitiesType, uint id) {
            this.data = data;
            this.activitiesType = activitiesType;
            this.item = obj;
            hasget = NGUITools.FindChild(item, "hasget");
            // Claimed mark for state 2 and claim button for state 1; any other state shows
            // neither, and the repeatable types hide the mark again below.
            hasget.SetActive(data.state == 2);
            email = NGUITools.FindInChild<UILabel>(item, "email");
            // The note starts hidden; only the two single-recharge cases and the two repeatable
            // cases turn it on.
            NGUITools.SetActive(email, false);
            btnGet = NGUITools.FindInChild<Button>(item, "btn_get");
            btnGet.SetActive(data.state == 1);
            // The lambda captures the activity id and this record's index, so each row requests
            // its own reward.
            btnGet.onClick = obj1 => {
                Singleton<InvestPlanControl>.Instance.GetActivitiesReward(id, data.index);
            };
            labCondition = NGUITools.FindInChild<UILabel>(item, "condition");
            labValue = NGUITools.FindInChild<UILabel>(item, "value");
            switch (this.activitiesType) {
                case ActivitiesView.ActivitiesType.DanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100"); //"单笔充值数量:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_200"); //钻石
                    email.text = LanguageManager.GetWord("ActivitiesItem_1500"); //已通过Email发放;
                    // For the single-recharge types the email note shows only at state 0, when
                    // neither the button nor the mark is visible.
                    NGUITools.SetActive(email, data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100"); //"单笔充值数量:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_200"); //钻石
                    email.text = LanguageManager.GetWord("ActivitiesItem_300"); //已通过email发放
                    NGUITools.SetActive(email, data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.LeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_400"); //"累计日充值钻石数:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_500"); //"钻石";
                    break;
                case ActivitiesView.ActivitiesType.LeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_600"); //"累计消费钻石数:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_700"); //"钻石";
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_800"); //"累计日消费钻石数:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_900"); //钻石;
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1000"); //"累计日常充值数量:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_1100"); //"钻石";
                    break;
                case ActivitiesView.ActivitiesType.LianXuChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1200"); //"连续充值:";
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_1300"); //"天";
                    break;
                case ActivitiesView.ActivitiesType.DanBiChongZhiChongFu:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1600"); //"单笔充值数量:";
                    // Repeatable types format the amount through ShowMoney instead of appending a
                    // unit word.
                    labValue.text = StringUtils.ShowMoney((int) data.value);
                    // The first format argument is the limit: 0 becomes the unlimited word, and
                    // any other value becomes the number plus the times word. The second is
                    // data.times; for example, limit 3 and times 1 fill the two slots.
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_1700"),
                            data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_1800") : //"不限
                            data.limitTimes + LanguageManager.GetWord("ActivitiesItem_1900"), //"次"
                    data.times);
                    // Here the note shows whenever the claim button is hidden, that is for every
                    // state except 1.
                    NGUITools.SetActive(email, data.state != 1);
                    // Repeatable rows hide the claimed mark, and the times note stands in for it.
                    hasget.SetActive(false);
                    break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_2000");
                    labValue.text = StringUtils.ShowMoney((int) data.value);
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_2100"),
                             data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_2200") : //不限
                             data.limitTimes + LanguageManager.GetWord("ActivitiesItem_2300"), //次
                    data.times);
                    NGUITools.SetActive(email, data.state != 1);
                    hasget.SetActive(false);
                    break;
            }
            // Four fixed reward slots, item0 to item3. AddMissingComponent reuses an ItemContainer
            // already on the slot, slots past the reward count are hidden, and rewards beyond the
            // fourth are not shown.
            for (int i = 0; i < 4; i++) {
                ItemContainer goodsItem = NGUITools.AddMissingComponent<ItemContainer>
                        (NGUITools.FindChild(this.item, "item" + i)).initContainer();
                if (i < data.reward.Count) {
                    goodsItem.setGoods(data.reward[i].key, 0, true);
                    goodsItem.setItemCount(data.reward[i].val, true, false);
                    goodsItem.updateGoodsSprite();
                }
                goodsItem.SetActive(i < data.reward.Count);
            }
        }

        //领取奖励OK
        public void RewardOk() {
            // Repeatable types hide both the button and the mark and rebuild the times note from
            // data. Other types switch to the claimed mark and list every reward in the new items
            // alert.
            if (activitiesType == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu || activitiesType == ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu) {
                btnGet.SetActive(false);
                hasget.SetActive(false);
                NGUITools.SetActive(email, true);
                if (activitiesType == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu) {
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_1700"),
                            data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_1800") : //"不限
                            data.limitTimes + LanguageManager.GetWord("ActivitiesItem_1900"), //"次"
                    data.times);
                } else {
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_2100"),
                             data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_2200") : //不限
                             data.limitTimes + LanguageManager.GetWord("ActivitiesItem_2300"), //次
                    data.times);
                }
            } else {
                hasget.SetActive(true);
                btnGet.SetActive(false);
                // Each reward is queued as key and amount, and addComplete is called once after
                // the loop to show the alert.
                for (int i = 0; i < data.reward.Count; i++) {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(data.reward[i].key, data.reward[i].val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
        }
    }
}
