/*
 * Drives the in-battle HUD for the free-for-all event. It fills six stat labels from the mode's
 * latest battle record. It also runs one shared countdown label for revive, voluntary quit and
 * event end. The BattleView calls TryOpen, which also hooks its stop button to start the quit
 * countdown. Network replies reach the view through PVPLuanDouMode.dataUpdated, and Update ticks
 * the counters once per second. The fields time, reviveTime, needRevive and cdType are shared
 * between Update, ShowReviveTime, Revive and the button handlers, and cdType decides which text is
 * shown and what happens at zero.
 */
using UnityEngine;
using Proto;
using com.game.manager;
using com.game.module.test;
using com.game.module.Chat;
using com.game.module.main;
using com.game.module.battle;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouBattleView : BaseView<PVPLuanDouBattleView>, BattleViewNode
    {
        private UILabel lab_roleNum;
        private UILabel lab_currCount;
        private UILabel lab_hurtAdd;
        private UILabel lab_kill;
        private UILabel lab_assist;
        private UILabel lab_die;
        private UILabel labRevive;

        private CDType _cdType;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public Button cancelBtn;
        /// <summary>
        /// Selects which countdown owns the shared revive label and quit button; Normal means none
        /// is running.
        /// </summary>
        private CDType cdType
        {
            get { return _cdType; }
            set { _cdType = value; }
        }

        protected override void Init()
        {
            lab_roleNum = FindInChild<UILabel>("lab_roleNum");
            lab_currCount = FindInChild<UILabel>("lab_currCount");
            lab_hurtAdd = FindInChild<UILabel>("lab_hurtAdd");
            lab_kill = FindInChild<UILabel>("lab_kill");
            lab_assist = FindInChild<UILabel>("lab_assist");
            lab_die = FindInChild<UILabel>("lab_die");
            // Starts hidden; ShowReviveTime shows it again while a countdown ticks.
            labRevive = FindInChild<UILabel>("revive");
            labRevive.SetActive(false);
            GameObject notice = FindChild("Notice");
            UILabel labNotice = FindInChild<UILabel>("Notice/label");
            cancelBtn = FindInChild<Button>("revive/btn_quit");
            cancelBtn.onClick = OnCancelBtn;

            // Only in the event map is the notice queue cleared and replaced by the event's rumor
            // notice.
            if (AppMap.Instance.mapParser.IsLuanDou)
            {
                NoticeMode.Instance.ClearList();
                NoticeMode.Instance.AddNotice(NoticeType.Rumor, LanguageManager.GetWord("PVPLuanDouBattleView_200"));
            }
        }

        /// <summary>
        /// Hooks the battle screen's stop button to a five-tick quit countdown. Because
        /// ShowReviveTime decrements before drawing, the label first shows 4, and the copy is quit
        /// when it reaches 0.
        /// </summary>
        public void SetObjects(Button btn_quit)
        {
            btn_quit.onClick = (GameObject obj) =>
            {
                time = 5;
                cdType = CDType.QUIT;
                cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_100");
            };
        }

        protected override void HandleAfterOpenView()
        {
            // Resets every counter so a reopened view does not resume a countdown or revive left
            // over from an earlier match.
            time = 0;
            reviveTime = 0;
            needRevive = false;
            labRevive.SetActive(false);
            UpdateBattleInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // The damage bonus pushed into MeVo is cleared only once the map is no longer the
            // event map.
            if (!AppMap.Instance.mapParser.IsLuanDou)
            {
                MeVo.instance.HurtAdd_LD = 0;
            }
        }

        /// <summary>
        /// In DIE or ActOver the button quits the copy at once. In QUIT it aborts the quit: setting
        /// time to 0 lets Update hide the label and return to Normal.
        /// </summary>
        private void OnCancelBtn(GameObject go)
        {
            if (cdType == CDType.DIE || cdType == CDType.ActOver)
            {
                CopyMode.Instance.ApplyQuitCopy();
            }
            else if (cdType == CDType.QUIT)
            {
                time = 0;
            }
        }

        /// <summary>
        /// UpdateTime and UpMpTime hold Time.time marks for the one-second tick and the five-second
        /// MP gain; time and reviveTime count those ticks down.
        /// </summary>
        private float UpdateTime;
        private float UpMpTime;
        private int time;
        private float reviveTime;
        private bool needRevive;

        public override void Update()
        {
            //判断刷新时间
            if (Time.time > UpdateTime)
            {
                // Limits countdown ticks to one per second of game time, whatever the frame rate.
                UpdateTime = Time.time + 1;
                if (time > 0 || reviveTime > 0)
                {
                    ShowReviveTime();
                }
            }

            // Runs every frame while time is 0. While reviveTime is still positive it keeps the
            // DIE state; otherwise it performs a pending revive once and returns to Normal.
            if (time == 0)
            {
                labRevive.SetActive(false);
                if (reviveTime > 0)
                {
                    cdType = CDType.DIE;
                }
                else
                {
                    if (needRevive)
                    {
                        //死亡原地复活
                        RoleMode.Instance.ReLife(4);
                        needRevive = false;
                    }
                    cdType = CDType.Normal;
                }
            }

            // Adds 40 MP every five seconds of game time while the view is updating.
            if (Time.time - UpMpTime >= 5)
            {
                UpMpTime = Time.time;
                MeVo.instance.CurMp += 40;
            }
        }

        /// <summary>
        /// Called once per second. Both counters are decremented before the text is drawn, so the
        /// first value shown is one less than the value that was set.
        /// </summary>
        private void ShowReviveTime()
        {
            if (time > 0)
            {
                time--;
            }
            reviveTime--;
            labRevive.SetActive(true);
            cancelBtn.SetActive(true);
            if (cdType == CDType.DIE)
            {
                labRevive.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
                cancelBtn.SetActive(false);
                // Clearing needRevive here keeps Update from sending a second ReLife for the same
                // death.
                if (reviveTime == 0)
                {
                    labRevive.SetActive(false);
                    needRevive = false;
                    //死亡原地复活
                    RoleMode.Instance.ReLife(4);
                }
            }
            else if (cdType == CDType.QUIT)
            {
                labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");
                if (time == 0)
                {
                    labRevive.SetActive(false);
                    CopyMode.Instance.ApplyQuitCopy();
                }
            }
            else if (cdType == CDType.ActOver)
            {
                labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
                if (time == 0)
                {
                    labRevive.SetActive(false);
                    CopyMode.Instance.ApplyQuitCopy();
                }
            }
        }

        /// <summary>
        /// Arms a five-tick revive. When another countdown already owns the label, only the
        /// counters are set and the state is left alone, so the quit or event-end text stays.
        /// </summary>
        public void Revive()
        {
            reviveTime = 5;
            needRevive = true;
            if (cdType != CDType.Normal)
            {
                return;
            }

            cdType = CDType.DIE;
            cancelBtn.SetActive(false);
            cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so the view hears mode events only while it is
            // registered.
            PVPLuanDouMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            PVPLuanDouMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case PVPLuanDouMode.UPDATE_BATTLE_INFO:
                    UpdateBattleInfo();
                    break;
                case PVPLuanDouMode.UPDATE_TITLE:
                    UpdateTitle();
                    break;
                case PVPLuanDouMode.LUANDOU_EXIT:
                    // After the event-end alert it waits 2 s, then starts an 11-tick ActOver
                    // countdown. The first decrement shows 10, and the copy is quit at 0.
                    PVPLuanDouKillAlert.Instance.OpenView(LanguageManager.GetWord("PVPLuanDouBattleView_700"));
                    vp_Timer.In(2, () =>
                    {
                        time = 11;
                        cdType = CDType.ActOver;
                        cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_800");
                    });
                    break;
            }
        }

        private void UpdateBattleInfo()
        {
            PvpLdRealRecordMsg_59_5 msg = PVPLuanDouMode.Instance.battleInfo;
            // Nothing is drawn until the first full record has arrived from the server.
            if (msg == null)
            {
                return;
            }
            lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + msg.roleNum.ToString();
            lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + msg.score.ToString();
            lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + msg.hurtAdd + "%";
            lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + msg.kill.ToString();
            lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + msg.assist.ToString();
            lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + msg.dead.ToString();
        }

        private void UpdateTitle()
        {
            PVPLuanDouKillAlert.Instance.OpenView(PVPLuanDouMode.Instance.MyTitle);
        }

        /// <summary>
        /// Opens the HUD only in the event map, wiring the stop button before opening. Elsewhere it
        /// closes the view and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (AppMap.Instance.mapParser.IsLuanDou)
            {
                battle.OpenTopView();
                SetObjects(battle._btnStop);
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
    }
}
