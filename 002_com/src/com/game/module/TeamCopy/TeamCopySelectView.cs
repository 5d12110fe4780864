/*
 * Shows the invite picker with a friend tab and a guild tab, each listing players that
 * TeamCopyMode reports as invitable. Turning a tab on shows its panel and rebuilds its rows from a
 * pool of row objects. Each row stores the player's id in its GameObject name, and that name is
 * read back when its invite button is clicked. Opening the view requests fresh invitable lists and
 * hides the match view's model; closing it shows the model again. TeamCopyMode's UPDATE_CAN_INVITE
 * and GuildMode's member update both trigger redraws.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using Com.Game.Module.Guild;
using com.game.module.Mail;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Utils;
using com.net;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopySelectView : BaseView<TeamCopySelectView>
    {
        /// <summary>
        /// The friend toggle is public while the guild toggle is private.
        /// </summary>
        public UIToggle chkFriend;
        UIToggle chkGuild;
        Button btnClose;
        /// <summary>
        /// Each pool starts with the template row found in the prefab. Rows are only ever added to
        /// a pool and are never destroyed, so unused rows are just deactivated.
        /// </summary>
        List<GameObject> friendObjs;
        GameObject friendObj;
        List<GameObject> guildObjs;
        GameObject guildObj;
        UIGrid friendGrid;
        UIGrid guildGrid;
        GameObject friendPanel;
        GameObject guildPanel;

        /// <summary>
        /// Records the tab last turned on; it starts on the friend tab.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;

        public enum NAVIGATION_TYPE {
            NAV_INVITE_FRIEND = 1,
            NAV_INVITE_GUILD
        }
        #region override

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopySelectView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        /// <summary>
        /// Returning true lets the base view destroy the view's objects on close, so Init runs
        /// again on the next open.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("left/btn_close");
            btnClose.onClick = CloseOnClick;
            chkFriend = FindInChild<UIToggle>("left/function/0btn_friend");
            chkGuild = FindInChild<UIToggle>("left/function/1btn_guild");
            // The friend tab starts selected. Both toggles share one change handler, which tells
            // them apart through UIToggle.current.
            chkFriend.value = true;
            chkGuild.value = false;
			EventDelegate.Add(chkFriend.onChange, TabViewOnClick);
			EventDelegate.Add(chkGuild.onChange, TabViewOnClick);

            friendObjs = new List<GameObject>();
            friendPanel = FindChild("left/friend");
            friendGrid = this.FindInChild<UIGrid>("left/friend/scrollView/grid") ;
            friendObj = FindChild("left/friend/scrollView/grid/item");
            friendObjs.Add(friendObj);
            var friend_scroll_view = FindInChild<UIScrollView>("left/friend/scrollView");
            // After each Reposition, the scroll view is reset to its start so that a shorter list
            // does not leave it scrolled past the rows.
            friendGrid.onReposition += friend_scroll_view.ResetPosition;

            guildObjs = new List<GameObject>();
            guildPanel = FindChild("left/guild");
            guildGrid = this.FindInChild<UIGrid>("left/guild/scrollView/grid");
            guildObj = FindChild("left/guild/scrollView/grid/item");
            guildObjs.Add(guildObj);
            var guild_scroll_view = FindInChild<UIScrollView>("left/guild/scrollView");
            guildGrid.onReposition += guild_scroll_view.ResetPosition;
        }

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

		/// <summary>
		/// onChange fires for a toggle both turning on and turning off. Only the toggle that became
		/// active updates the tab and refreshes it, so a tab switch triggers one redraw, not two.
		/// </summary>
		void TabViewOnClick()
		{
			bool flag = false;
			UIToggle toggle = UIToggle.current;
			if (toggle.Equals(this.chkFriend))
			{ 
                if (UIToggle.current.value) 
				{
                    currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;
					flag = true;
				}
			}
			else if (toggle.Equals(this.chkGuild))
			{
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_GUILD;
					flag = true;
				}
			}
            if (flag)
            {
                this.setClickNavState(currentClickNavID);
            }
		}

        #region protocol functions

        void setClickNavState(NAVIGATION_TYPE type) {
            switch (type)
            {
                case NAVIGATION_TYPE.NAV_INVITE_FRIEND:
                    // Setting the toggle value here keeps the toggle in step when this method is
                    // called directly rather than from a click.
                    chkFriend.value = true;
                    guildPanel.SetActive(false);
                    friendPanel.SetActive(true);
                    UpdateFriendList();
                    break;

                case NAVIGATION_TYPE.NAV_INVITE_GUILD:
					chkGuild.value = true;
                    guildPanel.SetActive(true);
                    friendPanel.SetActive(false);
                    UpdateGuildList();
                    break;
                default:
                    break;
            }
        }

        void UpdateFriendList()
        {
            List<PRelationInfo> list = Singleton<TeamCopyMode>.Instance.GetCanInviteFriends();
            int oldCount = friendObjs.Count;
            int listCount = list.Count;
            // Creates only the shortfall. For example, with 1 pooled row and 4 friends, 3 clones
            // are added, and a later list of 2 reuses rows 0–1 and hides rows 2–3.
            for (int i = 0; i < listCount - oldCount; i++)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(friendObj);
                obj.gameObject.name = friendObj.gameObject.name;
                // Clones are parented beside the template under the grid, with a reset local
                // transform, so the grid's Reposition lays them out.
                obj.transform.parent = friendObj.transform.parent.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                friendObjs.Add(obj);
            }
            for (int i = 0; i < friendObjs.Count; i++)
            {
                if (i < listCount)
                {
                    // The row name holds the roleId, which is how the invite click handler below
                    // finds its target.
                    friendObjs[i].name = list[i].roleId.ToString();
                    friendObjs[i].SetActive(true);
                    friendObjs[i].FindChild("tip").SetActive(false);
                    friendObjs[i].FindInChild<UILabel>("level").text = list[i].lvl.ToString();
                    friendObjs[i].FindInChild<UILabel>("VIP/Label").text = list[i].vip.ToString();
                    friendObjs[i].FindInChild<UILabel>("zl").text = list[i].fightpoint.ToString();
                    friendObjs[i].FindInChild<UILabel>("name").text = list[i].name;

                    UISprite headIcon = friendObjs[i].FindInChild<UISprite>("yuankuangguaiwu/icon");
                    headIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    headIcon.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(list[i].job);
                    Button btn = friendObjs[i].FindInChild<Button>("btn_invite");
                    btn.onClick = delegate (GameObject obj)
                    {
                        // The button's parent must be the row object, since its name is parsed
                        // with ulong.Parse. Invites pass through CheckCanInvite, which enforces
                        // team membership and the 15-second cooldown.
                        ulong roleId = ulong.Parse(obj.transform.parent.gameObject.name);
                        if (Singleton<TeamCopyMode>.Instance.CheckCanInvite(roleId))
                        {
                            Singleton<TeamCopyMode>.Instance.TeamInvite(TeamCopyMode.CHANNEL_FRIEND, roleId);
                        }
                    };
                }
                else
                {
                    friendObjs[i].SetActive(false);
                }
            }
            // Reposition runs after the rows are activated and deactivated, so that hidden rows
            // take no space.
            friendGrid.Reposition();
        }

        void UpdateGuildList()
        {
            List<PGuildMember> list = Singleton<TeamCopyMode>.Instance.GetCanInviteGuildMembers();
            int oldCount = guildObjs.Count;
            int listCount = list.Count;
            // Grows the guild pool in the same way as the friend list, creating only as many
            // clones as the list is longer than the pool.
            for (int i = 0; i < listCount - oldCount; i++)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(guildObj);
                obj.gameObject.name = guildObj.gameObject.name;
                obj.transform.parent = guildObj.transform.parent.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                guildObjs.Add(obj);
            }
            for (int i = 0; i < guildObjs.Count; i++)
            {
                if (i < listCount)
                {
                    guildObjs[i].name = list[i].id.ToString();
                    guildObjs[i].SetActive(true);
                    guildObjs[i].FindChild("tip").SetActive(false);
                    guildObjs[i].FindInChild<UILabel>("level").text = list[i].lvl.ToString();
                    guildObjs[i].FindInChild<UILabel>("VIP/Label").text = list[i].vip.ToString();
                    guildObjs[i].FindInChild<UILabel>("zl").text = list[i].fightPoint.ToString();
                    guildObjs[i].FindInChild<UILabel>("name").text = list[i].name;

                    UISprite headIcon = guildObjs[i].FindInChild<UISprite>("yuankuangguaiwu/icon");
                    headIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    headIcon.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(list[i].job);
                    Button btn = guildObjs[i].FindInChild<Button>("btn_invite");
                    btn.onClick = delegate (GameObject obj)
                    {
                        // Reads the member id back from the row name, as in the friend list, and
                        // sends the invite on the guild channel.
                        ulong roleId = ulong.Parse(obj.transform.parent.gameObject.name);
                        if (Singleton<TeamCopyMode>.Instance.CheckCanInvite(roleId))
                        {
                            Singleton<TeamCopyMode>.Instance.TeamInvite(TeamCopyMode.CHANNEL_GUILD, roleId);
                        }
                    };
                }
                else
                {
                    guildObjs[i].SetActive(false);
                }
            }
            guildGrid.Reposition();
        }

        #endregion


        public override void RegisterUpdateHandler()
        {
            // Handlers are paired with CancelUpdateHandler so that the view stops receiving
            // updates when it is closed.
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildMemberHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildMemberHandle;
        }

        void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                 case TeamCopyMode.UPDATE_CAN_INVITE:
                    // Only the visible tab is redrawn when new invitable ids arrive.
                    if (chkFriend.value)
                    {
                        UpdateFriendList();
                    }
                    else if (chkGuild.value)
                    {
                        UpdateGuildList();
                    }
                    break;
                default:
                    break;
            }
        }

        void UpdateGuildMemberHandle(object sender, int code)
        {
            // A guild member update redraws the guild list even while the friend tab is showing.
            if (code == GuildMode.Instance.UPDATE_GUILD_MEMBERS)
            {
                UpdateGuildList();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Every open resets the view to the friend tab. The guild tab is hidden when the
            // player's guildId is 0.
            chkFriend.startsActive = true;
			chkFriend.value = true;
            if (MeVo.instance.guildId == 0)//无工会时隐藏工会按钮
            {
                chkGuild.SetActive(false);
            }
            else
            {
                chkGuild.SetActive(true);
            }
            Singleton<TeamCopyMatchView>.Instance.ShowModel(false);
            // The request is throttled in TeamCopyMode, so reopening within the window shows the
            // previously received lists until new ones arrive.
            Singleton<TeamCopyMode>.Instance.RequestCanInvite(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
        }

        protected override void HandleBeforeCloseView()
        {
            // Restores the match view's model that HandleAfterOpenView hid.
            Singleton<TeamCopyMatchView>.Instance.ShowModel(true);
        }
        #endregion
    }
}
