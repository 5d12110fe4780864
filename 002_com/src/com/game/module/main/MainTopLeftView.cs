/*
 * Runs the top-left HUD: player head, level, VIP level, state-level title, currency and stamina
 * labels, red-dot hints, and a rolling fight-power counter. Init finds the widgets and wires the
 * buttons. HandleAfterOpenView marks the view open and fills every label, and role, VIP and
 * state-level model events then refresh single parts. Fight power is held as digit lists, curNums
 * for what is drawn and destNums for the target. On an increase, RollNums steps every differing
 * digit on a timer until they match, then ShowAddFight pops a "+N" label whose fade-out end clears
 * the busy flag and redraws. isShowFight blocks new rolls while one runs, and
 * HandleBeforeCloseView clears it and removes the label's position and scale tweens.
 */
using System;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.GuardSprite;
using Assets.Scripts.com.game.module.StateLevel;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.GoldBox;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.Guide;
using com.game.module.IWantStrong;
using com.game.module.StateLevel;
using com.game.module.test;
using com.game.module.Task;
using com.game.module.login;
using com.game.vo;
using LitJson;
using Com.Game.Utils;
using UnityEngine;
using com.game.sound;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.utils;


namespace com.game.module.main
{
    public class MainTopLeftView : BaseView<MainTopLeftView>
    {
        public Button btn_vip;
        public Button btn_head;
        private UISprite sprHead;
        private UILabel labLevel;
        private UILabel labVip;
        /// <summary>
        /// Stays false until HandleAfterOpenView. While it is false, UpdateRoleFight only records
        /// the newest value and draws nothing.
        /// </summary>
        private bool IsUIOpened;
        
        /// <summary>
        /// curFight is the value currently drawn, newFight the latest value read from MeVo, and
        /// addValue their difference, shown as "+N".
        /// </summary>
        private uint curFight;
        private uint newFight;
        /// <summary>
        /// True from the start of a roll until AddFightAway (or closing the view) clears it.
        /// </summary>
        private bool isShowFight = false;
        private uint addValue;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// There are seven slots, so at most seven digits are drawn; index 0 is the leftmost.
        /// numUps[i] is the slot sprite "up i" and numDowns[i] its child "down", which shows the
        /// following digit and moves with its parent during a roll.
        /// </summary>
        private List<UISprite> numDowns = new List<UISprite>();
        private List<UISprite> numUps = new List<UISprite>();
        /// <summary>
        /// Digits, most significant first: curNums holds what is drawn, destNums the target during
        /// a roll.
        /// </summary>
        private List<int> curNums = new List<int>();
        private List<int> destNums = new List<int>();
        private UISprite zhanliImage;
        private UILabel zhanliAdd;
        private Button _btnAddLingShi;
        private Button _btnAddJinbi;
        private Button _btnAddTili;
        public Button btnJingjie;
        public Button btnBq;
        private UILabel _labJinbi;
        private UILabel _labTili;
        private UILabel _labLingshi;
        private UILabel _labJinjie;

        private UISprite hhhd_Jingjie;
        private UISprite hhhd_vip;
        private UISprite hhhd_skill;

        public GameObject moneyObj;
        private TweenScale _tempScale;
        private float nextShowTipsTime;


