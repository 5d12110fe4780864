/*
 * Runs a per-map paid buff in the battle HUD: a button that requests the buff, and a seconds
 * countdown while it lasts. When the view opens it hides both widgets and asks MapControl for the
 * map's current state. The reply arrives through MapMode's parameterized update with code 40005,
 * carrying a GuWuVO whose hurtRate is applied to MeVo.HurtAdd_GW and whose time restarts the
 * countdown. Update ticks that countdown once a second and clears the bonus at zero, and closing
 * the view clears it too. TryOpen opens the view only on maps whose embrave config parses to a
 * non-empty list.
 */
using com.game.module.test;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
using UnityEngine;
using com.game.module.map;
using com.game.utils;
using com.game.manager;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.data;
using com.u3d.bases.map;
using com.game.Public.Message;

namespace com.game.module.battle
{
    public class GuWuVO
    {
        /// <summary>
        /// Shown divided by 100 with a percent sign, so 1500 displays as 15%, and copied unchanged
        /// into MeVo.HurtAdd_GW.
        /// </summary>
        public uint hurtRate;
        /// <summary>
        /// Countdown length in seconds, copied into durationTime.
        /// </summary>
        public int time;
        public uint mapID;
    }

    //鼓舞
    public class GuWuBattleView : BaseView<GuWuBattleView>, BattleViewNode
    {
        private Button btn_guwu;
        private UILabel lab_time;
        /// <summary>
        /// Counts down to -1; Update stops ticking once it goes negative.
        /// </summary>
        private int durationTime = 80;

        private GuWuVO vo;
        private int guwuNum;
        /// <summary>
        /// Time.time of the last countdown tick.
        /// </summary>
        float lastTime = 0;


        protected override void Init()
        {
            this.btn_guwu = this.FindInChild<Button>("btn_guwu");
            this.btn_guwu.onClick = OnGuWuClick;
            this.lab_time = this.FindInChild<UILabel>("lab_time");

        }

        protected override void HandleAfterOpenView()
        {
            // Both widgets stay hidden until code 40005 arrives, which also keeps Update from
            // ticking because the label is inactive.
            ShowView(false);
            Singleton<MapControl>.Instance.RequestGuWuInfo(AppMap.Instance.mapParser.MapVo.id);
        }

        protected override void HandleBeforeCloseView()
        {
            // Removes the bonus when the view closes, even if the countdown has not reached zero.
            MeVo.instance.HurtAdd_GW = 0;
        }


        private void ShowView(bool val)
        {
            btn_guwu.SetActive(val);
            NGUITools.SetActive(this.lab_time, val);
        }

        private void OnGuWuClick(GameObject go)
        {
            // embrave is parsed into integers; the message below reads entries 0 through 3, so the
            // config needs at least four.
            int[] pop = StringUtils.GetStringToInt(AppMap.Instance.mapParser.MapVo.embrave);
            if (pop == null || pop.Length == 0)
            {
                return;
            }

            // Product of entries 1 and 3 divided by 100: 500 and 3 give 15, while entry 1 alone is
            // shown as 500/100 = 5.
            float bonus = pop[1] * pop[3] / 100f;
            ConfirmMgr.Instance.ShowCommonAlert(
                LanguageManager.GetWord("GuWuBattleView_100") + pop[0] + LanguageManager.GetWord("GuWuBattleView_200") + pop[1] / 100f +
                LanguageManager.GetWord("GuWuBattleView_800") + bonus + LanguageManager.GetWord("GuWuBattleView_900") + pop[2] +
                LanguageManager.GetWord("GuWuBattleView_400"), "OK_CANCEL", () =>
                {
                    // The request is sent only when the player confirms; the new state comes back
                    // through code 40005.
                    Singleton<MapControl>.Instance.RequestGuWu(AppMap.Instance.mapParser.MapVo.id);
                }, LanguageManager.GetWord("GuWuBattleView_500"), null, LanguageManager.GetWord("GuWuBattleView_600"));
        }

        public override void Update()
        {
            // Ticks once per second of scaled Time.time, and only while the label is active and
            // durationTime is not negative.
            if (durationTime >= 0 && lab_time.gameObject.activeInHierarchy && Time.time - lastTime > 1)
            {
                lastTime = Time.time;
                lab_time.text = string.Format("{0}s", durationTime);
                // At zero the bonus is removed, the button shows 0% and the label hides.
                if (durationTime == 0)
                {
                    MeVo.instance.HurtAdd_GW = 0;
                    this.btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + "0%";
                    NGUITools.SetActive(this.lab_time, false);
                }
                else
                {
                    NGUITools.SetActive(this.lab_time, true);
                }
                // The value is displayed before the decrement, so a time of 3 shows 3, 2, 1, 0
                // over four ticks and leaves durationTime at -1.
                durationTime--;
            }
        }


        public override void RegisterUpdateHandler()
        {
            MapMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataHandlerParm);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a new delegate built from the same method and instance matches the one
            // added in RegisterUpdateHandler.
            MapMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataHandlerParm);
        }

        void DataHandlerParm(object sender, int code, object param)
        {
            switch (code)
            {
                case 40005:
                    vo = param as GuWuVO;
                    ShowView(true);
                    // Restarts the countdown even if one is already running; the label is active
                    // again, so Update resumes ticking.
                    durationTime = vo.time;
                    btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + (float)vo.hurtRate / 100f + "%";
                    MeVo.instance.HurtAdd_GW = vo.hurtRate;
                    break;
            }
        }

        /// <summary>
        /// Returns whether the view was opened; maps without embrave entries close it instead.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            int[] pop = StringUtils.GetStringToInt(AppMap.Instance.mapParser.MapVo.embrave);
            if (pop != null && pop.Length > 0)
            {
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
