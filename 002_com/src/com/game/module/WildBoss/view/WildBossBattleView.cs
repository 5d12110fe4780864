/*
 * Overlays a battle HUD on wild boss maps. BattleView calls TryOpen, which opens the overlay and
 * adjusts the battle view only on a wild boss map, and closes it otherwise. WildBossMode parameter
 * events update the reward-rate label (code 1001) and the role-count label (code 1002). Update
 * polls DiggerModle.ShowTips to show the dig button, and arms a three-second auto-click whenever
 * the button newly appears.
 */
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Assets.Scripts.com.game.module.Wabao;

namespace com.game.module.WildBoss.view
{
    public class WildBossBattleView : BaseView<WildBossBattleView>, BattleViewNode
    {
        UILabel lab_roleNum;
        UILabel lab_rewardRate;
        Button btn_Wabao;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            lab_roleNum = FindInChild<UILabel>("lab_roleNum");
            lab_rewardRate = FindInChild<UILabel>("lab_rewardRate");

            btn_Wabao = FindInChild<Button>("WabaoTips");
            btn_Wabao.SetActive(false);
            btn_Wabao.onClick = WabaoClick;
        }

        /// <summary>
        /// Nothing shown here changes this from 0, so the check in Update passes on every frame
        /// once Time.time is above 0.
        /// </summary>
        float nextShowTipsTime = 0;
        
        protected override void HandleAfterOpenView()
        {
            // The rate label stays hidden until the first 1001 event.
            NGUITools.SetActive(lab_rewardRate, false);
            // Seeds the role count by passing the enemy count through the same handler with code
            // 1002.
            OnDataUpdatedWithParam(null, 1002, PlayerMgr.instance.GetEnemyNum());
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += OnDataUpdatedWithParam;
            
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= OnDataUpdatedWithParam;
        }

        //刷新剩余奖励比率
        private void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 1001:
                    string rate = LanguageManager.GetWord("WildBossBattleView_100");
                    // The integer parameter is divided by 100. For example, 250 gives 2.5 and the
                    // WildBossBattleView_200 text, and 50 gives 0.5 and the _300 text. A value of
                    // 500 or more, or any negative value, keeps the default _100 text.
                    float f = (int)param / 100f;
                    if (f >= 1 && f < 5)
                    {
                        rate = LanguageManager.GetWord("WildBossBattleView_200");
                    }
                    else if(f >= 0 && f < 1)
                    {
                        rate = LanguageManager.GetWord("WildBossBattleView_300");
                    }
                    NGUITools.SetActive(lab_rewardRate, true);
                    lab_rewardRate.text = LanguageManager.GetWord("WildBossBattleView_400") + rate;
                    break;

                case 1002:
                    lab_roleNum.text = LanguageManager.GetWord("WildBossBattleView_500") + (int)param;
                    break;
            }
        }

        private void WabaoClick(GameObject go)
        {
            Singleton<DiggerModle>.Instance.Request67_2();
            // Cancels any pending auto-click so it cannot fire again after this click.
            vp_Timer.CancelAll("AutoClickWaBao");
           
        }

        public override void Update()
        {
            
            if (Time.time > nextShowTipsTime)
            {
                bool show = Singleton<DiggerModle>.Instance.ShowTips;
                // The guide timer starts only when the button goes from hidden to shown, so it is
                // not restarted on every frame while the button stays visible.
                if (btn_Wabao.gameObject.activeInHierarchy == false && show)
                {
                    WaBaoGuideCheck();
                }
                btn_Wabao.SetActive(Singleton<DiggerModle>.Instance.ShowTips);
               
            }
        }

        /// <summary>
        /// 自动点击运宝
        /// </summary>
        private void AutoClickWaBao()
        {
            // The auto-click fires only for level 40 and above, and only if the button is still
            // active when the three seconds are up.
            if (MeVo.instance.Level >= 40 && btn_Wabao != null && btn_Wabao.gameObject.activeInHierarchy)
            {
                WabaoClick(btn_Wabao.gameObject);
            }
        }

        private void WaBaoGuideCheck()
        {
            // Cancels any earlier timer before scheduling a new one, so only one auto-click is
            // ever pending.
            vp_Timer.CancelAll("AutoClickWaBao");
            vp_Timer.In(3, AutoClickWaBao);
        }

        public bool TryOpen(BattleView battle)
        {
            // Returning true tells the caller this node took over the battle view. Off the wild
            // boss map, the overlay is closed and false is returned.
            if (AppMap.Instance.mapParser.IsWildBoss)
            {
               
                battle.OpenTopView();
                battle._btnStop.SetActive(false);
                battle.HalfEntrustBtn.transform.localPosition = new Vector3(29, 4.5f, 0);
                OpenView();
                battle.StopLeftTime();
                battle.timeBarView.setEnble(false);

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
