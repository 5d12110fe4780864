/*
 * Shows ranking-reward activities from SysListActivityVo config, grouped by their type with one
 * toggle tab per group. Checking a tab fills the title, description and one reward row per config
 * entry. The look button maps the current tab to a ranking type and opens TopListView, passing
 * whether the countdown in RankMode has run out. Update refreshes the countdown label at most once
 * per second.
 */
namespace Com.Game.Module.TopList
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TopListActivitiesView : BaseView<TopListActivitiesView>
    {
        /// <summary>
        /// Config entries grouped by type, in dictionary enumeration order. UpdateItems treats
        /// consecutive entries as rising rank bounds.
        /// </summary>
        private Dictionary<int, List<SysListActivityVo>> acitivitysDictionary;
        private UILabel labTitle;
        private UILabel labTime;
        private UILabel labInfo;
        private UIGrid grid;
        private UIGrid funGrid;
        private GameObject itemMode;
        public UIToggle btn_activitieMode;
        private ActivitiesType curType;
        /// <summary>
        /// Time.time after which the countdown label is next refreshed.
        /// </summary>
        private float updateTime;

        public override string url
        {
            get
            {
                return "UI/TopList/TopListActivitiesView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            base.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.labTitle = base.FindInChild<UILabel>("activities/title");
            this.labTime = base.FindInChild<UILabel>("activities/time");
            this.labInfo = base.FindInChild<UILabel>("activities/info1");
            // Maps the current tab to a ranking type byte, with 2 for any tab not listed;
            // OnLookClick holds the same mapping.
            base.FindInChild<UIWidgetContainer>("activities/look").onClick = delegate (GameObject obj) {
                byte type = 2;
                switch (this.curType)
                {
                    case ActivitiesType.DengJi:
                        type = 1;
                        break;

                    case ActivitiesType.JingJie:
                        type = 4;
                        break;

                    case ActivitiesType.ZhanLi:
                        type = 2;
                        break;

                    case ActivitiesType.Pet:
                        type = 0x15;
                        break;

                    case ActivitiesType.Charm:
                        type = 5;
                        break;

                    default:
                        break;
                }
                this.OnGoToList(obj, type);
            };
            this.grid = base.FindInChild<UIGrid>("activities/items/grid");
            this.itemMode = base.FindChild("activities/items/grid/0");
            // Every reposition scrolls the list back to the top, so a newly filled tab starts at
            // its first row.
            this.grid.onReposition = new UIGrid.OnReposition(base.FindInChild<UIScrollView>("activities/items").ResetPosition);
            this.funGrid = base.FindInChild<UIGrid>("function/grid");
            this.btn_activitieMode = base.FindInChild<UIToggle>("function/grid/btn");
            // The original toggle is only a template for the cloned tabs.
            this.btn_activitieMode.SetActive(false);
            this.acitivitysDictionary = new Dictionary<int, List<SysListActivityVo>>();
            Dictionary<uint, object> dicByType = BaseDataMgr.instance.GetDicByType<SysListActivityVo>();
            foreach (SysListActivityVo vo in dicByType.Values)
            {
                if (!this.acitivitysDictionary.ContainsKey((int) vo.type))
                {
                    this.acitivitysDictionary.Add((int) vo.type, new List<SysListActivityVo>());
                }
                this.acitivitysDictionary[(int) vo.type].Add(vo);
            }
            this.InitActivitiesToggle();
        }

        /// <summary>
        /// Each clone is named after its type key so onToggleChange can parse it back. The 0x4e22
        /// tab starts checked; a key not in the switch keeps the template's label text.
        /// </summary>
        private void InitActivitiesToggle()
        {
            foreach (uint activityType in this.acitivitysDictionary.Keys)
            {
                GameObject toggleObj = NGUITools.AddChild(this.funGrid.gameObject, this.btn_activitieMode.gameObject);
                toggleObj.name = activityType.ToString();
                toggleObj.SetActive(true);
                UILabel component = NGUITools.FindInChild<UILabel>(toggleObj, "name");
                UIToggle toggle = toggleObj.GetComponent<UIToggle>();
                toggle.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
                switch (activityType)
                {
                    case 0x4e22:
                        component.text = LanguageManager.GetWord("TopListActivitiesView_100");
                        toggle.value = true;
                        break;

                    case 0x4e21:
                        component.text = LanguageManager.GetWord("TopListActivitiesView_200");
                        break;

                    case 0x4e24:
                        component.text = LanguageManager.GetWord("TopListActivitiesView_300");
                        break;

                    case 0x4e35:
                        component.text = LanguageManager.GetWord("TopListActivitiesView_1300");
                        break;

                    case 0x4e25:
                        component.text = LanguageManager.GetWord("TopListActivitiesView_1400");
                        break;
                }
            }
        }

        /// <summary>
        /// UIToggle.current is the toggle that fired. Only the change to checked is handled, and
        /// the key is cast straight to ActivitiesType.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                int key = int.Parse(UIToggle.current.name);
                this.curType = (ActivitiesType) key;
                this.UpdateItems(this.acitivitysDictionary[key]);
            }
        }

        /// <summary>
        /// OpenView gets true once the countdown has reached zero and false while it runs; this
        /// view then closes.
        /// </summary>
        private void OnGoToList(GameObject obj, byte type)
        {
            if (Singleton<RankMode>.Instance.CountdownTime > 0f)
            {
                Singleton<TopListView>.Instance.OpenView(type, false);
            }
            else
            {
                Singleton<TopListView>.Instance.OpenView(type, true);
            }
            this.CloseView();
        }

        /// <summary>
        /// While the countdown runs the label is refreshed once a second; once it has ended, the
        /// ended text is set every frame.
        /// </summary>
        public override void Update()
        {
            if (Singleton<RankMode>.Instance.CountdownTime > 0f)
            {
                if (Time.time > this.updateTime)
                {
                    this.updateTime = Time.time + 1f;
                    this.labTime.text = TimeUtil.GetTimeDdHhmmss((int) Singleton<RankMode>.Instance.CountdownTime);
                }
            }
            else
            {
                this.labTime.text = LanguageManager.GetWord("TopListActivitiesView_400");
            }
        }

        /// <summary>
        /// The title and description depend on the group's type; other types leave them unchanged.
        /// The loop runs to the larger of entry count and existing rows. For example, 3 entries
        /// with 5 rows fills rows 0 to 2 and hides 3 and 4. Groups come from Init, so each has at
        /// least one entry.
        /// </summary>
        private void UpdateItems(List<SysListActivityVo> listAcitivitys)
        {
            switch (listAcitivitys[0].type)
            {
                case 0x4e22:
                    this.labTitle.text = LanguageManager.GetWord("TopListActivitiesView_500");
                    this.labInfo.text = LanguageManager.GetWord("TopListActivitiesView_600");
                    break;

                case 0x4e24:
                    this.labTitle.text = LanguageManager.GetWord("TopListActivitiesView_700");
                    this.labInfo.text = LanguageManager.GetWord("TopListActivitiesView_800");
                    break;

                case 0x4e21:
                    this.labTitle.text = LanguageManager.GetWord("TopListActivitiesView_900");
                    this.labInfo.text = LanguageManager.GetWord("TopListActivitiesView_1000");
                    break;

                case 0x4e35:
                    this.labTitle.text = LanguageManager.GetWord("TopListActivitiesView_1500");
                    this.labInfo.text = LanguageManager.GetWord("TopListActivitiesView_1600");
                    break;

                case 0x4e25:
                    this.labTitle.text = LanguageManager.GetWord("TopListActivitiesView_1700");
                    this.labInfo.text = LanguageManager.GetWord("TopListActivitiesView_1800");
                    break;
            }
            int count = Mathf.Max(listAcitivitys.Count, this.grid.transform.childCount);
            for (int i = 0; i < count; i++)
            {
                // Rows are found by name, and the template is named "0", so it is reused as row 0.
                Transform transform = this.grid.transform.FindChild(i.ToString());
                if (transform == null)
                {
                    transform = NGUITools.AddChild(this.grid.gameObject, this.itemMode).transform;
                }
                transform.name = i.ToString();
                if (i < listAcitivitys.Count)
                {
                    transform.gameObject.SetActive(true);
                    this.InitItem(transform.gameObject, listAcitivitys[i], (i > 0) ? listAcitivitys[i - 1] : null);
                }
                else
                {
                    transform.gameObject.SetActive(false);
                }
            }
            this.grid.Reposition();
        }

        /// <summary>
        /// The reward string becomes ints read in pairs of goods id and count, so a trailing odd
        /// value is ignored. The first entry shows its own rank; a later one shows a range from the
        /// previous rank plus one, so 3 followed by 10 gives "4-10".
        /// </summary>
        private void InitItem(GameObject item, SysListActivityVo sv, SysListActivityVo lastSv)
        {
            int[] arrayStringToInt = StringUtils.GetArrayStringToInt(sv.reward);
            int count = arrayStringToInt.Length / 2;
            NGUITools.FindInChild<UILabel>(item, "value").text = LanguageManager.GetWord("TopListActivitiesView_1100") + ((lastSv == null) ? sv.rank.ToString() : (((lastSv.rank + 1) + "-") + sv.rank)) + LanguageManager.GetWord("TopListActivitiesView_1200");
            for (int i = 0; i < count; i++)
            {
                GameObject slot = NGUITools.FindChild(item, "item" + i);
                slot.SetActive(true);
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(slot).initContainer();
                if (container != null)
                {
                    container.setGoods((uint) arrayStringToInt[i * 2], 0, true);
                    container.setItemCount((uint) arrayStringToInt[(i * 2) + 1], true, false);
                    container.updateGoodsSprite();
                }
            }
            // Hides the slots after the last reward, stopping at the first missing slot name.
            for (int j = count; ; j++)
            {
                GameObject unused = NGUITools.FindChild(item, "item" + j);
                if (unused == null)
                {
                    break;
                }
                unused.SetActive(false);
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            this.CloseView();
        }

        /// <summary>
        /// Same tab-to-ranking-type mapping as the look handler in Init, with 2 as the fallback.
        /// </summary>
        private void OnLookClick(GameObject obj)
        {
            byte type = 2;
            switch (this.curType)
            {
                case ActivitiesType.DengJi:
                    type = 1;
                    break;

                case ActivitiesType.JingJie:
                    type = 4;
                    break;

                case ActivitiesType.ZhanLi:
                    type = 2;
                    break;

                case ActivitiesType.Pet:
                    type = 0x15;
                    break;

                case ActivitiesType.Charm:
                    type = 5;
                    break;

                default:
                    break;
            }
            this.OnGoToList(obj, type);
        }

        /// <summary>
        /// Values equal the config type keys used in the dictionary, so a tab's parsed name casts
        /// directly to this enum.
        /// </summary>
        private enum ActivitiesType
        {
            ZhanLi = 0x4e22,
            JingJie = 0x4e24,
            DengJi = 0x4e21,
            Pet = 0x4e35,
            Charm = 0x4e25
        }
    }
}
