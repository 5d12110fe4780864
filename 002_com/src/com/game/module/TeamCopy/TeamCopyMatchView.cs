/*
 * Drives the team-dungeon lobby screen: it shows up to three team slots with 3D character models,
 * lets the leader start matching or invite players, and lets members quit or act on a chosen
 * teammate. TeamCopyMode is the shared source of truth: the view reads its TeamInfo list and
 * IsLeader flag, sends requests through it, and redraws when its dataUpdated event fires with a
 * code. Slot index i ties together teams[i], RoleModels[i], spins[i] and TeamInfo.list[i]. Each
 * slot GameObject is renamed to its member's id so that click handlers can recover the player from
 * the clicked object. While the matching overlay is up, or while a chat, player-info or flower
 * view sits above this one, the character models are hidden.
 */
using com.game.consts;
using com.game.data;
using com.game.vo;
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.fight.vo;
using com.game.module.fight.arpg;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Friend;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyMatchView : BaseView<TeamCopyMatchView>
    {
        private Button btnInviteWorld;
        private Button btnFight;
        private Button btnQuit;
        private Button btnAddFriend;
        private Button btnClose;

        /// <summary>
        /// One model per slot, null when the slot is empty; reused across refreshes when the
        /// member's appearance is unchanged.
        /// </summary>
        private RoleDisplay[] RoleModels;
        private List<SpinWithMouse> spins;

        private Button btn_liaotian;
        private UILabel labMapName;

        /// <summary>
        /// Slots are filled from "main/team1".."main/team3" in Init, so index 0 is team1.
        /// </summary>
        private List<GameObject> teams;
        public GameObject matching;
        private UILabel matchTime;

        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;

        /// <summary>
        /// Id of the teammate whose popup menu is open; set only by SelectTeammate and read by the
        /// menu's buttons.
        /// </summary>
        private ulong selectRole;

        private GameObject menu;

        private UISprite hhhd_chat;

        private Button btnCancel;

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyMatchView.assetbundle"; }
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

        protected override void Init()
        {
            btnClose = FindInChild<Button>("head/btn_close");
            btnInviteWorld = FindInChild<Button>("btn_inviteworld");
            btnFight = FindInChild<Button>("btn_fight");
            btnQuit = FindInChild<Button>("btn_quit");


            btnClose.onClick = CloseOnClick;
            btnInviteWorld.onClick = InviteWorldOnClick;
            btnFight.onClick = FightOnClick;
            btnQuit.onClick = QuitOnClick;

            btn_liaotian = FindInChild<Button>("btn_liaotian");
            btn_liaotian.onClick += ChatOnClick;

            hhhd_chat = btn_liaotian.gameObject.FindInChild<UISprite>("hhhd");
            hhhd_chat.SetActive(false);

            labMapName = FindInChild<UILabel>("maphead/mapname");

            menu = FindChild("main/tanchuang");
            menu.SetActive(false);
            menu.FindInChild<Button>("temp/btn_close").onClick = (GameObject go) =>
            {
                menu.SetActive(false);
            };
            menu.FindInChild<Button>("temp/btn_xiangxi").onClick = DetailOnClick;
            menu.FindInChild<Button>("temp/btn_siliao").onClick = SiliaoOnClick;
            menu.FindInChild<Button>("temp/btn_flower").onClick = FlowerOnClick;
            // The button found at "temp/btn_kickout" is relabelled and wired to KickoutOnClick,
            // which sends a friend request rather than removing the member.
            btnAddFriend = menu.FindInChild<Button>("temp/btn_kickout");
            btnAddFriend.label.text = LanguageManager.GetWord("TeamCopyMatchView_600");
            btnAddFriend.onClick = KickoutOnClick;

            spins = new List<SpinWithMouse>();
            teams = new List<GameObject>();
            // Loop runs for i = 1..3 and stores each slot at index i-1, which keeps the three
            // lists aligned with TeamInfo.list.
            for (int i = 1; i <= 3; i++)
            {
                var team = FindChild("main/team" + i);
                teams.Add(team);
                team.GetComponent<Button>().onClick = SelectTeammate;
                team.FindInChild<Button>("btn_invite").onClick = InviteTeammate;

                spins.Add(team.GetComponent<SpinWithMouse>());
            }
            RoleModels = new RoleDisplay[3];

            matching = FindChild("matching");
            matchTime = FindInChild<UILabel>("matching/time");
            matching.SetActive(false);

            btnCancel = FindInChild<Button>("matching/btn_cel");
            // Cancelling depends on role: the leader stops the match for the team, while anyone
            // else leaves the team. In both cases the overlay is hidden and the models are shown
            // again.
            btnCancel.onClick = obj =>
            {
                if (TeamCopyMode.Instance.IsLeader)
                {
                    TeamCopyMode.Instance.CancelMatch();
                }
                else
                {
                    TeamCopyMode.Instance.QuitTeam();
                }
                ShowMatchView(false);
            };
        }

        private void ChatOnClick(GameObject go)
        {
            ChatView.Instance.OpenTeamChatView();
        }

        /// <summary>
        /// The slot name holds the member id (see UpdateTeammate). An empty slot is named "none",
        /// fails TryParse and is ignored. Clicking your own slot also does nothing.
        /// </summary>
        private void SelectTeammate(GameObject go)
        {
            ulong id;
            if (!ulong.TryParse(go.name, out id))
            {
                return;
            }

            if (id != MeVo.instance.Id)
            {
                selectRole = id;

                // Only x is copied, so the menu slides horizontally over the clicked slot and
                // keeps its own height and depth.
                Vector3 temp = menu.transform.localPosition;
                temp.x = go.transform.localPosition.x;
                menu.transform.localPosition = temp;
                menu.SetActive(true);
                // Only the leader sees the btn_kickout menu entry.
                btnAddFriend.SetActive(TeamCopyMode.Instance.IsLeader);
            }
        }

        private void InviteTeammate(GameObject go)
        {
            TeamCopySelectView.Instance.OpenView();
        }

        /// <summary>
        /// If the player is already a friend, a message is shown and the method returns early,
        /// leaving the menu open. Otherwise a friend request is sent when an id is selected, and
        /// the menu closes.
        /// </summary>
        private void KickoutOnClick(GameObject go)
        {
            if (FriendMode.Instance.findFriend(selectRole) != null)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMatchView_700"));
                return;
            }
            if (selectRole > 0)
            {
                FriendControl.Instance.SendFriendAskInfo(selectRole);
            }
            menu.SetActive(false);
        }

        private void DetailOnClick(GameObject go)
        {
            menu.SetActive(false);
            if (selectRole > 0)
            {
                OtherInfoView.Instance.OpenView(selectRole);
            }
        }

        /// <summary>
        /// Finds the selected id in the team list to get the display name for the private chat. If
        /// the member has since left, no chat opens.
        /// </summary>
        private void SiliaoOnClick(GameObject go)
        {
            menu.SetActive(false);
            if (selectRole > 0)
            {
                for (int i = 0; i < TeamCopyMode.Instance.TeamInfo.list.Count; i++)
                {
                    if (TeamCopyMode.Instance.TeamInfo.list[i].id == selectRole)
                    {
                        ChatView.Instance.OpenPrivateChatView(TeamCopyMode.Instance.TeamInfo.list[i].name, selectRole);
                        break;
                    }
                }
            }
           }
    

        /// <summary>
        /// Non-leaders get an error. For the leader, the invite goes out only when CheckCanInvite
        /// passes, which is presumably based on the answer to the RequestCanInvite call made when
        /// the view opens.
        /// </summary>
        private void InviteWorldOnClick(GameObject go)
        {
            if (!TeamCopyMode.Instance.IsLeader)
            {
                MessageManager.ShowError(LanguageManager.GetWord("TeamCopyMatchView_100"));
                return;
            }
            if (TeamCopyMode.Instance.CheckCanInvite())
            {
                TeamCopyMode.Instance.TeamInvite(1);
            }
        }

        /// <summary>
        /// Asks TeamCopyMode to start matching on the team's map. The fight button is handed to the
        /// waiting view, which opens after a delay until a reply arrives.
        /// </summary>
        private void FightOnClick(GameObject go)
        {
            TeamCopyMode.Instance.Match(2, TeamCopyMode.Instance.TeamInfo.mapId);
            WaitingView.Instance.DelayOpenView(btnFight);
        }

        private void QuitOnClick(GameObject go)
        {
            QuitTeam();
        }

        /// <summary>
        /// Both the close and quit buttons go through this confirmation. The team is left only if
        /// the player confirms, and ConfirmQuit then also closes the view.
        /// </summary>
        private void QuitTeam()
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyMatchView_200"), "OK_CANCEL", ConfirmQuit, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void ConfirmQuit()
        {
            TeamCopyMode.Instance.QuitTeam();
            CloseView();
        }

        private void CloseOnClick(GameObject go)
        {
            QuitTeam();
        }

        private void FlowerOnClick(GameObject go)
        {
            if (selectRole > 0)
            {
                FlowerView.Instance.OpenView(selectRole);
            }
            menu.SetActive(false);
        }

        /// <summary>
        /// Redraws every slot from TeamInfo. With two members, for example, slots 0 and 1 go
        /// through UpdateTeammate, while slot 2 has its model disposed, its spin target cleared,
        /// its name set to "none" and its collider disabled so it cannot be selected.
        /// </summary>
        private void UpdateTeamList()
        {
            if (TeamCopyMode.Instance.TeamInfo == null) {
                return;
            }
            // The map record is looked up by the team's mapId to show the map name.
            var vo = BaseDataMgr.instance.GetDataById<SysMapVo>(TeamCopyMode.Instance.TeamInfo.mapId);
            labMapName.text = vo.name;

            btnFight.SetActive(TeamCopyMode.Instance.IsLeader);
            btnQuit.SetActive(!TeamCopyMode.Instance.IsLeader);

            for (var i = 0; i < teams.Count; i++)
            {
                if (TeamCopyMode.Instance.TeamInfo.list.Count > i)
                {
                  
                    UpdateTeammate(i);
                }
                else
                {
                    teams[i].FindChild("has").SetActive(false);
                    teams[i].FindInChild<Button>("btn_invite").SetActive(true);
                    teams[i].name = "none";
                    if (RoleModels[i] != null)
                    {
                        RoleModels[i].Dispose();
                        RoleModels[i] = null;
                    }
                    spins[i].target = null;
                    teams[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        /// <summary>
        /// Fills slot i from TeamInfo.list[i]. The caller must ensure the list has at least i+1
        /// entries.
        /// </summary>
        private void UpdateTeammate(int i)
        {
            teams[i].GetComponent<BoxCollider>().enabled = true;
            teams[i].FindChild("has").SetActive(true);
            teams[i].FindInChild<Button>("btn_invite").SetActive(false);
            // A pos of 1 marks the leader: that member gets the leader badge and never a kick
            // button.
            teams[i].FindChild("has/leader").SetActive(TeamCopyMode.Instance.TeamInfo.list[i].pos == 1);
            Button kickout = teams[i].FindInChild<Button>("has/btn_kick");
            if (!TeamCopyMode.Instance.IsLeader || TeamCopyMode.Instance.TeamInfo.list[i].pos == 1)
            {
                kickout.SetActive(false);
            }
            else
            {
                kickout.SetActive(true);

                // Assigned with "=", so repeated refreshes replace the handler instead of stacking
                // it. The id is read from the kick button's grandparent, the slot object
                // (slot/has/btn_kick), whose name was set to the member id.
                kickout.onClick = (go) => {
                    var id = ulong.Parse(go.transform.parent.parent.gameObject.name);
                    if (id != MeVo.instance.Id)
                    {
                        TeamCopyMode.Instance.KickOther(id);
                    }
                };
            }
            teams[i].FindInChild<UILabel>("has/name").text = TeamCopyMode.Instance.TeamInfo.list[i].name;
            teams[i].FindInChild<UILabel>("has/zhanlihead/zhanli").text = TeamCopyMode.Instance.TeamInfo.list[i].fight.ToString();

            // The slot name is what SelectTeammate and the kick handler parse back into an id.
            teams[i].name = TeamCopyMode.Instance.TeamInfo.list[i].id.ToString();

            bool createNewRole = true;
            if (RoleModels[i] != null)
            {
                var temp = RoleModels[i].GetVo();
                // The existing model is kept only when job, weapon id and star, fashion id and
                // star and wing id all match, which avoids reloading the model on every refresh.
                if ((temp.job == TeamCopyMode.Instance.TeamInfo.list[i].job) && (temp.WeaponId == TeamCopyMode.Instance.TeamInfo.list[i].weaponId) && (temp.WeaponStar == TeamCopyMode.Instance.TeamInfo.list[i].weaponStar) && (temp.fashionId == TeamCopyMode.Instance.TeamInfo.list[i].fashionId) && (temp.FashionStar == TeamCopyMode.Instance.TeamInfo.list[i].fashionStar) && (temp.WingId == TeamCopyMode.Instance.TeamInfo.list[i].wing))
                {
                    createNewRole = false;
                }
            }

            if (createNewRole)
            {
                if (RoleModels[i] != null)
                {
                    RoleModels[i].Dispose();
                    RoleModels[i] = null;
                }
                RoleModels[i] = new RoleDisplay();
                // Model loading is asynchronous. The callback receives the slot index i, which is
                // this call's own parameter, so each load positions its own slot.
                RoleModels[i].CreateRole(TeamCopyMode.Instance.TeamInfo.list[i].job, TeamCopyMode.Instance.TeamInfo.list[i].weaponId, TeamCopyMode.Instance.TeamInfo.list[i].weaponStar, TeamCopyMode.Instance.TeamInfo.list[i].fashionId, TeamCopyMode.Instance.TeamInfo.list[i].fashionStar, TeamCopyMode.Instance.TeamInfo.list[i].wing, TeamCopyMode.Instance.TeamInfo.list[i].wingAwakeLevel, (go) =>
                {
                    LoadRoleCallBack(go, i);
                });
            }
        }

        /// <summary>
        /// Runs after a model has loaded. It parents the model under the slot's modelContainer,
        /// resets its position, turns it 180° about the vertical axis, scales it up 150 times and
        /// plays the city standing animation.
        /// </summary>
        public void LoadRoleCallBack(GameObject go, int index)
        {
            RoleModels[index].GoBase.transform.parent = teams[index].FindChild("modelContainer").transform;
            NGUITools.SetActive(RoleModels[index].GoBase, true);
            RoleModels[index].GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);

            RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            RoleModels[index].GoBase.transform.localScale = new Vector3(150f, 150f, 150f);

            RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState((int)ActionIndex.City_Animation_Stand, 1);
            // The clothing collider is turned off, presumably so clicks reach the slot's own
            // collider and Button underneath.
            RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;

            // A model that finishes loading while the matching overlay is up starts hidden.
            ShowModel(!matching.activeSelf);
            // The first child of the model root becomes the spin target, so dragging the slot
            // rotates the character at speed 3.
            spins[index].target = RoleModels[index].GoBase.transform.GetChild(0);
            spins[index].speed = 3;
        }

        private float nextTime;

        private float nextShowTipsTime = 0f;

        /// <summary>
        /// Two throttled timers run here. The matching text is rebuilt every 0.5 s, and the
        /// team-chat hint is polled once per second.
        /// </summary>
        public override void Update()
        {
            if (matching != null && matching.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;

                var str = LanguageManager.GetWord("TeamCopyMatchView_300");

                // The cast applies before %, so the whole seconds modulo 4 give 0–3 trailing dots.
                // For example, Time.time 5.7 gives 5 % 4 = 1 dot.
                int m = (int) Time.time%4;
                for (int i = 0; i < m; i++)
                {
                    str += ".";
                }
                matchTime.text = str;
            }

            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;

                hhhd_chat.SetActive(ChatMode.Instance.TeamTip);
            }
            
        }

        /// <summary>
        /// Subscribes while the view is active. CancelUpdateHandler removes the same method group,
        /// so the two calls must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            TeamCopyMode.Instance.dataUpdated += UpdateTeamCopyView;
    
        }

        public override void CancelUpdateHandler()
        {
            TeamCopyMode.Instance.dataUpdated -= UpdateTeamCopyView;
          
        }

        /// <summary>
        /// Reacts to TeamCopyMode codes as follows. Code 4 redraws the slots, code 7 shows the
        /// matching overlay only when fewer than 3 members are present, code 3 hides the overlay
        /// and code 6 closes the view.
        /// </summary>
        private  void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                case 4:
                    UpdateTeamList();
                    break;
                case 7:
                    if (TeamCopyMode.Instance.TeamInfo.list.Count < 3)
                    {
                        // The cancel label shows different text for the leader and for members,
                        // matching the different actions in the btnCancel handler.
                        btnCancel.label.text = TeamCopyMode.Instance.IsLeader ? LanguageManager.GetWord("TeamCopyMatchView_400") : LanguageManager.GetWord("TeamCopyMatchView_500");
                        ShowMatchView(true);
                    }
                    break;
                case 3:
                    ShowMatchView(false);
                    break;
                case 6:
                    CloseView();
                    break;
            }
        }
        /// <summary>
        /// After drawing the team, the view asks the server whether inviting is allowed on this
        /// map. InviteWorldOnClick later depends on that answer through CheckCanInvite.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTeamList();
            if (TeamCopyMode.Instance.IsLeader)
            {
                btnFight.SetActive(true);
                btnQuit.SetActive(false);
            }
            else
            {
                btnFight.SetActive(false);
                btnQuit.SetActive(true);
            }
            TeamCopyMode.Instance.RequestCanInvite(TeamCopyMode.Instance.TeamInfo.mapId);
        }

        protected override void HandleBeforeCloseView()
        {
            ChatView.Instance.CloseView();
        }

        /// <summary>
        /// Forces the models hidden when the chat, player-info or flower view is open with a larger
        /// z position than this view. An unCheckPanel of 1, 2 or 3 skips the chat, player-info or
        /// flower check respectively; for example, 2 ignores the player-info view. Nothing changes
        /// while this view is closed.
        /// </summary>
        public void ShowModel(bool visible, byte unCheckPanel = 0)
        {
            //检查是否聊天界面在最上面
            if (unCheckPanel != 1 && ChatView.Instance.IsOpened && gameObject != null && ChatView.Instance.gameObject != null)
            {
                if (ChatView.Instance.gameObject.transform.position.z > gameObject.transform.position.z)
                {
                    visible = false;
                }
            }


            //检查对其他玩家查看界面是否在最上面
            if (unCheckPanel != 2 && OtherInfoView.Instance.IsOpened && gameObject != null && OtherInfoView.Instance.gameObject != null)
            {
                if (OtherInfoView.Instance.gameObject.transform.position.z > gameObject.transform.position.z)
                {
                    visible = false;
                }
            }

            //检查鲜花礼物界面是否在最上面
            if (unCheckPanel != 3 && FlowerView.Instance.IsOpened && gameObject != null && FlowerView.Instance.gameObject != null)
            {
                if (FlowerView.Instance.gameObject.transform.position.z > gameObject.transform.position.z)
                {
                    visible = false;
                }
            }

            if (RoleModels == null || !IsOpened)
            {
                return;
            }
	        for (int i = 0; i < RoleModels.Length; i++) {
		        if (RoleModels[i] != null) {
                    RoleModels[i].GoBase.SetActive(visible);
		        }

	        }
        }

        /// <summary>
        /// Disposes every loaded model after the base view is destroyed, and clears the slots so no
        /// stale model is reused.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (RoleModels == null) {
                return;
            }
		    for (int i = 0; i < RoleModels.Length; i++) {
			    if (RoleModels[i] != null) {
				    RoleModels[i].Dispose();
				    RoleModels[i] = null;
			    }
		    }
        }

        /// <summary>
        /// Models are hidden while the matching overlay is visible and shown again when it goes
        /// away.
        /// </summary>
        private void ShowMatchView(bool value)
        {
            matching.SetActive(value);
            ShowModel(!value);
        }
        /// <summary>
        /// Values start at 1, so NAV_INVITE_GUILD is 2.
        /// </summary>
        public enum NAVIGATION_TYPE
        {
            NAV_INVITE_FRIEND = 1,                       
            NAV_INVITE_GUILD,
        }

    }
}
