/*
 * Battle overlay for guild boss and summon boss maps, driven from Update by time stamps. Revive
 * starts an 11-step countdown, shown once per second, that revives the role when it reaches zero.
 * Over shows a win or loss banner. Three seconds later the player leaves the copy: by quitting it
 * while HP is positive, or otherwise by returning to the city. TryOpen is the BattleViewNode hook
 * that opens the view only on those maps.
 */
using com.game;
using com.game.manager;
using com.game.vo;
using com.game.module.battle;
using com.game.module.SummonBoss;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.SummonBoss;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossTipsView : BaseView<GuildBossTipsView>, BattleViewNode
    {
        private UILabel labRevive;
        private UILabel labOver;

        private float reviveTime;
        private float quitTime;

        private int time;

        public GuildBossTipsView()
        { }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            labOver = FindInChild<UILabel>("over");
            // The BossRandom child of this prefab becomes BossRandomBattleView's object. It starts
            // hidden and is opened and closed together with this view on summon boss maps.
            Singleton<BossRandomBattleView>.Instance.gameObject = FindChild("BossRandom");
            Singleton<BossRandomBattleView>.Instance.gameObject.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labRevive, false);
            NGUITools.SetActive(labOver, false);

            // Resetting the timers cancels any countdown or pending quit left over from a previous
            // opening.
            reviveTime = 0;
            time = 0;
            quitTime = 0;

            if (Singleton<SummonBossMode>.Instance.IsSummonBossMap())
            {
                Singleton<BossRandomBattleView>.Instance.OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            if (Singleton<SummonBossMode>.Instance.IsSummonBossMap())
            {
                Singleton<BossRandomBattleView>.Instance.CloseView();
            }
        }

        public override void Update()
        {
            // reviveTime is already in the past when Revive is called, so the first tick shows at
            // once and later ticks follow one second apart.
            if (time > 0 && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                ShowReviveTime();
            }

            if (quitTime > 0 && Time.time > quitTime)
            {
                // Cleared first so that the quit fires only once.
                quitTime = 0;
                if (MeVo.instance.CurHp > 0)
                {//战斗胜利退出副本
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
                else
                {
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
                }
            }
        }

        private void ShowReviveTime()
        {
            // The value is decremented before display. After Revive sets 11, the label shows 10
            // down to 1, and the eleventh tick reaches 0, hides the label and calls ReLife(4).
            time--;
            NGUITools.SetActive(labRevive, true);
            labRevive.text = time + LanguageManager.GetWord("GuildBossTipsView_400"); ;
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        public void Revive()
        {
            time = 11;
        }

        /// <summary>
        /// Types other than 1 or 2 return without showing a banner or scheduling a quit.
        /// </summary>
        public void Over(byte type)
        {
            if (type == 1)
                labOver.text = LanguageManager.GetWord("GuildBossTipsView_500");
            else if (type == 2)
                labOver.text = LanguageManager.GetWord("GuildBossTipsView_600");
            else return;

            NGUITools.SetActive(labOver, true);
            // The banner starts three times its size and tweens back to normal size in 0.2
            // seconds.
            labOver.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
            quitTime = Time.time + 3f;
        }

        public bool TryOpen(BattleView battle)
        {
            if (Singleton<GuildBossMode>.Instance.IsGuildBossMap(AppMap.Instance.mapParser.MapId)
                || Singleton<SummonBossMode>.Instance.IsSummonBossMap())
            {
                battle.OpenTopView();
                Singleton<GuildBossTipsView>.Instance.OpenView();
                return true;
            }
            CloseView();
            return false;
        }
    }
}
