/*
 * Draws the boss fight's overlay: the player's rank and damage, the top three damage dealers, a
 * revive countdown and the end banner. BossMode raises UPDATE_TIPS to refresh the labels.
 * BossControl calls Over with the end type, and Revive starts the countdown. Update drives two
 * timers: a once-per-second revive tick and a one-shot delay that opens BossRewardView with the
 * reward message stored on BossMode. TryOpen lets the battle view show this overlay only on map
 * 40001.
 */
using com.game.module.test;
using com.game.manager;
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.Role;

namespace Com.Game.Module.Boss
{
    public class BossTipsView : BaseView<BossTipsView>, BattleViewNode
    {


        UILabel labMyTop, labMyDamage, labRevive, labOver;
        UILabel[] labTopList, labDamageList;

        /// <summary>
        /// reviveTime is the next moment a countdown tick may fire, and quitTime is when the reward
        /// screen opens, with 0 meaning no pending open. time is the number of countdown ticks
        /// left.
        /// </summary>
        float reviveTime, quitTime;
        int time;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            labMyTop = FindInChild<UILabel>("my/name");
            labMyDamage = FindInChild<UILabel>("my/num");
            labOver = FindInChild<UILabel>("over");
            labMyTop.text = LanguageManager.GetWord("BossTipsView_100");
            labMyDamage.text = null;

            labTopList = new UILabel[3];
            labDamageList = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                labTopList[i] = FindInChild<UILabel>("list/" + (i + 1) + "/name");
                labTopList[i].text = null;
                labDamageList[i] = FindInChild<UILabel>("list/" + (i + 1) + "/num");
                labDamageList[i].text = null;
            }
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labRevive, false);
            NGUITools.SetActive(labOver, false);
            // Opening resets the end flag and both timers, so a countdown or a pending reward open
            // from an earlier fight does not carry over.
            Singleton<BossMode>.Instance.IsOver = false;
            reviveTime = 0;
            time = 0;
            quitTime = 0;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_TIPS)
            {
                // A rank of 0 or less shows the fallback word instead of a number.
                labMyTop.text = LanguageManager.GetWord("BossTipsView_500") + (Singleton<BossMode>.Instance.MyRank > 0 ? Singleton<BossMode>.Instance.MyRank.ToString() : LanguageManager.GetWord("BossTipsView_600"));
                labMyDamage.text = Singleton<BossMode>.Instance.MyTotalDamge.ToString();
                for (int i = 0; i < 3; i++)
                {
                    // If RankList has fewer than three entries, the rows past its end are cleared.
                    // For example, with 2 entries, row 3 is emptied.
                    if (i < Singleton<BossMode>.Instance.RankList.Count)
                    {
                        PDamageRankRole role = Singleton<BossMode>.Instance.RankList[i];
                        labTopList[i].text = role.name;
                        labDamageList[i].text = role.totalDamage.ToString();
                    }
                    else
                    {
                        labTopList[i].text = null;
                        labDamageList[i].text = null;
                    }
                }
            }
        }

        public override void Update()
        {
            // A stale reviveTime is already in the past, so the first tick after Revive fires on
            // the next frame, and later ticks come one second apart.
            if (time > 0 && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                ShowReviveTime();
            }

            if (quitTime > 0 && Time.time > quitTime)
            {
                // quitTime is cleared before opening, so the reward view opens only once for each
                // Over.
                quitTime = 0;
                Singleton<BossRewardView>.Instance.OpenView(Singleton<BossMode>.Instance.rewardMsg);
            }
        }

        private void ShowReviveTime()
        {
            // time is decremented before it is shown. Starting from 11, the label reads 10 down to
            // 0, and at 0 it is hidden right away and ReLife(4) is called, which takes about ten
            // seconds.
            time--;
            NGUITools.SetActive(labRevive, true);
            labRevive.text = time + LanguageManager.GetWord("BossTipsView_700");
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        public void Revive()
        {
            // Once the event is over, death starts no countdown.
            if (Singleton<BossMode>.Instance.IsOver)
            {
                return;
            }
            time = 11;
        }

        public void Over(byte type)
        {
            // IsOver is set even for an unknown type, but only types 1 to 3 show the banner and
            // schedule the reward screen.
            Singleton<BossMode>.Instance.IsOver = true;
            switch (type)
            {
                case 1: labOver.text = LanguageManager.GetWord("BossTipsView_800"); break;
                case 2: labOver.text = LanguageManager.GetWord("BossTipsView_900"); break;
                case 3: labOver.text = LanguageManager.GetWord("BossTipsView_1000"); break;
                default: return;
            }
            NGUITools.SetActive(this.labOver, true);
            // The banner starts at three times its size and shrinks to normal over 0.2 seconds,
            // and the reward screen follows three seconds later.
            labOver.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
            quitTime = Time.time + 3;
        }

        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            // On any other map the overlay is closed and false is returned, so the battle view's
            // top view is opened only on the boss map.
            if (com.game.AppMap.Instance.mapParser.MapId == 40001)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }

            CloseView();
            return false;
        }
    }
}
