/*
 * Lists friends whose intimate value is at least 1314, lowest first, as rows cloned from the
 * template child list/grid/0. Clicking a row passes that friend's name and roleId to
 * MarryProposeView.SetMarryName and closes this view. The list is built once in Init from
 * FriendMode's friendsList.
 */
using Com.Game.Module.Friend;
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.marry
{
    public class MarryNameListView : BaseView<MarryNameListView>
    {
        /// <summary>
        /// url
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Marry/MarryNameList.assetbundle";
            }
        }

        /// <summary>
        /// layerType
        /// </summary>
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

        private GameObject none;
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            none = FindChild("none");

            List<PCustomDataType.PRelationInfo> list = new List<PCustomDataType.PRelationInfo>();
            foreach (PCustomDataType.PRelationInfo info in Singleton<FriendMode>.Instance.friendsList)
            {
                // Friends at or above 1314 qualify; the sort below is ascending, so the lowest
                // qualifying intimacy is shown first.
                if (info.intimate >= 1314)
                {
                    list.Add(info);
                }
            }

            // With no qualifying friend, the none object is left as the prefab has it and no rows
            // are filled.
            if (list.Count > 0)
            {
                none.SetActive(false);
                list.Sort(delegate(PCustomDataType.PRelationInfo l, PCustomDataType.PRelationInfo r)
                {
                    return l.intimate.CompareTo(r.intimate);
                });

                UIGrid grid = FindInChild<UIGrid>("list/grid");
                GameObject obj = null;
                foreach (PCustomDataType.PRelationInfo info in list)
                {
                    // The first entry fills the template itself, and each later one clones the row
                    // just filled, whose label and click handler MarryName then overwrites.
                    if (obj == null)
                    {
                        obj = FindChild("list/grid/0");
                    }
                    else
                    {
                        obj = NGUITools.AddChild(grid.gameObject, obj);
                    }
                    // The MarryName object is not stored; it stays alive through the OnClick
                    // delegate assigned to the row.
                    new MarryName(obj, info);
                }
                grid.Reposition();
            }
        }

        private class MarryName
        {
            private PCustomDataType.PRelationInfo info;
            public MarryName(GameObject obj, PCustomDataType.PRelationInfo info)
            {
                this.info = info;
                obj.GetComponent<UIWidgetContainer>().onClick = OnClick;
                // The label shows the name, an opening bracket and the intimacy value, followed by
                // the localized word.
                NGUITools.FindInChild<UILabel>(obj, "Label").text = info.name + "(" + info.intimate + LanguageManager.GetWord("MarryNameListView_100");
                obj.SetActive(true);
            }

            private void OnClick(GameObject obj)
            {
                Singleton<MarryProposeView>.Instance.SetMarryName(info.name, info.roleId);
                Singleton<MarryNameListView>.Instance.CloseView();
            }
        }
    }
}