        protected override void Init()
        {
            // The tips view is opened once here and started on every open in HandleAfterOpenView.
            AttributeTipsView.Instance.OpenView();
            btn_vip = FindInChild<Button>("btn_vip");
            btn_head = FindInChild<Button>("juese/btn_head");
            labVip = FindInChild<UILabel>("btn_vip/Label");
            sprHead = FindInChild<UISprite>("juese/btn_head/background");
            labLevel = FindInChild<UILabel>("juese/lv");
            _btnAddLingShi = FindInChild<Button>("money/lingshi/btn_add");
            _btnAddJinbi = FindInChild<Button>("money/huangjin/btn_add");
            _btnAddTili = FindInChild<Button>("money/tili/btn_add");
            btnJingjie = FindInChild<Button>("btn_chenghao");
            _labJinjie = FindInChild<UILabel>("btn_chenghao/value");
            _labJinbi = FindInChild<UILabel>("money/huangjin/value");
            _labTili = FindInChild<UILabel>("money/tili/value");
            _labLingshi = FindInChild<UILabel>("money/lingshi/value");
            btnBq = FindInChild<Button>("btn_bq");
            moneyObj = FindChild("money");
            btnBq.onClick = BianQiangOnClick;
            _btnAddLingShi.onClick = AddLingShiClick;
            _btnAddJinbi.onClick = GoldBoxBtnClick;
            _btnAddTili.onClick = AddVigourBtnClick;
            btnJingjie.onClick = ChengHaoBtnClick;
            btn_head.onClick = HeadOnClick;
            btn_vip.onClick = VipOnClick;
            zhanliImage = FindInChild<UISprite>("juese/zhanli");
            zhanliAdd = FindInChild<UILabel>("zhanliItem");
            UISprite upNum;
            UISprite downNum;
            // Each pass binds one digit slot: the "up i" sprite goes into numUps and its "down"
            // child into numDowns.
            for (int i = 0; i < 7; ++i)
            {
                downNum = FindInChild<UISprite>("juese/zhanli/panel/up" + i);
                upNum = FindInChild<UISprite>("juese/zhanli/panel/up" + i +"/down");
                numDowns.Add(upNum);
                numUps.Add(downNum);
            }

            hhhd_vip = NGUITools.FindInChild<UISprite>(btn_vip.gameObject, "hhhd");
            hhhd_Jingjie = NGUITools.FindInChild<UISprite>(btnJingjie.gameObject, "hhhd");
            hhhd_skill = NGUITools.FindInChild<UISprite>(gameObject, "juese/hhhd");

            NGUITools.SetActive(hhhd_vip, false);
            NGUITools.SetActive(hhhd_Jingjie, false);
            NGUITools.SetActive(hhhd_skill, false);

            // Requests VIP data; when VIPModel reports code 1, updateVipHandler refreshes the
            // label.
            VIPControl.Instance.getVipInfo();

            IsUIOpened =false;
            // The title button state is set here and again whenever MainLeftView handles task code
            // 6.
            UpdateButtonOpenStatus();


            // In TW_CHECK function mode, the VIP button is hidden.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                btn_vip.SetActive(false);
            }
        }

        private void BianQiangOnClick( GameObject go )
        {
            IWantStrongView.Instance.OpenView();
        }

