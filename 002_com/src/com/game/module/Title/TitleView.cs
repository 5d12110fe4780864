/*
 * Title screen: a menu of category toggles filters all configured titles into a scrolling grid,
 * and the selected title's details appear in a left panel. Init loads the full title table and
 * asks RoleMode for the player's title list. Selecting a category rebuilds the grid and
 * auto-selects its first entry; selecting an entry refreshes the detail panel. RoleMode update
 * events trigger the same rebuild or refresh, and Update repaints the time label twice a second
 * for titles that have time entries. The OK button either wears or removes the selected title,
 * depending on MeVo's list.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.vo;

namespace com.game.Module.Title
{
    class TitleView : BaseView<TitleView>
    {
        public override string url { get { return "UI/Title/TitleView.assetbundle"; } }
        public override int panelID { get { return 66; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsFullUI { get { return false; } }
        public override bool isDestroy { get { return true; } }

        private Dictionary<uint, object> titles;
        private GameObject itemModel;
        private UIScrollView scrollView;
        private UIGrid grid;

        /// <summary>
        /// Each value matches SysTitleVo.type; the menu toggle names select special, rank and
        /// timeLimit, and no toggle name here selects daluandou.
        /// </summary>
        public enum SubViewType
        {
            special = 2,
            rank = 3,
            timeLimit = 4,
            daluandou = 6
        }
        private SubViewType subViewType = SubViewType.special;
        private List<SysTitleVo> curTitleList;

        private UISprite spTitle;
        private UILabel labTitle;
        private UILabel labNeed;
        private UILabel labTime;
        private UILabel labValue1;
        private UILabel labValue2;
        private UILabel labZhanli;
        private UIToggle curToggle;
        private Button btnOk;
        private SysTitleVo curTitleVo;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            curTitleList = new List<SysTitleVo>();
            titles = BaseDataMgr.instance.GetDicByType<SysTitleVo>();

            // The hidden template is itself named "0", so UpdateList finds and reuses it as the
            // first grid entry.
            itemModel = FindChild("right/grid/0");
            itemModel.SetActive(false);
            scrollView = this.FindInChild<UIScrollView>("right");
            grid = this.FindInChild<UIGrid>("right/grid");
            UIToggle[] toggles = FindChild("menu").transform.GetComponentsInChildren<UIToggle>();
            foreach (UIToggle toggle in toggles)
            {
                toggle.onStateChange = OnStateChange;
            }

            spTitle = FindInChild<UISprite>("left/title");
            labTitle = FindInChild<UILabel>("left/name");
            labNeed = FindInChild<UILabel>("left/need");
            labTime = FindInChild<UILabel>("left/time");
            labValue1 = FindInChild<UILabel>("left/value1");
            labValue2 = FindInChild<UILabel>("left/value2");
            labZhanli = FindInChild<UILabel>("left/zhanli");

            btnOk = FindInChild<Button>("left/btn_ok");
            btnOk.onClick = OnOk;

            Singleton<RoleMode>.Instance.RequestTitleList();
        }

        /// <summary>
        /// Only the toggle that turns on does any work; an unknown toggle name keeps the previous
        /// subViewType, and UpdateList ignores it.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                curToggle = UIToggle.current;
                if (curToggle.name.Equals("ckb_ts"))
                {
                    subViewType = SubViewType.special;
                }
                else if (curToggle.name.Equals("ckb_ph"))
                {
                    subViewType = SubViewType.rank;
                }
                else if (curToggle.name.Equals("ckb_xs"))
                {
                    subViewType = SubViewType.timeLimit;
                }
                UpdateList(curToggle);
                scrollView.ResetPosition();
                grid.Reposition();
            }
        }

        private void OnTitleStateChange(bool state)
        {
            if (state)
            {
                // Grid items are named by their index in curTitleList, so item "2" selects
                // curTitleList[2].
                curTitleVo = curTitleList[int.Parse(UIToggle.current.name)];
                UpdateCurTitle();
            }
        }

        private void UpdateCurTitle()
        {
            if (curTitleVo == null)
            {
                return;
            }
            // OK is enabled only for titles in RoleMode's title list; the label below is chosen
            // from MeVo's list instead.
            btnOk.isEnabled = Singleton<RoleMode>.Instance.titleList.Contains((uint)curTitleVo.id);
            spTitle.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("TitleIcon");
            spTitle.spriteName = curTitleVo.res_id.ToString();
            spTitle.MakePixelPerfect();

            labTitle.text = curTitleVo.name;
            int[] nameColor = StringUtils.GetArrayStringToInt(curTitleVo.border_color);
            // The first three parsed ints are colour channels divided by 256; "255,128,0" gives
            // about (0.996, 0.5, 0) with alpha 255/256.
            labTitle.color = new Color(nameColor[0] / 256f, nameColor[1] / 256f, nameColor[2] / 256f, 255 / 256f);
            labNeed.text = curTitleVo.intro;

            // A title with last_time > 0 is time-limited; when titleTimeInfo has no entry for it,
            // its full duration is shown, and when there is an entry, Update writes the label.
            if (curTitleVo.last_time > 0)
            {
                bool isGet = false;
                foreach (PCustomDataType.PKeyValue kv in Singleton<RoleMode>.Instance.titleTimeInfo)
                {
                    if (kv.key == curTitleVo.id)
                    {
                        isGet = true;
                    }
                }
                if (!isGet)
                {
                    labTime.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("TitleView_300"));
                    // Whole-day durations are shown as a day count, so 172800 seconds becomes 2 in
                    // the TitleView_400 format; anything else uses TimeUtil's formatting.
                    if (curTitleVo.last_time % 86400 == 0)
                    {
                        labTime.text += string.Format(LanguageManager.GetWord("TitleView_400"), curTitleVo.last_time / 86400);
                    }
                    else
                    {
                        labTime.text += TimeUtil.GetTimeDdHhmmss2(curTitleVo.last_time);
                    }
                }
            }
            else
            {
                labTime.text = string.Empty;
            }
            labZhanli.text = "+" + curTitleVo.capacity;

            int[] attr = StringUtils.GetArrayStringToInt(curTitleVo.attr);
            labValue1.text = labValue2.text = string.Empty;
            // attr holds id/value pairs; the first two pairs (i = 0 and 2) go to labValue1 and the
            // rest to labValue2, so [1,100,2,50,3,20] gives two lines and one line.
            for (int i = 0; i < attr.Length; i += 2)
            {
                UILabel label;
                if (i < 4)
                {
                    label = labValue1;
                }
                else
                {
                    label = labValue2;
                }
                label.text += (VoUtils.GetRoleAttr(attr[i]) + " +[00ff00]");
                label.text += (attr[i + 1] + "[-]\n");
            }
            // The same MeVo check decides OnOk's action, so the label and the request sent stay in
            // step.
            if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
            {
                btnOk.label.text = LanguageManager.GetWord("TitleView_100");
            }
            else
            {
                btnOk.label.text = LanguageManager.GetWord("TitleView_200");
            }
        }
        private void UpdateList(UIToggle curToggle)
        {
            curTitleList.Clear();
            // The grid is rebuilt only for the three known category toggles; any other name leaves
            // the list empty and the grid untouched.
            if (curToggle.name.Equals("ckb_ts") ||
                curToggle.name.Equals("ckb_ph") ||
                curToggle.name.Equals("ckb_xs"))
            {
                foreach (SysTitleVo title in titles.Values)
                {
                    if (title.type == (int)subViewType)
                    {
                        curTitleList.Add(title);
                    }
                }

                // Titles found in RoleMode's list come first, and each group is ordered by
                // ascending id; ids 3, 5 (in list) and 7 (in list) sort as 5, 7, 3.
                curTitleList.Sort(
                    delegate(SysTitleVo l, SysTitleVo r)
                    {
                        bool b1 = Singleton<RoleMode>.Instance.titleList.Contains((uint)l.id);
                        bool b2 = Singleton<RoleMode>.Instance.titleList.Contains((uint)r.id);
                        if (b1 && b2)
                        {
                            return l.id.CompareTo(r.id);
                        }
                        else if (b1)
                        {
                            return -1;
                        }
                        else if (b2)
                        {
                            return 1;
                        }
                        return l.id.CompareTo(r.id);
                    }
                    );
                // The loop runs to whichever is larger, the list or the existing children, so
                // reused children beyond the list's end get hidden.
                for (int i = 0; i < curTitleList.Count || i < grid.transform.childCount; i++)
                {
                    if (i < curTitleList.Count)
                    {
                        SysTitleVo titleVo = curTitleList[i];
                        // Existing children are found by index name and reused; only missing slots
                        // are cloned from the template.
                        Transform tran = grid.transform.FindChild(i.ToString());
                        GameObject container;
                        if (tran == null)
                        {
                            container = NGUITools.AddChild(grid.gameObject, itemModel);
                        }
                        else
                        {
                            container = tran.gameObject;
                        }
                        container.name = i.ToString();
                        UISprite spTitle = NGUITools.FindInChild<UISprite>(container, "title");
                        spTitle.spriteName = titleVo.res_id.ToString();
                        UILabel labName = NGUITools.FindInChild<UILabel>(container, "name");
                        labName.text = titleVo.name;
                        if (Singleton<RoleMode>.Instance.titleList.Contains((uint)titleVo.id))
                        {
                            spTitle.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("TitleIcon");
                            int[] nameColor = StringUtils.GetArrayStringToInt(titleVo.border_color);
                            labName.color = new Color(nameColor[0] / 256f, nameColor[1] / 256f, nameColor[2] / 256f, 255 / 256f);
                        }
                        else
                        {
                            spTitle.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("TitleIcon_Gray");
                            labName.color = Color.gray;
                        }
                        spTitle.MakePixelPerfect();

                        container.SetActive(true);
                        UIToggle toggle = container.GetComponent<UIToggle>();
                        toggle.onStateChange = OnTitleStateChange;
                        // The first entry is selected and shown directly, and the rest are marked
                        // inactive, so each rebuild lands on the top title.
                        if (i == 0)
                        {
                            toggle.value = true;
                            curTitleVo = curTitleList[0];
                            UpdateCurTitle();
                        }
                        else
                        {
                            toggle.startsActive = false;
                        }
                    }
                    else
                    {
                        grid.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                    }
                }
                grid.Reposition();
            }
        }

        private void OnOk(GameObject obj)
        {
            if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
            {
                Singleton<RoleMode>.Instance.PutOffTitle((uint)curTitleVo.id);
            }
            else
            {
                Singleton<RoleMode>.Instance.PutOnTitle((uint)curTitleVo.id);
            }
        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler, or dataUpdated would be subscribed more than
        /// once and run several times.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += dataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= dataUpdated;
        }

        private void dataUpdated(object sender, int code)
        {
            // A list change rebuilds the grid for the current category, which also reselects the
            // first entry; a single title update only refreshes the detail panel.
            if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST)
            {
                UpdateList(curToggle);
                UpdateCurTitle();
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE)
            {
                UpdateCurTitle();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        float nextUpdateTime;
        public override void Update()
        {
            // Throttles the work to every 0.5 s; at Time.time 10.2 the next refresh runs at or
            // after 10.7.
            if (Time.time >= nextUpdateTime)
            {
                nextUpdateTime = Time.time + 0.5f;
                if (curTitleVo == null || gameObject == null || labTime == null)
                {
                    return;
                }
                // For any selected title that has a titleTimeInfo entry, this overwrites labTime
                // with the TitleView_500 text plus that entry's value, formatted by TimeUtil.
                foreach (PCustomDataType.PKeyValue kv in Singleton<RoleMode>.Instance.titleTimeInfo)
                {
                    if (kv.key == curTitleVo.id)
                    {
                        labTime.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("TitleView_500"));
                        labTime.text += (TimeUtil.GetTimeDdHhmmss((int)kv.val));
                    }
                }
            }
        }
    }
}
