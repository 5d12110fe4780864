/*
 * Shows the guild's pending join applications from GuildMode.VerifyList. OpenView requests the
 * list before opening, HandleAfterOpenView draws whatever GuildMode already holds, and an
 * UPDATE_VERIFY_LIST event redraws the list once the reply arrives. When GuildMode reports
 * UPDATE_VEVIRY_FINISHED, the view requests both the application list and the guild member list
 * again. Rows come from a pool: the scene's "item" row is slot 0, and clones are added only when
 * the list grows.
 */
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.Guild
{
    public class GuildApplyView : BaseView<GuildApplyView>
    {
        private Button btnClose;
        private UIGrid applyListGrid;
        private UIScrollView applyListScrollView;
        private List<GuildApplyItem> applyItemList;
        private UnityEngine.GameObject applyItemObj;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            this.btnClose = FindInChild<Button>("btn_return");
            this.applyListGrid = FindInChild<UIGrid>("content/ScrolView/grid");
            this.applyListScrollView = FindInChild<UIScrollView>("content/ScrolView");
            this.applyListGrid.onReposition += this.applyListScrollView.ResetPosition;

            this.applyItemList = new List<GuildApplyItem>();
            this.applyItemObj = this.applyListGrid.transform.Find("item").gameObject;
            GuildApplyItem item0 = new GuildApplyItem();
            item0.Init(this.applyItemObj);
            this.applyItemList.Add(item0);

            this.btnClose.onClick = this.CloseOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyFinishHandle;
            // Both handlers receive every dataUpdated event, and each one acts only on its own
            // code.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyFinishHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
        }

        private void UpdateMyGuildVerifyListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
            {
                UpdateMyGuildVerifyList();
            }
        }

        private void UpdateMyGuildVerifyList()
        {
            List<PGuildApplyMember> list = Singleton<GuildMode>.Instance.VerifyList;
            // A null list means nothing has been received yet, so the existing rows are left as
            // they are.
            if (list == null)
            {
                return;
            }
            bool arg = Singleton<GuildMode>.Instance.IsPosition(GuildPosition.President);
            bool arg2 = Singleton<GuildMode>.Instance.IsPosition(GuildPosition.VicePresident);

            int curListCount = applyItemList.Count;
            // With 1 pooled row and 3 applicants, 2 clones are added; a shorter list adds none.
            int newListCount = list.Count - curListCount;
            for (int i = 0; i < newListCount; i++)
            {
                UnityEngine.GameObject listItemObj = UnityEngine.Object.Instantiate(this.applyItemObj) as UnityEngine.GameObject;
                GuildApplyItem listItem = new GuildApplyItem();
                listItem.Init(listItemObj);
                listItemObj.gameObject.name = applyItemObj.gameObject.name;
                // Clones sit under the same grid parent as the template, with reset transform and
                // NGUI layer, so Reposition places them in the list.
                listItemObj.transform.parent = this.applyItemObj.transform.parent.transform;
                listItemObj.transform.localPosition = UnityEngine.Vector3.zero;
                listItemObj.transform.localRotation = Quaternion.identity;
                listItemObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(listItemObj, LayerMask.NameToLayer("NGUI"));

                applyItemList.Add(listItem);
            }

            for (int i = 0; i < applyItemList.Count; i++)
            {
                if (i < list.Count)
                {
                    // Each visible row is filled with the applicant at the same index.
                    applyItemList[i].SetMemberInfo(list[i]);
                }
                else
                {
                    // Surplus rows are hidden rather than destroyed, so a later, longer list
                    // reuses them.
                    applyItemList[i].guildMemberGameObejct.SetActive(false);
                }
            }

            this.applyListGrid.Reposition();
        }

        private void UpdateMyGuildVerifyFinishHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_VEVIRY_FINISHED == type)
            {
                // After an application is processed, both lists are requested again; the new
                // verify list then arrives through UPDATE_VERIFY_LIST.
                Singleton<GuildMode>.Instance.VerifyGuildList();
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateMyGuildVerifyList();
        }

        public override void OpenView()
        {
            // The request goes out before base.OpenView, and the first draw in HandleAfterOpenView
            // uses the data GuildMode already holds.
            Singleton<GuildMode>.Instance.VerifyGuildList();
            base.OpenView();
        }

        private void CloseOnClick(UnityEngine.GameObject go)
        {
            this.CloseView();
        }
    }
}