        private void ChengHaoBtnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            StateLevelMenuView.Instance.OpenViewStateLevel();
        }

        public void UpdateButtonOpenStatus()
        {
            TaskVo t = TaskModel.Instance.CurrentMainTaskVo;
            // With no main task or no gameObject, the button is left unchanged.
            if ((t == null) || (gameObject == null))
            {
                return;
            }
            // The task id and trigger type are packed as id*10 + type so both can be compared at
            // once; for example, task 1200 with trigger 2 gives 12002.
            var task_id = t.TaskId * 10 + TaskUtil.GetTaskTriggerType(t);
            // Guide record 12 holds the unlock condition, and the first value in its condition
            // string is used as a task id.
            var guide = BaseDataMgr.instance.GetDataById<SysGuideVo>(12u);
            var guide_com = StringUtils.GetArrayStringToInt(guide.condition);
            // An empty condition means no gate, so the title button is always shown.
            if (guide_com.Length == 0)
            {
                btnJingjie.SetActive(true);
                return;
            }
            var conditions_id = guide_com[0];
            // Uses the same packing: condition 1200 with trigger_type 1 gives 12001, so task 1200
            // with trigger 2 (12002) shows the button and task 1199 with trigger 5 (11995) hides
            // it.
            int taskStateLevel = guide.trigger_type + conditions_id * 10;
            btnJingjie.SetActive(task_id >= taskStateLevel);
        }

        private void VipOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Assets.Scripts.com.game.module.VIP.VIPView.Instance.OpenView();
        }

        private void HeadOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            RoleView.Instance.OpenProView();
        }

        private void ChongzhiOnClick(GameObject go)
        {
        }

        private void AddLingShiClick(GameObject go)
        {
            
            UIGuideConst.openByUIGuideID(41);
        }

        private void GoldBoxBtnClick(GameObject go)
        {
            GoldBoxView.Instance.OpenView();
        }

        public void AddVigourBtnClick(GameObject go)
        {
            RoleControl.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.DEFAULT);
        }

        /// <summary>
        /// Passing false to updateGrade skips the level-up sound and SDK report; the forced
        /// UpdateRoleFight draws fight power without rolling.
        /// </summary>
        private void updateInfo()
        {
            updateVipInfo();
            updateGrade(false);
            UpdateHeadSprite();
            UpdateRoleFight(true);
        }
        

        private void UpdateRoleFight(bool bForce)
        {
            newFight = MeVo.instance.FightPoint;
            // During a roll, or while closed, only newFight is updated; AddFightAway later calls
            // again with force, so a value that arrived meanwhile still gets drawn.
            if (isShowFight || !IsUIOpened)
            {
                return;
            }
            NGUITools.SetActive(zhanliAdd, false);
            // A roll happens only on an unforced increase. A decrease or a forced call redraws the
            // new value at once.
            if (!bForce && curFight < newFight)
            {
                isShowFight = true;
                SplitNums(destNums, newFight);
                // The current digits are padded with leading zeros to the target's length so
                // positions line up; for example, 987 to 1005 gives cur [0,9,8,7] and dest
                // [1,0,0,5].
                SplitNums(curNums, curFight, destNums.Count);
                SetFightSprite();
                addValue = newFight - curFight;
                // Each animation step runs 0.03 s after the previous one.
                vp_Timer.In(0.03f, () => { RollNums(); });
            }
            else
            {
                curFight = newFight;
                SplitNums(curNums, curFight);
                SetFightSprite();
            }

        }

       

        private void SetFightSprite()
        {
            // Slots beyond the digit count are hidden. Each shown slot draws digit d with (d+1)%10
            // below it (9 over 0), and every slot is reset to its rest height y = -2.
            int count = curNums.Count;
            for (int i = 0; i < 7; ++i)
            {
                if (i < count)
                {
                    NGUITools.SetActive(numUps[i], true);
                    numUps[i].spriteName = "text_Force" + curNums[i];
                    numDowns[i].spriteName = "text_Force" + (curNums[i] + 1) % 10;
                    numUps[i].MakePixelPerfect();
                    numDowns[i].MakePixelPerfect();
                }
                else
                {
                    NGUITools.SetActive(numUps[i], false);
                }
                var v3 = numUps[i].transform.localPosition;
                numUps[i].transform.localPosition = new Vector3(v3.x, -2, v3.z);
            }
        }

        /// <summary>
        /// Replaces numArray's contents with the decimal digits of value, most significant first.
        /// When num &gt; 0, it left-pads with zeros up to num digits; a value with more digits than
        /// num gets no padding. Subtracting 48 turns each '0'..'9' character into 0..9.
        /// </summary>
        public void SplitNums(List<int> numArray, uint value, int num = 0)
        {
            numArray.Clear();
            if (num > 0)
            {
                // The loop stops at num 1 because the value itself supplies at least one digit;
                // value 0 with num 3 gives [0,0,0].
                while (num > 1 && System.Math.Pow(10, num - 1) > value)
                {
                   
                    numArray.Add(0);
                    --num;
                }
            }
            char[] nums =value.ToString().ToCharArray();
            for (int i=0;i<nums.Length;++i)
            {
                numArray.Add(nums[i] - 48);
            }
        }

        /// <summary>
        /// count is the number of digits that still differed at the start of this step; the method
        /// reschedules itself every 0.03 s until a step finds none, then shows "+N".
        /// </summary>
        private void RollNums()
        {
            int count = 0;
            for (int i = 0; i < curNums.Count; ++i)
            {
                count += RollNum(i);
            }
            if(count>0)
            vp_Timer.In(0.03f, () => { RollNums(); });
            else
            {
                ShowAddFight();
            }
        }

        /// <summary>
        /// Each call moves the slot up 6 units; when y reaches 22 it snaps back to -2 and the digit
        /// advances by one. From -2 that takes four moves (4, 10, 16, 22) plus the snap, so five
        /// calls per increment. Digits only count upward and wrap, so 8 to 3 passes 9, 0, 1 and 2.
        /// </summary>
        private int RollNum(int index)
        {
            if (curNums[index] == destNums[index])
            {
                return 0;
            }
            UISprite downNum = numDowns[index];
            UISprite upNum = numUps[index];
            var vec = upNum.transform.localPosition;
            if (vec.y >= 22)
            {
                upNum.transform.localPosition = new Vector3(vec.x, -2, vec.z);
                curNums[index] = (curNums[index] + 1) % 10;
                upNum.spriteName = "text_Force" + curNums[index];
                downNum.spriteName = "text_Force" + (curNums[index] + 1) % 10;
                upNum.MakePixelPerfect();
                downNum.MakePixelPerfect();
            }
            else
            {
                upNum.transform.localPosition = new Vector3(vec.x, vec.y+6, vec.z);
            }
            // Returns 1 for any call that started with a differing digit, including the one that
            // reaches the target.
            return 1;
        }

        private void ShowAddFight()
        {
            // The label is placed at (135,5) and scales up to 2x over 0.09 s, then back to 1 over
            // 0.16 s, while ShowAddFight1 moves and fades it.
            zhanliAdd.text = "+" + addValue.ToString();
            NGUITools.SetActive(zhanliAdd, true);
            zhanliAdd.transform.localPosition = new Vector3(135, 5, 0);
            _tempScale = TweenScale.Begin(zhanliAdd.gameObject, 0.09f, new Vector3(2, 2, 1));
            _tempScale.AddOnFinished(new EventDelegate(() =>
            {
                _tempScale = TweenScale.Begin(zhanliAdd.gameObject, 0.16f, Vector3.one);
            }));
            ShowAddFight1();
        }

        private void ShowAddFight1()
        {
            // Any earlier position tween is destroyed before a new one is added, so repeated shows
            // do not stack.
            TweenPosition tempPos = zhanliAdd.GetComponent<TweenPosition>();
            if (null != tempPos)
            {
                UnityEngine.Object.Destroy(tempPos);
            }
            tempPos = zhanliAdd.gameObject.AddComponent<TweenPosition>();
            Vector3 fromPos = new Vector3(135, 5, 0);
            Vector3 toPos = new Vector3(135, 32, 0);
            tempPos.from = fromPos;
            tempPos.to = toPos;
            tempPos.style = UITweener.Style.Once;
            tempPos.method = UITweener.Method.EaseIn;
            // The label rises from y 5 to 32 over 1 s while its alpha tween runs for 3 s.
            tempPos.duration = 1;
            tempPos.Begin();
            ShowAddFightEnd(3f, 1, 0);
        }

        private void ShowAddFightEnd(float time, float fromAlpha, float toAlpha)
        {
            // Any earlier alpha tween is destroyed before a new one is added, so repeated shows do
            // not stack.
            TweenAlpha tempAho = zhanliAdd.GetComponent<TweenAlpha>();
            if (null != tempAho)
            {
                UnityEngine.Object.Destroy(tempAho);
            }
            tempAho = zhanliAdd.gameObject.AddComponent<TweenAlpha>();
            tempAho.from = fromAlpha;
            tempAho.to = toAlpha;
            tempAho.style = UITweener.Style.Once;
            tempAho.method = (UITweener.Method)25;
            // AddFightAway runs when the fade ends; it is what clears isShowFight after a roll.
            EventDelegate.Add(tempAho.OnEnd, AddFightAway);
            tempAho.duration = time;
            tempAho.Begin();
        }

        /// <summary>
        /// Restores the label's visibility, alpha and scale, then makes a forced update so the
        /// latest fight value is drawn without rolling.
        /// </summary>
        private void AddFightAway()
        {
            NGUITools.SetActive(zhanliAdd, false);
            zhanliAdd.alpha = 1;
            isShowFight = false;
            zhanliAdd.transform.localScale = Vector3.one;
            UpdateRoleFight(true);
        }

        private void UpdateHeadSprite()
        {
            sprHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sprHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
        }

        /// <summary>
        /// The default true is used for level-up events: it plays a sound and, on Android only,
        /// sends role data to the SDK as JSON. The level label is set in every case.
        /// </summary>
        private void updateGrade(bool upgrade = true)
        {
            if (upgrade)
            {
                SoundMgr.Instance.PlayUIAudio("3028");
               
                if (Application.platform == RuntimePlatform.Android)
                {
                    JsonData gradeInfo = new JsonData();
                    gradeInfo["serverId"] = Convert.ToInt64(MeVo.instance.serverId);
                    gradeInfo["roleName"] = MeVo.instance.Name;
                    gradeInfo["level"] = MeVo.instance.Level;
                    gradeInfo["roleId"] = MeVo.instance.Id.ToString();
                    gradeInfo["serverName"] = LoginMode.Instance.serverName;
                    gradeInfo["diamond"] = Convert.ToInt64(MeVo.instance.diamond);
                    gradeInfo["vipLevel"] = Convert.ToInt32(MeVo.instance.vip);
                    gradeInfo["gold"] = Convert.ToInt64(MeVo.instance.gold);
                    gradeInfo["guildName"] = MeVo.instance.guildName;
                    Main.MySDKManager.SDKRoleUpgrade(JsonMapper.ToJson(gradeInfo));
                }
            }

            labLevel.text = MeVo.instance.Level.ToString();
        }

        private void updateVipInfo()
        {
            labVip.text = MeVo.instance.vip.ToString();
            
        }

        private void UpdateStateLevel()
        {
            _labJinjie.text = StateLevelModel.Instance.getLevelName();
        }
        
        /// <summary>
        /// Red dots are checked once per second. The skill dot is updated only at level 10 or above
        /// and the title dot only at 15 or above; below those levels they keep their current state,
        /// which Init set hidden.
        /// </summary>
        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                NGUITools.SetActive(hhhd_vip, VIPModel.Instance.ShowTips);
                if (MeVo.instance.Level >= 10)
                {
                    NGUITools.SetActive(hhhd_skill, SkillMode.Instance.ShowTips || ClosetMode.Instance.ShowTips || WingMode.Instance.ShowTips);
                }
                if (MeVo.instance.Level >= 15)
                {
                    NGUITools.SetActive(hhhd_Jingjie, StateLevelModel.Instance.ShowTips || GuardSpriteMode.Instance.ShowTips);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            RoleMode.Instance.dataUpdated += updateDataHandler;
            VIPModel.Instance.dataUpdated += updateVipHandler;
            StateLevelModel.Instance.dataUpdated += UpdateStateLevelHandler;
        }

        public override void CancelUpdateHandler()
        {
            RoleMode.Instance.dataUpdated -= updateDataHandler;
            VIPModel.Instance.dataUpdated -= updateVipHandler;
            StateLevelModel.Instance.dataUpdated -= UpdateStateLevelHandler;
        }

        private void UpdateStateLevelHandler(object sender, int code)
        {
            int id = code;
            if (id == StateLevelModel.Instance.MSG_GET_LEVEL_INFO || id == StateLevelModel.Instance.MSG_UPDATE_LEVEL_INFO)
            {
                UpdateStateLevel();
            }
        }

        private void updateVipHandler(object sender, int code)
        {
            if (code == 1)
            {
                updateVipInfo();
            }
        }

        /// <summary>
        /// Branches are tested in order and only the first match runs; code 1 counts as a stamina
        /// change only when the sender is RoleMode.Instance itself.
        /// </summary>
        private void updateDataHandler(object sender, int code)
        {
            if (RoleMode.Instance.PLAYER_UPGRADE_INFO == code)
            {
                updateGrade();
            }
            else if (RoleMode.Instance.UPDATE_ROLE_ATTR == code)
            {
                UpdateRoleFight(false);
                updateVipInfo();
            }
            else if (sender == RoleMode.Instance && code == 1)
            {
                updateVigour();
            }
            else if (RoleMode.Instance.UPDATE_FORTUNE == code)
            {
                updateWealth();
            }
        }

        private void updateWealth()
        {
            // At 1,000,000 gold or more, the label shows MeVo's DiamStr string instead of the raw
            // number.
            if(MeVo.instance.gold>=1000000)
            {
                _labJinbi.text = MeVo.instance.DiamStr;
            }
            else
            {
                _labJinbi.text = MeVo.instance.gold.ToString();
            }
            _labLingshi.text = MeVo.instance.diamond.ToString();
            
        }

        private void updateVigour()
        {
            // Shown as current/full, for example "45/120".
            _labTili.text = MeVo.instance.vigour.ToString() + "/" + MeVo.instance.vigourFull.ToString();
        }

		protected override void HandleAfterOpenView()
		{
		    // Must be set before updateInfo, or UpdateRoleFight would draw nothing.
		    IsUIOpened = true;
            updateInfo();
            updateVigour();
            updateWealth();
            UpdateStateLevel();
            AttributeTipsView.Instance.Start();
			// On map type 7, the whole panel is hidden after its labels are filled.
			if (AppMap.Instance.mapParser.MapVo.type == 7)
			{
				gameObject.SetActive(false);
			}
            
		}

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Clearing both flags makes the next open redraw fight power directly, without waiting
            // for an interrupted roll.
            IsUIOpened = false;
            isShowFight = false;
            TweenPosition tempPos = zhanliAdd.GetComponent<TweenPosition>();
            if (null != tempPos)
            {
                tempPos.StopAllCoroutines();
                UnityEngine.Object.Destroy(tempPos);
            }
            TweenScale tempObj = zhanliAdd.GetComponent<TweenScale>();
            if (tempObj != null)
            {
                tempObj.StopAllCoroutines();
                UnityEngine.Object.Destroy(tempObj);
            }
            NGUITools.SetActive(zhanliAdd, false);
        }
    }
}
