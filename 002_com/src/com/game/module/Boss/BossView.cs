/*
 * Drives the world boss panel and its damage ranking list. BossView opens with a request to
 * BossMode for boss info, closes ExperienceView and opens BossTopListView, which it first binds to
 * its own "topList" child. Both views subscribe to BossMode.dataUpdated and act only on the codes
 * they care about. UPDATE_HURT_RANK fills the ranking rows, UPDATE_START re-runs BossView.Init,
 * and UPDATE_GUWU_INFO toggles the inspire button. While BossMode reports the boss as dead, a
 * one-second vp_Timer countdown runs; at zero it hides the countdown label and refreshes the
 * button state.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Proto;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.Public.UICommon;
using com.game.Public.Confirm;
using UnityEngine;
using com.game.Public.Rules;
using com.game.consts;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Role;

namespace  Com.Game.Module.Boss
{
    

    /// <summary>
    /// Has no asset of its own: BossView assigns its gameObject. It stays hidden until ranking data
    /// arrives, and each row is a clone of the template child "0", named by its zero-based index.
    /// </summary>
    public class BossTopListView : BaseView<BossTopListView>
    {
        private UIGrid grid;
        private GameObject itemModel;
        private UILabel labMyNum;
        private UILabel labMyFight;
        private UILabel labTime;
        /// <summary>
        /// World boss reward rows keyed by one-based rank; InitItem looks them up with index + 1.
        /// </summary>
        private Dictionary<uint, object> datas;
        /// <summary>
        /// Activity window stored as HHMM integers. Zero means not parsed yet, so CheckTime parses
        /// ActivityTime on its first call only.
        /// </summary>
        private int startTime;
        private int endTime;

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

        override protected void Init()
        {
            grid = FindInChild<UIGrid>("Items/grid");
            // The template is also the object named "0", so the row loop finds it for index 0 and
            // reuses it as the first row instead of cloning it.
            itemModel = NGUITools.FindChild(grid.gameObject, "0");
            itemModel.SetActive(false);
            labMyNum = FindInChild<UILabel>("myNum");
            labMyFight = FindInChild<UILabel>("myFightNum");
            labTime = FindInChild<UILabel>("updateTime");
            datas = BaseDataMgr.instance.GetDicByType<SysWorldbossRewardVo>();
        }

        override protected void HandleAfterOpenView()
        {
            // The list stays hidden until UpdateBossHandler receives the ranking that GetTopRank
            // asks for.
            gameObject.SetActive(false);

            Singleton<BossMode>.Instance.GetTopRank();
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
            if (code == Singleton<BossMode>.Instance.UPDATE_HURT_RANK)
            {
                gameObject.SetActive(true);

                WorldBossTopRankMsg_22_3 data = Singleton<BossMode>.Instance.hurtRank;
                string num = data.myRank.ToString();
                // A rank of zero or less means the player is not on the ranking, so localized text
                // replaces the number.
                if (data.myRank <= 0)
                {
                    num = LanguageManager.GetWord("BossTopListView_100");
                }
                labMyNum.text = num.ToString();
                labMyFight.text = data.myTotalDamge.ToString();
                // Rows are looked up by index name and cloned from the template only when missing,
                // so repeated updates reuse the same objects.
                for (int i = 0; i < data.rankList.Count; i++)
                {
                    GameObject item = NGUITools.FindChild(grid.gameObject, i.ToString());
                    if (item == null)
                    {
                        item = NGUITools.AddChild(grid.gameObject, itemModel);
                        item.name = i.ToString();
                    }
                    InitItem(item, data.rankList[i], i);
                }
                // Hides rows left over from a longer earlier list and stops at the first missing
                // name, which relies on row names being contiguous. Example: 8 old rows and 5 new
                // entries hides rows 5, 6 and 7 and stops at "8".
                for (int i = data.rankList.Count; ; i++)
                {
                    GameObject unused = NGUITools.FindChild(grid.gameObject, i.ToString());
                    if (unused == null)
                    {
                        break;
                    }
                    unused.SetActive(false);
                }
                // Runs after the active states change, so the grid lays out only the visible rows.
                grid.Reposition();
            }
        }

        private void InitItem(GameObject item, PCustomDataType.PDamageRankRole pdr, int index)
        {
            item.SetActive(true);
            UISprite sprName = NGUITools.FindInChild<UISprite>(item, "num");
            UILabel labName = NGUITools.FindInChild<UILabel>(item, "num");
            // Indexes 0 to 2 show a medal sprite chosen by one-based rank. Later rows hide the
            // sprite and show the number instead, so index 4 displays "5".
            if (index <= 2)
            {
                sprName.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                labName.enabled = false;
                sprName.enabled = true;
            }
            else
            {
                sprName.enabled = false;
                labName.enabled = true;
                labName.text = (index + 1).ToString();
            }

            var btn = NGUITools.FindInChild<Button>(item, "btn_name");
            // The closure captures this row's pdr, so each name button opens the info view for its
            // own player id.
            btn.onClick = delegate(GameObject obj)
            {
                Singleton<OtherInfoView>.Instance.OpenView((uint) pdr.id);
            };
            // NGUI underline markup makes the name look like a link.
            btn.label.text = "[u]" + pdr.name + "[-]";
            UILabel vipLv = NGUITools.FindInChild<UILabel>(item, "vipLv");
            vipLv.text = pdr.vip.ToString();

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(vipLv, false);
            }

            NGUITools.FindInChild<UILabel>(item, "fightNum").text = pdr.totalDamage.ToString();
            // Every rank shown must have a reward row with key index + 1, because the dictionary
            // indexer throws on a missing key.
            SysWorldbossRewardVo vo = datas[(uint) index + 1] as SysWorldbossRewardVo;
            // The reward string is read as a flat int array of pairs. The loop writes the second
            // value of each pair to the same "gold" label, so the label ends up showing the last
            // pair's second value.
            int[] ints = vo.reward.GetArrayStringToInt();
            int j = ints.Length/2;
            for (int i = 0; i < j; i++)
            {
                NGUITools.FindInChild<UILabel>(item, "gold").text = ints[i*2 + 1].ToString();
            }
            // The shared update-time label is rewritten for every row. Result 1 (before the
            // window) shows yesterday's date, found by subtracting 86400 seconds. Result 2 (after
            // the window) shows today's date. Both append the end part of ActivityTime. Any other
            // result uses the plain text.
            DateTime time = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            if (CheckTime(time) == 1)
            {
                labTime.text = string.Format(LanguageManager.GetWord("BossTopListView_200")  + Singleton<BossMode>.Instance.ActivityTime.Split('-')[1],
                    TimeUtil.GetTime(ServerTime.Instance.Timestamp - 24*60*60));
            }
            else if(CheckTime(time)==2)
            {
                labTime.text = string.Format(LanguageManager.GetWord("BossTopListView_300")  + Singleton<BossMode>.Instance.ActivityTime.Split('-')[1],
                    time);
            }
            else
            {
                labTime.text = String.Format(LanguageManager.GetWord("BossTopListView_400"),
                    time);
            }
            
        }

        /// <summary>
        ///     检查时间
        /// </summary>
        /// <returns></returns>
        public byte CheckTime(DateTime time)
        {
            // ActivityTime is split on '-' and ':' into four numbers. For example "12:30-13:00"
            // gives startTime 1230 and endTime 1300.
            if (startTime <= 0)
            {
                string[] strs = Singleton<BossMode>.Instance.ActivityTime.Split(new[] {'-', ':'},
                    StringSplitOptions.RemoveEmptyEntries);
                startTime = int.Parse(strs[0])*100 + int.Parse(strs[1]);
                endTime = int.Parse(strs[2]) * 100 + int.Parse(strs[3]);
            }
            // The current time is packed as HHMM, so 12:45 becomes 1245. The result is 1 before
            // the start, 2 after the end and 0 inside the window, both bounds included.
            int nowHour = int.Parse(string.Format("{0:HH}", time));
            int nowMinute = int.Parse(string.Format("{0:mm}", time));
            int data = nowHour*100 + nowMinute;
            if (data < startTime)
            {
                return 1;
            }
            if (data > endTime)
            {
                return 2;
            }
            return 0;
        }
    }

    public class BossView : BaseView<BossView>
    {
        private UILabel leftNum;
        private Button btngw;
        private Button btnStart;
        private UILabel bossTime;
        /// <summary>
        /// Seconds left on the countdown, copied from BossMode.countdownTime while the boss is
        /// dead. UpdateBossTime lowers it by one each second.
        /// </summary>
        private uint time_end;

        public override string url
        {
            get { return "UI/Boss/WorldBossView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            // Also passed to RulesView, so the rules window shows the entry for this panel.
            get { return 45; }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("bg/rule").onClick = delegate(GameObject go)
            {
                RulesView.instance.ShowWindow(panelID);
            };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };
            leftNum = FindInChild<UILabel>("open/leftTime");
            GameObject butObj = FindChild("open");
            butObj.SetActive(true);
            btngw = FindInChild<Button>("open/btn_guwu");
            btnStart = FindInChild<Button>("open/btn_start");
            bossTime = FindInChild<UILabel>("open/bossTime");
            NGUITools.SetActive(bossTime, false);
            // Button state is set before the countdown starts. When the countdown ends,
            // UpdateBossTime calls this again.
            UpdateBossSate();
            if (Singleton<BossMode>.Instance.isDie)
            {
                time_end = Singleton<BossMode>.Instance.countdownTime;
                NGUITools.SetActive(bossTime, true);
                UpdateBossTime();
            }

            // Sprites without an atlas, including those on inactive children, get ExperienceAtlas.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
            UISprite[] spriteList = gameObject.GetComponentsInChildren<UISprite>(true);
            foreach (UISprite sp in spriteList)
            {
                if (sp.atlas == null)
                {
                    sp.atlas = atlas;
                }
            }

            // Binds the list view to the "topList" child only once. This must happen before
            // HandleAfterOpenView opens the list view.
            if (Singleton<BossTopListView>.Instance.gameObject == null)
            {
                Singleton<BossTopListView>.Instance.gameObject = FindChild("topList");
                Singleton<BossTopListView>.Instance.gameObject.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Order on open: request boss info, close the experience panel, then open the ranking
            // list, which requests its own data.
            Singleton<BossMode>.Instance.GetInfo();

            Singleton<ExperienceView>.Instance.CloseView();

            Singleton<BossTopListView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            // The ranking list is tied to this panel's lifetime, so closing the panel also closes
            // it.
            Singleton<BossTopListView>.Instance.CloseView();
        }

        public override void Destroy()
        {
            // Cancels the pending countdown tick so UpdateBossTime does not run on destroyed
            // labels, then clears the ranking view singleton.
            vp_Timer.CancelAll("UpdateBossTime");
            Singleton<BossTopListView>.Instance.Clear();
        }

        //设置鼓舞按钮
        private void SetGuwu()
        {
            // After an inspire has been bought, the "fNum" marker replaces the inspire button.
            if (Singleton<BossMode>.Instance.GuwuCount > 0)
            {
                FindChild("open/fNum").SetActive(true);
                btngw.SetActive(false);
            }
            else
            {
                FindChild("open/fNum").SetActive(false);
                btngw.SetActive(true);
            }
        }

        private void onGuWuClick(GameObject go)
        {
            string info = string.Format(LanguageManager.GetWord("BossView_600"),Singleton<BossMode>.Instance.GuwuCost);
            // The cost comes from BossMode.GuwuCost. GuWu is sent only if the player confirms.
            ConfirmMgr.Instance.ShowOkCancelAlert(info, "OK_CANCEL", delegate () { Singleton<BossMode>.Instance.GuWu(); });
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
            if (code == Singleton<BossMode>.Instance.UPDATE_START)
            {
                // A start notification re-runs the whole Init, which rebinds the buttons,
                // reapplies the state and restarts the countdown if the boss is dead.
                Init();
            }
            else if (code == Singleton<BossMode>.Instance.UPDATE_GUWU_INFO)
            {
                SetGuwu();
            }
        }

        private void UpdateBossSate()
        {
            // Both buttons are enabled only when attempts remain, the boss is alive and
            // RestTimeLeft has reached zero. In every other case they are disabled, and the label
            // shows either the out-of-attempts text or the remaining count.
            if (Singleton<BossMode>.Instance.RestTimes > 0 && !Singleton<BossMode>.Instance.isDie &&
                Singleton<BossMode>.Instance.RestTimeLeft <= 0)
            {
                btngw.isEnabled = true;
                btnStart.isEnabled = true;
                leftNum.text = LanguageManager.GetWord("BossView_100") + Singleton<BossMode>.Instance.RestTimes;
                btnStart.onClick = delegate(GameObject obj) { Singleton<BossControl>.Instance.EnterBossScene(); };
                btngw.onClick = onGuWuClick;
                SetGuwu();
            }
            else
            {
                btngw.isEnabled = false;
                btnStart.isEnabled = false;
                if (Singleton<BossMode>.Instance.RestTimes <= 0)
                {
                    leftNum.text = LanguageManager.GetWord("BossView_700");
                }
                else
                {
                    leftNum.text = LanguageManager.GetWord("BossView_100") + Singleton<BossMode>.Instance.RestTimes;
                }
            }
        }

        private void UpdateBossTime()
        {
            // The counter goes down before it is displayed, so 90 shows 01:29 first (89 / 60 = 1,
            // 89 % 60 = 29). Cancelling before rescheduling keeps a single pending tick.
            if (time_end > 0)
            {
                time_end--;
                uint minu = time_end/60;
                uint secon = time_end%60;
                bossTime.text = LanguageManager.GetWord("BossView_800") + "[03cc04]" + string.Format("{0:D2}", minu) + ":" +
                                string.Format("{0:D2}", secon) + "[-]";
                vp_Timer.CancelAll("UpdateBossTime");
                vp_Timer.In(1, UpdateBossTime);
            }
            else
            {
                NGUITools.SetActive(bossTime, false);
                UpdateBossSate();
            }
        }
    }
}
