/*
 * Shows the team copy lobby: a scrollable list of team dungeons, the remaining attempt count and a
 * tip. From here the player picks a dungeon and starts solo or team matching. Item rows are pooled
 * clones of one template in the grid, and the selection is kept by dungeon unikey in a static
 * field, so it survives across openings. HandleAfterOpenView first draws from TeamCopyMode's
 * cached data and then sends fresh requests. The replies come back through dataUpdated, where each
 * code either rebuilds the list, shows or hides the matching overlay, updates the tip, or shows
 * the like count.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using Com.Game.Module.Guild;


namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyView : BaseView<TeamCopyView>
    {
        private UILabel labTime;
        private UILabel labTip;
        private UILabel zanNum;

        private Button btnSingleMatch;
        private Button btnMultiMatch;
        private Button btnClose;

        /// <summary>
        /// Static, so the chosen dungeon is still selected when the view is destroyed and reopened;
        /// 0 means nothing is chosen yet.
        /// </summary>
        private static uint selectUnikey = 0;
        private List<TeamCopyItem> itemList;
        //关卡列表变高多少关卡以后，显示不全，单加滚动功能
        private UIGrid copyListGrid;
        private UIScrollView copyListScrollView;
        private GameObject copyItemObj;

        private GameObject matching;
        private UILabel matchTime;

        /// <summary>
        /// Row for the chosen dungeon; ShowSelectItem keeps it in step with selectUnikey.
        /// </summary>
        public TeamCopyItem selectCopyItem;

        /// <summary>
        /// Game time when the matching text is next rewritten.
        /// </summary>
        private float nextTime;

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override int panelID
        {
            get
            {
                return 62;
            }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override void OpenView()
        {
            // Opening this view while TeamCopyMatchView is open is refused and logged as an error.
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened)
            {
                Debug.LogError("不能在TeamCopyMatchView打开后再打开TeamCopyView");
                return;
            }

            base.OpenView();
        }
        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("rule").onClick = (GameObject go) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID, null);
            };

            btnClose = FindInChild<Button>("btn_close");
            btnSingleMatch = FindInChild<Button>("btn_SingleMatch");
            btnMultiMatch = FindInChild<Button>("btn_MultiMatch");

            btnClose.onClick = CloseOnClick;
            btnSingleMatch.onClick = SingleMatchOnClick;
            btnMultiMatch.onClick = MultiMatchOnClick;

            labTime = FindInChild<UILabel>("num");
            labTip = FindInChild<UILabel>("tip");
            NGUITools.SetActive(labTip, true);

            copyItemObj = FindChild("scrollView/grid/item");
            copyListGrid = FindInChild<UIGrid>("scrollView/grid");
            copyListScrollView = FindInChild<UIScrollView>("scrollView");
            // After every grid layout the scroll view resets its position, so a rebuilt list is
            // not left scrolled out of range.
            copyListGrid.onReposition = copyListScrollView.ResetPosition;

            matching = FindChild("matching");
            matchTime = FindInChild<UILabel>("matching/time");
            matching.SetActive(false);

            zanNum = FindInChild<UILabel>("zan");
            NGUITools.SetActive(zanNum, false);

            FindInChild<Button>("matching/btn_cel").onClick = (GameObject obj) =>
            {
                // Cancels matching on TeamCopyMode and hides the overlay locally, without waiting
                // for a reply code.
                Singleton<TeamCopyMode>.Instance.CancelMatch();
                matching.SetActive(false);
            };

            // Must run after copyItemObj is found, because the template row itself becomes the
            // first pooled item.
            InitItemList();
        }

        private void SingleMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {

                // If the dungeon's required fight power exceeds the player's, the player must
                // confirm first; OK calls ConfirmSingleMatch and Cancel does nothing.
                if (selectCopyItem.NeedFight > (long)MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"),
                        "OK_CANCEL", ConfirmSingleMatch,
                        LanguageManager.GetWord("ConfirmView.Ok"),
                        null,
                        LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    this.ConfirmSingleMatch();
                }

            }
        }

        private void ConfirmSingleMatch()
        {
            // The first argument 1 is the solo form of the request; the id comes from the selected
            // row's dungeon data.
            Singleton<TeamCopyMode>.Instance.Match(1, (uint)selectCopyItem.TeamCopyVo.id);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSingleMatch);
        }

        private void MultiMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {
                if (selectCopyItem.NeedFight > (long)MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"),
                        "OK_CANCEL", ConfirmMultiMatch,
                        LanguageManager.GetWord("ConfirmView.Ok"),
                        null,
                        LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                   this. ConfirmMultiMatch();
                }
            }
        }

        private void ConfirmMultiMatch()
        {
            // Checked again because this method can run later from the confirm dialog callback.
            if (selectCopyItem == null)
            {
                return;
            }

            //更新成员的公会信息
            Singleton<GuildMode>.Instance.CheckMemberInfos();

            // Asks whether inviting is allowed and creates the team for the same dungeon id, in
            // that order, after refreshing guild member data.
            Singleton<TeamCopyMode>.Instance.RequestCanInvite((UInt32)selectCopyItem.TeamCopyVo.id);
            Singleton<TeamCopyMode>.Instance.CreateTeam((UInt32)selectCopyItem.TeamCopyVo.id);
            Singleton<WaitingView>.Instance.DelayOpenView(btnMultiMatch);
        }


        private void TrumpChoiceCallBack()
        {
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void InitItemList()
        {
            itemList = new List<TeamCopyItem>();

            // Uses the template row in the grid as the first pool entry instead of cloning it.
            TeamCopyItem item = copyItemObj.AddMissingComponent<TeamCopyItem>();

            itemList.Add(item);
        }

        /// <summary>
        /// Grows the pool so it has at least as many rows as dungeonList and never shrinks it. With
        /// 1 row and 4 dungeons, 3 clones are added; if the list later has 2 dungeons, rows 3 and 4
        /// are hidden but kept for reuse. Nothing changes when dungeonList is null.
        /// </summary>
        private void UpdateItemList()
        {
            List<PTeamDungeon> dungeonList = Singleton<TeamCopyMode>.Instance.dungeonList;
            if (dungeonList == null)
            {
                return;
            }
            int copyItemCount = itemList.Count;
            int dataListCount = dungeonList.Count ;


            for (int i = 0; i < dataListCount - copyItemCount; i++)
            {
                GameObject insObj = Instantiate(copyItemObj) as GameObject;
                // Clones are put under the template's parent with local transforms reset and the
                // NGUI layer set, so they draw and lay out like the template.
                insObj.transform.parent = copyItemObj.transform.parent.transform;
                insObj.transform.localPosition = Vector3.zero;
                insObj.transform.localRotation = Quaternion.identity;
                insObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(insObj, LayerMask.NameToLayer("NGUI"));

                TeamCopyItem item = insObj.AddMissingComponent<TeamCopyItem>();

                itemList.Add(item);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < dataListCount)
                {
                    itemList[i].gameObject.SetActive(true);
                    itemList[i].Set(dungeonList[i]);
                }
                else
                {
                    itemList[i].gameObject.SetActive(false);
                }
               
            }

            // Reposition fires onReposition, which also resets the scroll view.
            copyListGrid.Reposition();

            ShowSelectItem();

            // Shows remainTime/maxTime after the localized prefix; "[-]" is NGUI's colour-reset
            // tag.
            labTime.text = LanguageManager.GetWord("TeamCopyView_500") + Singleton<TeamCopyMode>.Instance.remainTime+"/"+Singleton<TeamCopyMode>.Instance.maxTime+"[-]";
        }



        private void ShowSelectItem()
        {
            // With no selection yet, the first row whose IsOpen is true is picked. If no row is
            // open, selectUnikey stays 0.
            if (selectUnikey == 0 && itemList.Count > 0)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].IsOpen)
                    {
                        selectCopyItem = itemList[i];
                        selectUnikey = selectCopyItem.TeamCopyVo.unikey;
                        break;
                    }
                }

            }

            // Highlights each row whose unikey matches the selection and clears the others. If
            // several rows match, selectCopyItem ends on the last one.
            for (int i = 0; i < itemList.Count; i++)
            {
                UInt32 unikey = itemList[i].TeamCopyVo.unikey;

                itemList[i].Selected(unikey == selectUnikey);

                if (unikey == selectUnikey)
                {
                    selectCopyItem = itemList[i];
                }
            }
        }

        /// <summary>
        /// Called with a row to select; it stores the unikey so the choice survives list rebuilds
        /// and reopening.
        /// </summary>
        public void ClickSelectItem(TeamCopyItem item)
        {
            selectCopyItem = item;

            selectUnikey = item.TeamCopyVo.unikey;

            ShowSelectItem();
        }


        public override void Update()
        {
            if (matching != null && matching.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;
                string msg = LanguageManager.GetWord("TeamCopyView_400");
                // The whole-second count mod 4 gives 0 to 3 dots; at Time.time 6.7, 6 % 4 = 2, so
                // two dots follow the text. The text is rewritten every 0.5 s.
                int count = (int)Time.time % 4;
                for (int i = 0; i < count; i++)
                {
                    msg += ".";
                }
                matchTime.text = msg;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
        }

        private void UpdateTeamCopyView(object sender, int code)
        {
            // Codes 10 and 11 both refresh the like count, and unlisted codes are ignored.
            switch (code)
            {
                case 2:
                    matching.SetActive(true);
                    break;
                case 3:
                    matching.SetActive(false);
                    break;
                case 1:
                    UpdateItemList();
                    break;
                case 9:
                    UpdateTip();
                    break;
                case 10:
                    showZanNum();
                    break;
                case 11:
                    showZanNum();
                    break;
                default:
                    break;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Closes ExperienceView so the two panels are not open together.
            Singleton<ExperienceView>.Instance.CloseView();

            UpdateItemList();
            UpdateTip();

            // The cached data is drawn first; these requests bring fresh data, which is drawn
            // again through UpdateTeamCopyView.
            Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
            Singleton<TeamCopyMode>.Instance.Request49_16();
        }

        private void UpdateTip()
        {
            if (Singleton<TeamCopyMode>.Instance.IsDoubleTime==true)
            {
                labTip.text = DifferentManager.instance.GetTeamCopyDoubleText();
            }
            else
            {
                labTip.text = DifferentManager.instance.GetTeamCopyDoubleText2();
            }
        }

        private void showZanNum()
        {
            UInt32 num = Singleton<TeamCopyMode>.Instance.zanNum;

            // The label is shown only for a positive count; a zero count leaves it as it was.
            if (num > 0)
            {
                NGUITools.SetActive(zanNum, true);
                // The count is coloured with NGUI colour tags and followed by a localized suffix.
                zanNum.text = string.Format("[FED600]{0}[-]", num.ToString()) + LanguageManager.GetWord("TeamCopyView_600");
                
            }       
        }
    }

}
