/*
 * Hosts a tabbed panel of investment plans, pay-rank lists, pay activities, gift packs and daily
 * goals. Init binds the five sub-view singletons to child objects. Each open, HandleAfterOpenView
 * clones a hidden template toggle into the grid once per model entry and records the clones in one
 * list per group. Each clone's name holds its id or list index, which onToggleChange parses to
 * open the matching sub-view and close the rest. The setToggle flag lets only the first eligible
 * clone be preselected, then openType, set by OpenView(OpenType), chooses which group's first
 * toggle ends up on. The "hhhd" red dots are refreshed whenever either model raises dataUpdated.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;

namespace com.game.module.InvestPlan
{
    public class InvestPlanMainView : BaseView<InvestPlanMainView>
    {
        private Button btn_close;
        public UIToggle btn_invest;

        private UIGrid grid;

        private List<GameObject> labPlanToggle;
        private List<GameObject> labAcivitieToggle;
        private List<GameObject> labHaoliToggle;
        private List<GameObject> labPayTopListToggle;
        private List<GameObject> labMouthCardToggle;
        /// <summary>
        /// Chooses which group's first toggle HandleAfterOpenView switches on.
        /// </summary>
        public enum OpenType
        {
            Investplan  = 0,
            Activities  = 1,
            Haoli       = 2,
            MouthCard   = 3,
        }

        private OpenType openType;
        private UILabel labTitle;

        public override string url
        {
            get { return "UI/InvestPlan/InvestPlanView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            Singleton<InvestPlanView>.Instance.Clear();
            Singleton<ActivitiesView>.Instance.Clear();
            Singleton<HaoliView>.Instance.Clear();
            Singleton<MouthCardView>.Instance.Clear();
        }

        protected override void Init()
        {
            labAcivitieToggle = new List<GameObject>();
            labHaoliToggle = new List<GameObject>();
            labPlanToggle = new List<GameObject>();
            labMouthCardToggle = new List<GameObject>();
            labPayTopListToggle = new List<GameObject>();
            btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            // btn_invest is only a template: its red dot is hidden and the template itself is
            // deactivated, so clones made from it start with the dot hidden and must be activated
            // one by one.
            btn_invest = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_tz");
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"), false);
            btn_invest.SetActive(false);
            // Every sub-view except investplan starts hidden; onToggleChange later decides which
            // one is open.
            Singleton<InvestPlanView>.Instance.gameObject = FindChild("investplan");
            Singleton<ActivitiesView>.Instance.gameObject = FindChild("activities");
            Singleton<ActivitiesView>.Instance.gameObject.SetActive(false);
            Singleton<PayTopList>.Instance.gameObject = FindChild("payTopList");
            Singleton<PayTopList>.Instance.gameObject.SetActive(false);
            Singleton<HaoliView>.Instance.gameObject = FindChild("haoli");
            Singleton<HaoliView>.Instance.gameObject.SetActive(false);
            Singleton<MouthCardView>.Instance.gameObject = FindChild("mouthCard");
            Singleton<MouthCardView>.Instance.gameObject.SetActive(false);
            labTitle = NGUITools.FindInChild<UILabel>(gameObject, "bg/biaoti/title_bg/title");
            labTitle.text = LanguageManager.GetWord("InvestPlanMainView_100");
        }

        /// <summary>
        /// Reset on every open. The first Init*Toggle call that preselects an entry sets it, which
        /// blocks preselection in the later groups.
        /// </summary>
        private bool setToggle = false;

        private void InitPlanToggle()
        {
            int count = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values.Count;
            // Plan ids are probed as 1001, 2001, 3001 and so on, up to count*1001. With 3 table
            // rows the bound is 3003, so i takes 1001, 2001 and 3001, then 4001 stops the loop;
            // ids that are absent return null and are skipped.
            for (uint i = 1001; i <= count * 1001; i += 1000)
            {
                SysInvestmentVo planVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(i);
                if (planVo != null)
                {
                    GameObject obj = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    obj.name = planVo.id.ToString();
               UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                    labName.text = planVo.title;
                    obj.SetActive(true);
                    UIToggle toggle = obj.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    if (!setToggle)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labPlanToggle.Add(obj);
                }
            }

            // Group 3 plans are hidden once their reward is overdue, and other plans once every
            // reward has been collected. Hidden rows are also dropped from labPlanToggle, so tips
            // and the final selection ignore them.
            List<GameObject> listOverdues = new List<GameObject>();
            for (int i = 0; i < labPlanToggle.Count; i++)
            {
                SysInvestmentVo vo =
                    BaseDataMgr.instance.GetDataById<SysInvestmentVo>(uint.Parse(labPlanToggle[i].name));
                if (vo.group == 3)
                {
                    if (Singleton<InvestPlanMode>.Instance.HastPlanRewardIsOverdue(uint.Parse(labPlanToggle[i].name)))
                    {
                        labPlanToggle[i].SetActive(false);
                        listOverdues.Add(labPlanToggle[i]);
                    }
                }
                else
                {
                    if (Singleton<InvestPlanMode>.Instance.HastPlanRewardGetAll(uint.Parse(labPlanToggle[i].name)))
                    {
                        labPlanToggle[i].SetActive(false);
                        listOverdues.Add(labPlanToggle[i]);
                    }
                }
            }
            listRemoveElement(labPlanToggle, listOverdues);
            SetPlanTips();
        }

        private void listRemoveElement(List<GameObject> list, List<GameObject> listOverdues)
        {
            foreach (GameObject obj in listOverdues)
            {
                if (list.Contains(obj))
                {
                    list.Remove(obj);
                }
            }
        }

        private void InitActivitiesToggle()
        {
            if (Singleton<InvestPlanMode>.Instance.ActivitiesData != null)
            {
                foreach (PCustomDataType.PPayActivityInfo consumeInfo in Singleton<InvestPlanMode>.Instance.ActivitiesData)
                {
                    GameObject obj = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    obj.name = consumeInfo.id.ToString();
                    UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                    labName.text = consumeInfo.tag;
                    obj.SetActive(true);
                    UIToggle toggle = obj.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    // Activities and gift packs take the preselection only when the panel was not
                    // opened on the invest plan tab.
                    if (!setToggle && openType != OpenType.Investplan)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labAcivitieToggle.Add(obj);
                }
            }
            SetActivitiesTips();
        }
        
        private void InitPayTopListToggle()
        {
            List<PCustomDataType.PPayRankActivity> listPayRank = Singleton<InvestPlanMode>.Instance.ListPayRank;
            for (int i = 0; i < listPayRank.Count; i++ )
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                // Pay-rank clones are named by list index, not by id; onToggleChange passes that
                // index to PayTopList.OpenView.
                obj.name = i.ToString();
                labPayTopListToggle.Add(obj);
                UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                labName.text = listPayRank[i].name;
                obj.SetActive(true);
                UIToggle toggle = obj.GetComponent<UIToggle>();
                toggle.onStateChange = onToggleChange;
                if (!setToggle)
                {
                    setToggle = true;
                    toggle.value = true;
                }
            }
        }

        private void InitHaoliToggle()
        {
            if (Singleton<InvestPlanMode>.Instance.HaoliInfo != null)
            {
                foreach (PCustomDataType.PSuperGift consumeInfo in Singleton<InvestPlanMode>.Instance.HaoliInfo)
                {
                    GameObject obj = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    obj.name = consumeInfo.id.ToString();
                    UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                    labName.text = consumeInfo.tag;
                    obj.SetActive(true);
                    UIToggle toggle = obj.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    if (!setToggle && openType != OpenType.Investplan)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labHaoliToggle.Add(obj);
                }
            }
            SetHaoliTips();
        }

        private void InitMouthCardToggle()
        {
            List<uint>idList = Singleton<InvestPlanMode>.Instance.DailyGoalIdList;
            foreach (uint id in idList)
            {
                SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(id);
                if (vo != null)
                {
                    GameObject obj = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    obj.name = vo.id.ToString();
                    UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                    labName.text = vo.name;
                    obj.SetActive(true);
                    UIToggle toggle = obj.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    if (!setToggle)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labMouthCardToggle.Add(obj);
                }
            }
            SetMouthCardTips();
        }

        private void SetPlanTips()
        {
            foreach (GameObject obj in labPlanToggle)
            {
                // Plan names are parsed as ushort, which holds ids such as 1001 or 2001.
                NGUITools.FindChild(obj, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.HasInvestPlanReward(ushort.Parse(obj.name)));
            }
        }

        private void SetActivitiesTips()
        {
            foreach (GameObject obj in labAcivitieToggle)
            {
                NGUITools.FindChild(obj, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckActivityTips(ushort.Parse(obj.name)));
            }
        }

        public void SetHaoliTips()
        {
            foreach (GameObject obj in labHaoliToggle)
            {
                NGUITools.FindChild(obj, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckHaoliTips(ushort.Parse(obj.name)));
            }
        }
        
        public void SetMouthCardTips()
        {
            foreach (GameObject obj in labMouthCardToggle)
            {
                // Daily goal names are parsed as byte, so this expects ids from 0 to 255. The red
                // dot shows only when the goal exists and its state is 1.
                PCustomDataType.PDailyGoal state = Singleton<com.game.module.DailyGoal.DailyGoalMode>.Instance.GetPDailyGoal(byte.Parse(obj.name));
                NGUITools.FindChild(obj, "hhhd").SetActive(state != null && state.state == 1 ? true : false);
            }
        }
        
        /// <summary>
        /// Requests fresh invest info and then rebuilds every group. The call order sets
        /// preselection priority: pay-rank first, then activities and gift packs (only if not
        /// opened on the plan tab), then plans, then daily goals.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<InvestPlanMode>.Instance.isFirstOpen = false;
            btn_close.onClick = onCloseClick;
            Singleton<InvestPlanControl>.Instance.RequestInvestPlanInfo();
            setToggle = false;
            InitPayTopListToggle();
            InitActivitiesToggle();
            InitHaoliToggle();
            InitPlanToggle();
            InitMouthCardToggle();

            // Overrides the preselection. The first visible plan wins if opened on the plan tab
            // and not all invest rewards are taken. Otherwise the requested gift or daily goal tab
            // is used, and failing that the first activity, gift or daily goal toggle, in that
            // order. Pay-rank toggles are never picked here.
            if (!Singleton<InvestPlanMode>.Instance.InvestAllGet && openType == OpenType.Investplan && labPlanToggle.Count > 0)
            {
                labPlanToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (openType == OpenType.Haoli && labHaoliToggle.Count > 0)
            {
                labHaoliToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (openType == OpenType.MouthCard && labMouthCardToggle.Count > 0)
            {
                labMouthCardToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labAcivitieToggle.Count > 0)
            {
                labAcivitieToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labHaoliToggle.Count > 0)
            {
                labHaoliToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labMouthCardToggle.Count > 0)
            {
                labMouthCardToggle[0].GetComponent<UIToggle>().value = true;
            }
        }
        /// <summary>
        /// Both models report through the same DataUpdated; CancelUpdateHandler removes exactly
        /// these two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
            Singleton<com.game.module.DailyGoal.DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<com.game.module.DailyGoal.DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Each InvestPlanMode code refreshes only its own group's red dots. DailyGoalMode codes 1
        /// and 2 refresh the daily goal dots, and any other code changes nothing.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<InvestPlanMode>.Instance)
            {
                if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD)
                {
                    SetActivitiesTips();
                }
                else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD)
                {
                    SetHaoliTips();
                }
                else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_INVEST_INFO)
                {
                    SetPlanTips();
                }
            }
            else if (sender == Singleton<com.game.module.DailyGoal.DailyGoalMode>.Instance)
            {
                if (code == 1 ||
                    code == 2)
                {
                    SetMouthCardTips();
                }
            }
        }

        /// <summary>
        /// Closing the panel also closes all five sub-views, so none stays open without its host.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<PayTopList>.Instance.CloseView();
            Singleton<InvestPlanView>.Instance.CloseView();
            Singleton<ActivitiesView>.Instance.CloseView();
            Singleton<HaoliView>.Instance.CloseView();
            Singleton<MouthCardView>.Instance.CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Only the switch-on event acts. UIToggle.current names the clicked clone, and its
        /// membership in a group list decides which sub-view opens, with its name parsed as that
        /// sub-view's id or index.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                if (labPlanToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    Singleton<HaoliView>.Instance.CloseView();
                    Singleton<ActivitiesView>.Instance.CloseView();
                    Singleton<MouthCardView>.Instance.CloseView();
                    Singleton<PayTopList>.Instance.CloseView();
                }
                else if (labPayTopListToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<PayTopList>.Instance.OpenView(int.Parse(UIToggle.current.gameObject.name));
                    Singleton<HaoliView>.Instance.CloseView();
                    Singleton<ActivitiesView>.Instance.CloseView();
                    Singleton<MouthCardView>.Instance.CloseView();
                    Singleton<InvestPlanView>.Instance.CloseView();
                }
                else if (labAcivitieToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.CloseView();
                    Singleton<HaoliView>.Instance.CloseView();
                    Singleton<PayTopList>.Instance.CloseView();
                    Singleton<MouthCardView>.Instance.CloseView();
                    Singleton<ActivitiesView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                }
                else if (labHaoliToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.CloseView();
                    Singleton<ActivitiesView>.Instance.CloseView();
                    Singleton<PayTopList>.Instance.CloseView();
                    Singleton<MouthCardView>.Instance.CloseView();
                    Singleton<HaoliView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                }
                else if (labMouthCardToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.CloseView();
                    Singleton<ActivitiesView>.Instance.CloseView();
                    Singleton<PayTopList>.Instance.CloseView();
                    Singleton<HaoliView>.Instance.CloseView();
                    Singleton<MouthCardView>.Instance.OpenView(uint.Parse(UIToggle.current.name));
                }
            }
        }

        /// <summary>
        /// openType must be stored before the base OpenView so HandleAfterOpenView can read it when
        /// choosing the selected tab.
        /// </summary>
        public void OpenView(OpenType openType)
        {
            this.openType = openType;
            OpenView();
        }
    }
}
