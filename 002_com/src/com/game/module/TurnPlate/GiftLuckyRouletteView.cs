/*
 * Drives the roulette screen. It builds one toggle tab per activity from the model's infoList,
 * fills the ten reward slots of the chosen activity, and sends single or ten-spin requests through
 * GiftLuckyRouletteControl. Results come back through the model's dataUpdatedWithParam event,
 * which the view listens to only while it is open. A result starts an iTween rotation of the
 * arrow, and isPlaying then blocks closing, tab changes, rules and new spins until OnRotationEnd
 * shows and logs the reward. The selected activity is kept both here and in the model's
 * currRouletteVO, and a fixed pool of six log rows mirrors the model's rewardLogList.
 */
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.GiftLuckyRoulette;
using com.game.sound;
using com.game.utils;
using com.game.utils;
using com.game.vo;
using com.net;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.GetTrumpEffectView;
using PCustomDataType;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.TurnPlate
{
    public class GiftLuckyRouletteView : BaseView<GiftLuckyRouletteView>
    {
        /// <summary>
        /// Number of reward slots on the wheel. It is also the chance count at which a spin becomes
        /// a ten-spin, and the multiplier for the ten-spin price.
        /// </summary>
        private static int ITEM_NUM = 10;
        /// <summary>
        /// Base spin of nine full turns (9 × 360) that is added to the slot angle, so the arrow
        /// always circles before it stops.
        /// </summary>
        private static int TURN_ROTATION = 3240;
          

        #region custom component Statement

        private UILabel lab_activity_time;
        private UILabel lab_activity_explain;
        private UILabel lab_surplus;
        private UILabel btn_openName;
        private UILabel btn_payName;
        private UILabel lbl_linshi1;
        private UILabel lbl_linshi10;

        private UIGrid menu_grid;
        private GameObject menuTemplate;
        /// <summary>
        /// Maps activity id to its tab toggle. It is filled once in initMenu and used to select
        /// tabs from code and to find their tip sprites.
        /// </summary>
        private Dictionary<uint, UIToggle> toggleDic = new Dictionary<uint, UIToggle>();
        private Button btn_Pay;//消耗
        private Button btn_openOne;//单抽
        private UISprite arrow;
        private UIWidgetContainer lab_prompt;//规则说明

        private UIGrid logGrid;
        private GameObject logTemplate;
        /// <summary>
        /// Fixed pool of six rows built in initLogItem. UpdateRewardLog indexes it 0–5, so the two
        /// counts must match.
        /// </summary>
        private List<RouletteRewardLogItem> logItemList = new List<RouletteRewardLogItem>();

        #endregion



        public GiftLuckyRouletteView() : base()
        {

        }

        public override string url
        {
            get
            {
                return "UI/GiftLuckyRoulette/GiftLuckyRoulette.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        private PLuckyRoulette _pvo = null;
        /// <summary>
        /// The setter keeps the model's currRouletteVO in step, so model lookups made after a tab
        /// change see the same activity.
        /// </summary>
        private PLuckyRoulette pvo
        {
            get
            {
                return _pvo;
            }
            set
            {
                _pvo = value;
                Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = _pvo;
                   
            }
        }

        protected override void Init()
        {
            // Clicks are ignored while isPlaying is set, which is the span between TurnToIndex and
            // OnRotationEnd.
            FindInChild<Button>("btn_close").onClick = (GameObject e) =>
            {
                if (isPlaying)
                {
                    return;
                }
                CloseView();
            };
            menu_grid = FindInChild<UIGrid>("menu_grid");
            menuTemplate = FindChild("menu_grid/btn_menu");
          
            arrow = FindInChild<UISprite>("arrow");
             
            lab_activity_time = FindInChild<UILabel>("right_bottom/lab_activity_time");
            lab_activity_explain = FindInChild<UILabel>("right_bottom/lab_activity_explain");
            btn_Pay = FindInChild<Button>("btn_Pay");
            btn_payName  =FindInChild<UILabel>("btn_Pay/label");
            btn_openOne = FindInChild<Button>("btn_openOne");
            btn_openName  =FindInChild<UILabel>("btn_openOne/label");
            lab_surplus = FindInChild<UILabel>("lab_surplus");
             

            logGrid = FindInChild<UIGrid>("right_up/logGrid");
            logTemplate = FindChild("right_up/logGrid/logItem");

            lbl_linshi1 = this.FindInChild<UILabel>("1_lsxiaohao");
            lbl_linshi1.gameObject.SetActive(false);
            lbl_linshi10 = this.FindInChild<UILabel>("10_lsxiaohao");
            lbl_linshi10.gameObject.SetActive(false);
            lab_prompt = FindInChild<UIWidgetContainer>("lab_prompt");
            lab_prompt.onClick = OnShowPrompt;
             
            btn_openOne.onClick = OnTurn;
            btn_Pay.onClick = Pay;
             
            // Order matters here. initMenu selects a tab, which runs SelectActivity and writes to
            // the labels and buttons found above, so every lookup must come first.
            // AddRewardListLog then logs and clears any rewards the model already holds.
            initMenu();
            initLogItem();
            AddRewardListLog();
        }
        void initLogItem()
        {
            // Six rows are cloned from the template. Later they are only shown or hidden by
            // UpdateRewardLog, never created or destroyed.
            for (int i = 0; i < 6; i++)
            {
                RouletteRewardLogItem item = new RouletteRewardLogItem();
                GameObject obj = NGUITools.AddChild(logGrid.gameObject, logTemplate);
                item.buildView(obj);
                logItemList.Add(item);
            }
            logGrid.Reposition();
        }
         
        protected override void HandleAfterOpenView()
        {
            // The handler is added here and removed in HandleBeforeCloseView, so model updates
            // never reach a closed view. The random log interval is started and stopped in the
            // same pair.
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam += OnDataUpdateParam;
            Singleton<GiftLuckyRouletteMode>.Instance.StartRandomLogInterval();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam -= OnDataUpdateParam;
            Singleton<GiftLuckyRouletteMode>.Instance.StopRandomLogInterval();
        }

        private void OnDataUpdateParam(object sender, int code, object param)
        {
            switch (code)
            {
                // Counts changed, so refresh the remaining-count label, the button texts and the
                // tab tips.
                case 1002:
                    {
                        updateSurplusLab();

                    }
                    break;
                // A spin result arrived. During an animation it is only logged and no second spin
                // starts.
                case 1003:
                    {
                        if (isPlaying)
                        {
                            AddRewardListLog();
                            return;
                        }
                        GiftLuckyRouletteOpenMsg_29_36 reward = Singleton<GiftLuckyRouletteMode>.Instance.GetNextReward();
                        // If the result belongs to another activity, setting that tab's toggle
                        // runs SelectActivity first. That replaces pvo and the slot icons, so the
                        // index below is looked up in the right activity. This must happen before
                        // TurnToIndex sets isPlaying, or the toggle handler would snap back to the
                        // old tab.
                        if (reward.id != pvo.id)
                        {
                            toggleDic[reward.id].value = true;
                        }
                        // Slot position of the won goods and count within pvo.reward. It sets the
                        // arrow's target angle.
                        int index = Singleton<GiftLuckyRouletteMode>.Instance.getRewardIndexById(pvo, reward.goodsid, reward.num);
                        TurnToIndex(index);
                        AddRewardListLog();
                    }
                    break;
                // Only the log list changed, so just redraw the rows.
                case 1004:
                    {
                        UpdateRewardLog();
                    }
                    break;
            }

        }

        /// <summary>
        /// Moves every pending reward from the model's rewardList into the log under the local
        /// player's name, then clears the list so nothing is logged twice. When showid matches a
        /// SysTrumpVo the entry uses goodsid and num; otherwise it uses showid and shownum.
        /// </summary>
        void AddRewardListLog()
        {
            foreach (GiftLuckyRouletteOpenMsg_29_36 reward in Singleton<GiftLuckyRouletteMode>.Instance.rewardList)
            {
                SysTrumpVo trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(reward.showid);
                if (trump != null)
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.goodsid, reward.num);
                }
                else
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.showid, reward.shownum);
                }
            }
            UpdateRewardLog();
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Clear();
        }

        // 初始化菜单列表
        void initMenu()
        {
             
            // Each activity gets a tab cloned from the template, with both its background and
            // highlight labels set to the activity name.
            List<PLuckyRoulette> lists = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            for (int i = 0; i < lists.Count; i++)
            {
                PLuckyRoulette pvo = lists[i];
                GameObject menuItem = NGUITools.AddChild(menu_grid.gameObject, menuTemplate);
                UIToggle menu = menuItem.GetComponent<UIToggle>();
                menu.SetActive(true);

                UILabel label = menu.FindInChild<UILabel>("background/label");
                label.text = pvo.name;

                UILabel label2 = menu.FindInChild<UILabel>("hightlight/label");
                label2.text = pvo.name;

                // Inside the lambda, pvo is this tab's own activity and this.pvo is the current
                // one. A tab picked during a spin is reverted by re-selecting the current tab.
                menu.onStateChange = (bool state) =>
                {
                    if (state)
                    {
                        if (isPlaying)
                        {
                            toggleDic[this.pvo.id].value = true;
                            return;
                        }

                        SelectActivity(pvo);
                    }

                };
                toggleDic.Add(pvo.id, menu);
            }
            //默认选中第二个活动
            PLuckyRoulette first = lists[0];
            // Assumes infoList holds at least one activity. With only one, that one is selected.
            if (lists.Count > 1)
            {
                first = lists[1];
            }
            // Only the model is set here, not this.pvo. That way SelectActivity's same-activity
            // check passes when the toggle below fires, and the screen gets filled.
            Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = first;
            toggleDic[first.id].value = true;

            menu_grid.Reposition();
        }
        void SelectActivity(PLuckyRoulette pvo)
        {
            
            
            // Re-selecting the current activity, as in the revert during a spin, does nothing.
            if (this.pvo==pvo)
            {
                return;
            }
            this.pvo = pvo;
            Singleton<GiftLuckyRouletteMode>.Instance.StartRandomLogInterval();
            // When both times are zero, a separate text with no dates is shown. Otherwise both
            // times are formatted into the localized template.
            if (pvo.startTime == 0 && pvo.endTime == 0)
            {
                lab_activity_time.text = LanguageManager.GetWord("GiftLuckyRouletteView_100");
            }
            else
            {
                lab_activity_time.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_200"), TimeUtil.GetTimeYyyymmdd2(pvo.startTime), TimeUtil.GetTimeYyyymmdd2(pvo.endTime));
            }
            lab_activity_explain.text = pvo.desc;

            updateSurplusLab();
            resetItems(pvo.reward);
        }

        void updateSurplusLab()
        {
            // Shows count against sum for the current activity.
            lab_surplus.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);

            // Type 4 activities show a price per spin, and all others show chance-based texts. For
            // type 4 with price 50, the two cost labels read 50 and 500.
            if (pvo.type != 4)
            {
                lbl_linshi1.gameObject.SetActive(false);
                lbl_linshi10.gameObject.SetActive(false);
                // The button text switches at ten or more chances, matching OnTurn, which then
                // sends a ten-spin.
                if (pvo.count >= ITEM_NUM)
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_700");
                }
                else
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_800");
                }
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_900");
            }
            else
            {
                
                lbl_linshi1.gameObject.SetActive(true);
                lbl_linshi1.text = pvo.price.ToString();
                lbl_linshi10.gameObject.SetActive(true);
                lbl_linshi10.text =( pvo.price * ITEM_NUM).ToString();
                btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1000");
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1100");
            }
            UpdateTabRedPoint();
        }

        private void UpdateTabRedPoint()
        {
            List<PLuckyRoulette> lists = Singleton<GiftLuckyRouletteMode>.Instance.infoList;

            foreach (PLuckyRoulette pvo in lists)
            {
                // A tab's tip shows only when it has chances left and is not type 4. It is never
                // shown on the selected tab.
                UISprite sp = toggleDic[pvo.id].FindInChild<UISprite>("tips");
                NGUITools.SetActive(sp, (pvo.count > 0) && (pvo.type != 4));
                if (this.pvo != null && pvo.id == this.pvo.id)
                {
                    NGUITools.SetActive(sp, false);
                }
            }
        }

        void resetItems(List<PKeyValue> reward)
        {

            // Walks from the last reward down to index 0 and binds reward i to child
            // items/reward_i. AddMissingComponent reuses the ItemContainer on later calls, so
            // switching activities only rebinds the slots.
            int index = reward.Count;
            while (--index > -1)
            {
                
                PKeyValue item = reward[index];
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/reward_" + index)).initContainer();
                ic.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                ic.setGoods(item.key, 0, true);
                ic.setItemCount(item.val, true);
                 
                ic.updateGoodsSprite();
            }
        }

        /// <summary>
        /// Only sends the request. The animation starts when the result arrives in
        /// OnDataUpdateParam.
        /// </summary>
        void OnTurn(GameObject go)
        {
            if (pvo == null)
            {
                return;
            }
            
           
            if (isPlaying )
            {
                return;
            }
            // Non-type-4 activities spend chances. With none left a message is shown, with ten or
            // more a ten-spin is sent, and otherwise a single spin is sent.
            if (pvo.type != 4)
            {
                if (pvo.count == 0)
                {

                    MessageManager.Show(LanguageManager.GetWord("GiftLuckyRouletteView_400"), Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }

                if (pvo.count >= ITEM_NUM)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                }
                else
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    // The button stays disabled until OnRotationEnd re-enables it, so this button
                    // cannot send a second single request before the first result has played.
                    btn_openOne.isEnabled = false;
                }
            }
            else
            {
                // Type 4 also requires a positive count before any request is sent.
                if (pvo.count <= 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("GiftLuckyRouletteView_400"), Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
                if ( MeVo.instance.diamond< pvo.price)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    return;
                }
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                btn_openOne.isEnabled = false;
            }
        }

        void TurnToIndex(int index)
        {
            isPlaying = true;
            // 360 / 10 is integer division, giving 36 degrees per slot. For index 3, 3240 + 108 =
            // 3348, so the target is z = -3348: nine full turns plus three slots.
            float r = 360 / 10;
            float rn = r * index;
            Vector3 A = new Vector3(0, 0, (TURN_ROTATION + rn) * -1);
            Hashtable hash = new Hashtable();
            hash.Add("time", 5f);
            hash.Add("rotation", A);
            // OnRotationEnd runs when the 5 s cubic ease-out finishes, clearing isPlaying and
            // showing the reward.
            hash.Add("oncomplete", (Action)OnRotationEnd);
            hash.Add("easeType", iTween.EaseType.easeOutCubic);
            iTween.RotateTo(arrow.gameObject, hash);

            

            SoundMgr.Instance.PlayUIAudio("3026");
        }

        /// <summary>
        /// Set in TurnToIndex and cleared in OnRotationEnd. While it is true, closing, tab changes,
        /// rules, paying and new spins are ignored.
        /// </summary>
        private bool isPlaying = false;

        void OnRotationEnd()
        {
            SoundMgr.Instance.Stop("3026");
            isPlaying = false;
            btn_openOne.isEnabled = true;

            // The popup and the log entry both use the model's currReward.
            GiftLuckyRouletteOpenMsg_29_36 reward = Singleton<GiftLuckyRouletteMode>.Instance.currReward;

            SysTrumpVo trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(reward.showid);
            // A reward whose showid matches a SysTrumpVo opens the treasure view. Anything else
            // goes to the generic new-items alert with a roulette title.
            if (trump != null)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.goodsid, reward.num);
                UpdateRewardLog();
                Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(trump.id);
            }
            else
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.showid, reward.shownum);
                UpdateRewardLog();
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(reward.showid, reward.shownum);
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("GiftLuckyRouletteView_500"));
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
            
        }

        private void OnShowPrompt(GameObject go)
        {
            // Shows the activity's sweetPrompt in the rules window. It is ignored when no activity
            // is selected or during a spin.
            if (pvo == null)
            {
                return;
            }


            if (isPlaying)
            {
                return;
            }
            RulesView.instance.ShowWindow(LanguageManager.GetWord("GiftLuckyRouletteView_600"), pvo.sweetPrompt);
        }

        public void UpdateRewardLog()
        {
            // Row i shows entry i of rewardLogList. Rows past the list's length are hidden, and
            // the grid is repositioned to close the gaps.
            for (int i = 0; i < 6; i++)
            {
                RouletteRewardLogItem item = logItemList[i];
                List<RouletteRewardLogVO> lists = Singleton<GiftLuckyRouletteMode>.Instance.rewardLogList;
                if (i < lists.Count)
                {
                    item.setInfo(lists[i]);
                    item.Show();
                }
                else
                {
                    item.Hide();
                }
            }
            logGrid.Reposition();
        }

        public override void Destroy()
        {
            // Clears the id-to-tab map, because initMenu uses Dictionary.Add, which throws on an
            // id that is already present.
            toggleDic.Clear();
        }

        float lastTime = 0f;
        void Pay(GameObject go)
        {
            // Clicks within 1.5 s of the last accepted one are dropped. lastTime is updated only
            // after the guards below pass.
            if (Time.time - lastTime < 1.5f)
            {
                return;
            }

            if (isPlaying)
            {
                return;
            }

            // Non-type-4 activities open UI guide 41 instead of spending. Type 4 sends a paid
            // ten-spin.
            if (pvo.type != 4)
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(41);
            }
            else
            {
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
            }



            
            lastTime = Time.time;
        }
    }
}
