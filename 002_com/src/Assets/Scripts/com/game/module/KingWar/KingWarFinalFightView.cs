/*
 * Drives the in-battle panel for the King War finals: it shows the player's live fight record,
 * runs a one-second countdown that serves three modes (revive wait, voluntary quit, end of event)
 * and refills mana over time. KingWarMode pushes data through DataUpdated: code 14 refreshes the
 * stat labels from FightInfo, and code 1 with the finals-ended state starts the end-of-event
 * countdown. Revive() is called from outside when the player dies, and SetObjects wires the battle
 * view's stop button to the quit countdown. Update consumes the shared time, reviveTime,
 * needRevive and cdType fields that those entry points set. TryOpen decides from the current map
 * whether the panel appears at all.
 */
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game;
using com.game.manager;
using com.game.module;
using com.game.module.battle;
using com.game.module.Chat;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    public class KingWarFinalFightView : BaseView<KingWarFinalFightView>, BattleViewNode
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        private UILabel lab_roleNum;
        private UILabel lab_currCount;
        private UILabel lab_hurtAdd;
        private UILabel lab_kill;
        private UILabel lab_assist;
        private UILabel lab_die;

        private UILabel labOver;
        private UILabel labRevive;

        /// <summary>
        /// Which countdown mode the revive label and cancel button are in; Update, ShowReviveTime,
        /// OnCancelBtn and Revive all branch on it.
        /// </summary>
        private CDType _cdType;
        private CDType cdType
        {
            get { return _cdType; }
            set { _cdType = value; }
        }

        private Button cancelBtn;

        /// <summary>
        /// Looks up the labels and the cancel button under the revive label. Both overlay labels
        /// start hidden, and only ShowReviveTime or the finals-ended event shows them.
        /// </summary>
        protected override void Init()
        {
            lab_roleNum = FindInChild<UILabel>("lab_roleNum");
            lab_currCount = FindInChild<UILabel>("lab_currCount");
            lab_hurtAdd = FindInChild<UILabel>("lab_hurtAdd");
            lab_kill = FindInChild<UILabel>("lab_kill");
            lab_assist = FindInChild<UILabel>("lab_assist");
            lab_die = FindInChild<UILabel>("lab_die");
            labOver = FindInChild<UILabel>("timeover");
            NGUITools.SetActive(labOver, false);
            labRevive = FindInChild<UILabel>("revive");
            NGUITools.SetActive(labRevive, false);
            UILabel notice = FindInChild<UILabel>("Notice/label");
            cancelBtn = FindInChild<Button>("revive/btn_quit");
            cancelBtn.onClick = OnCancelBtn;
            GameObject notice2 = FindChild("Notice");
            // On the finals map the notice queue is emptied first, so the finals rumor is the only
            // queued notice at that moment.
            if (AppMap.Instance.mapParser.IsKingWarFinals)
            {
                NoticeMode.Instance.ClearList();
                NoticeMode.Instance.AddNotice(NoticeType.Rumor, LanguageManager.GetWord("PVPLuanDouBattleView_200"));
            }
        }

        /// <summary>
        /// Pressing the stop button starts a five-second quit countdown, after which ShowReviveTime
        /// leaves the copy. Pressing the cancel button during it sets time to 0 and aborts the
        /// quit.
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

        /// <summary>
        /// Clears every countdown when the panel opens, so a revive or quit left from an earlier
        /// opening does not resume. cdType is not reset here; the first Update sees both counters
        /// at 0 and sets it back to Normal.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            time = 0;
            reviveTime = 0;
            needRevive = false;
            NGUITools.SetActive(labRevive, false);
            UpdateBattleInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // The player's damage bonus is cleared only when the panel closes away from the finals
            // map; on the finals map it is kept.
            if (!AppMap.Instance.mapParser.IsKingWarFinals)
            {
                MeVo.instance.HurtAdd_LD = 0;
            }
        }

        /// <summary>
        /// In the revive and event-over modes the button leaves the copy at once. In quit mode it
        /// cancels the pending quit by zeroing the countdown, and Update then returns to Normal. In
        /// Normal mode it does nothing.
        /// </summary>
        private void OnCancelBtn(GameObject go)
        {
            if (cdType == CDType.DIE || cdType == CDType.ActOver)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else if (cdType == CDType.QUIT)
            {
                time = 0;
            }
        }

        /// <summary>
        /// Next Time.time at which the one-second tick runs.
        /// </summary>
        private float UpdateTime;
        /// <summary>
        /// Time.time of the last mana refill.
        /// </summary>
        private float UpMpTime;
        /// <summary>
        /// Seconds left in the quit or event-over countdown.
        /// </summary>
        private int time;
        /// <summary>
        /// Seconds left until the automatic revive; Revive() sets it to 5.
        /// </summary>
        private float reviveTime;
        /// <summary>
        /// Set by Revive() and cleared once a revive has been requested, so ReLife is sent once per
        /// death.
        /// </summary>
        private bool needRevive;

        public override void Update()
        {
            // Ticks at most once per second, because UpdateTime is pushed one second ahead.
            // ShowReviveTime is called only while a countdown is running.
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1;

                if (time > 0 || reviveTime > 0)
                {
                    ShowReviveTime();
                }
            }

            // Runs every frame while no quit or event-over countdown is active. A pending revive
            // keeps the mode at DIE; otherwise the mode falls back to Normal. If needRevive is
            // still set here, because the DIE branch of ShowReviveTime did not send ReLife(3),
            // ReLife(4) is requested instead.
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);

                if (reviveTime > 0)
                {
                    cdType = CDType.DIE;
                }
                else
                {
                    if (needRevive)
                    {
                        Singleton<RoleMode>.Instance.ReLife(4);
                        needRevive = false;
                    }
                    cdType = CDType.Normal;
                }
            }

            // Adds 40 mana every 5 seconds of game time, whatever the countdown mode.
            if (Time.time - UpMpTime >= 5)
            {
                UpMpTime = Time.time;
                MeVo.instance.CurMp += 40;
            }
        }

        /// <summary>
        /// Called once per second. It decrements time only while positive but decrements reviveTime
        /// on every call, so reviveTime can drop below 0 while only the quit or event countdown
        /// runs; Update treats that as no pending revive.
        /// </summary>
        private void ShowReviveTime()
        {
            if (time > 0)
                time--;
            reviveTime--;
            NGUITools.SetActive(labRevive, true);
            cancelBtn.SetActive(true);
            if (cdType == CDType.DIE)
            {
                // Example: after Revive sets reviveTime to 5, successive ticks show 4, 3, 2, 1, 0.
                // At 0 the label hides and ReLife(3) is requested.
                labRevive.text = reviveTime + LanguageManager.GetWord("PVPLuanDouBattleView_500");
                cancelBtn.SetActive(false);

                if (reviveTime == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    needRevive = false;
                    Singleton<RoleMode>.Instance.ReLife(3);
                }
            }
            else if (cdType == CDType.QUIT)
            {
                labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");

                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
            }
            else if (cdType == CDType.ActOver)
            {
                // DataUpdated starts time at 11, so the first tick shows 10 and the copy is quit
                // on the tick that reaches 0.
                labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
            }
        }

        /// <summary>
        /// Starts the five-second revive countdown. Only from Normal does the mode switch to DIE
        /// and hide the cancel button. During a quit or event-over countdown the revive timer runs,
        /// but the label keeps that mode's text.
        /// </summary>
        public void Revive()
        {
            reviveTime = 5;
            needRevive = true;
            if (cdType != CDType.Normal)
                return;

            cdType = CDType.DIE;
            cancelBtn.SetActive(false);
            cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 14 comes from both the full and the incremental fight-record updates in
        /// KingWarMode. Code 1 is raised on every phase change, and only the finals-ended phase
        /// reacts here.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case KingWarMode.UPDATE_CODE_14:
                    UpdateBattleInfo();
                    break;

                case KingWarMode.UPDATE_CODE_1:
                    if (Singleton<KingWarMode>.Instance.state == KingWarState.finalsEnd)
                    {
                        NGUITools.SetActive(labOver, true);
                        labOver.text = LanguageManager.GetWord("KingWarFinalFightView_100");
                        // Pops the label in at three times its size and shrinks it to normal over
                        // 0.2 s. Two seconds later the event-over countdown of 11 starts.
                        labOver.transform.localScale = new Vector3(3, 3, 3);
                        TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
                        vp_Timer.In(2, () =>
                        {
                            time = 11;
                            cdType = CDType.ActOver;
                            cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_800");
                        });

                    }
                    break;
            }
        }

        /// <summary>
        /// Returns without changes when no record is stored. hurtAdd is in units of 1/10000: 1550
        /// becomes 0.155 and is formatted as a percentage with one decimal, 15.5.
        /// </summary>
        private void UpdateBattleInfo()
        {
            Proto.KingWarRealRecordMsg_65_14 msg = Singleton<KingWarMode>.Instance.FightInfo;
            if (msg == null)
                return;
            lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + msg.roleNum;
            lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + msg.score;
            lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + string.Format("{0:P1}", msg.hurtAdd / 10000f);
            lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + msg.kill;
            lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + msg.assist;
            lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + msg.dead;
        }

        /// <summary>
        /// Called by BattleView to offer this panel. On the finals map it opens the top area, hooks
        /// the stop button, opens the panel and returns true; otherwise it closes the panel and
        /// returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (AppMap.Instance.mapParser.IsKingWarFinals)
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
