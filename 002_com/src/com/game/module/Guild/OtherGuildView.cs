/*
 * Lists guilds other than the player's own in a scrolling grid. OpenView first asks GuildMode for
 * the list, and the rows are filled from GuildMode.OtherGuildListWithoutMe both right after the
 * view opens and whenever GuildMode raises its UPDATE_OTHERGUILD_LIST update. The rows are a pool
 * of GameObjects that starts with the template "item" under the grid. The pool grows by cloning
 * that template as needed and hides surplus rows instead of destroying them.
 */
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.game.manager;
using com.game.consts;

namespace Com.Game.Module.Guild
{
    public class OtherGuildView : BaseView<OtherGuildView>
    {
        private Button btnClose;
        private UIGrid applyListGrid;
        private UIScrollView applyListScrollView;
        private List<GameObject> applyItemList = null;
        private GameObject applyItemObj;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnClose = this.FindInChild<Button>("btn_return");

            applyListGrid = (this.FindInChild<UIGrid>("content/ScrolView/grid"));
            applyListScrollView = (this.FindInChild<UIScrollView>("content/ScrolView"));
            // Resetting the scroll position after every grid reposition keeps the list scrolled to
            // its start after each refresh.
            applyListGrid.onReposition += applyListScrollView.ResetPosition;

            applyItemList = new List<GameObject>();
            applyItemObj = (applyListGrid.transform.Find("item")).gameObject;
            // The template row is itself the first pool entry, so it is reused for the first
            // guild, not kept hidden.
            applyItemList.Add(applyItemObj);

            btnClose.onClick = CloseOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            GuildMode.Instance.dataUpdated += UpdateOtherGuildListHandle;
        }

        public override void CancelUpdateHandler()
        {
            GuildMode.Instance.dataUpdated -= UpdateOtherGuildListHandle;
        }

        /// <summary>
        /// dataUpdated carries every kind of GuildMode change; this handler reacts only to the
        /// other-guild list code.
        /// </summary>
        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (GuildMode.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                UpdateOtherGuildList();
            }
        }

        private void UpdateOtherGuildList()
        {
            List<PGuildBase> list = GuildMode.Instance.OtherGuildListWithoutMe;
            if (list == null)
            {
                return;
            }

            // The pool size is read once before cloning, so the loop adds exactly the shortfall.
            // Example: a pool of 1 and 4 guilds adds 3 clones, while 0 guilds adds none because
            // the loop bound is negative.
            int tmpNum = applyItemList.Count;

            for (int i = 0; i < list.Count - tmpNum; i++)
            {
                GameObject newObj = UnityEngine.Object.Instantiate(applyItemObj) as GameObject;
                newObj.gameObject.name = applyItemObj.gameObject.name;
                // Clones go under the template's parent, the grid, with reset local transforms and
                // the NGUI layer, so Reposition lays them out like the original.
                newObj.transform.parent = applyItemObj.transform.parent.transform;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localRotation = Quaternion.identity;
                newObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newObj, LayerMask.NameToLayer("NGUI"));
                applyItemList.Add(newObj);
            }

            // Rows past the list length are deactivated, not removed, so a shorter list hides
            // leftovers and a later longer list reuses them.
            for (int i = 0; i < applyItemList.Count; i++)
            {
                if (i < list.Count)
                {
                    applyItemList[i].SetActive(true);
                    applyItemList[i].FindInChild<UILabel>("xinxi/guildid").text = list[i].id.ToString();
                    applyItemList[i].FindInChild<UILabel>("xinxi/fmlname").text = list[i].name;
                    applyItemList[i].FindInChild<UILabel>("xinxi/num").text = list[i].memberNum + "/" + list[i].memberMax;
                    applyItemList[i].FindInChild<UILabel>("xinxi/condition").text = GameConst.IsEnglishVer() ? (LanguageManager.GetWord("OtherGuildView_200") + list[i].lvlLimit) : (LanguageManager.GetWord("OtherGuildView_100") + list[i].lvlLimit + LanguageManager.GetWord("OtherGuildView_200"));
                }
                else
                {
                    applyItemList[i].SetActive(false);
                }
            }

            // Called after activating and hiding rows so the grid packs only the active ones.
            applyListGrid.Reposition();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            UpdateOtherGuildList();
        }

        /// <summary>
        /// The request is sent before the base open. The list may not have arrived when
        /// HandleAfterOpenView draws, in which case the later update event redraws it.
        /// </summary>
        public override void OpenView()
        {
            GuildMode.Instance.GetOtherGuildInfo(1, false);
            base.OpenView();
        }

        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }
    }
}
