/*
 * Drives the guild battle team panel: five member slots, a quit or disband button and a
 * leader-only invite button. The constructor wires the buttons and clears the slots. Callers then
 * push each new member list through Update, which works out leadership from the first member and
 * redraws every slot. The kick, quit and invite buttons send requests through the team copy and
 * guild battle singletons, and the quit callback runs right after QuitTeam is called so the owner
 * can react.
 */
namespace com.game.module.GuildBattle {
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.TeamCopy;

    public class GuildFTeam {
        private List<PCustomDataType.PTeamMember> teamList;
        /// <summary>
        /// Set only at the end of the constructor, so Update stores the list but draws nothing
        /// until the buttons have been found.
        /// </summary>
        private bool isInit = false;
        private GameObject gameObject;
        private Button btn_q;
        private Button btn_c;

        /// <summary>
        /// Cached leader state: Update rewrites the quit label only when the newly computed state
        /// differs from this value, and the invite button's visibility follows it.
        /// </summary>
        public bool MeIsLeader;
        private Action quitCallBack;
        /// <summary>
        /// Negative infinity makes the first invite click always pass the 20-second gap check.
        /// </summary>
        private float lastInviteTime = float.NegativeInfinity;

        public GuildFTeam(GameObject gameObject, Action quitCallBack) {
            this.quitCallBack = quitCallBack;
            this.gameObject = gameObject;
            btn_q = NGUITools.FindInChild<Button>(gameObject, "btn_q");
            btn_q.label = NGUITools.FindInChild<UILabel>(btn_q.gameObject, "label");
            btn_c = NGUITools.FindInChild<Button>(gameObject, "btn_c");
            btn_c.label = NGUITools.FindInChild<UILabel>(btn_c.gameObject, "label");
            btn_q.onClick = OnQuit;
            btn_c.onClick = OnInvite;
            isInit = true;
            // teamList is still null here, so this call hides the invite button and shows all five
            // slots as empty.
            Update(teamList);
        }

        public void Update(List<PCustomDataType.PTeamMember> teamList) {
            this.teamList = teamList;
            if (isInit) {
                bool isLeader = false;
                if (teamList != null && teamList.Count > 0) {
                    // The first entry is taken as the leader; an empty or null list means the
                    // local player is not the leader.
                    isLeader = teamList[0].id == MeVo.instance.Id;
                }

                if (isLeader != MeIsLeader) {
                    if (isLeader)
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_100"); //"解散副本";
                    else
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_200"); //"退出副本";
                    MeIsLeader = isLeader;
                }
                btn_c.SetActive(MeIsLeader);
                // Always five slots: entries past the fifth are not drawn, and slots past the end
                // of the list are cleared.
                for (int i = 0; i < 5; i++) {
                    if (teamList != null && i < teamList.Count) {
                        UpdateTeamMember(teamList[i], i);
                    } else {
                        UpdateTeamMember(null, i);
                    }
                }
            }
        }

        private void UpdateTeamMember(PCustomDataType.PTeamMember pMember, int index) {
            UISprite sp_ico = NGUITools.FindInChild<UISprite>(gameObject, index + "/ico");
            UILabel lab_name = NGUITools.FindInChild<UILabel>(gameObject, index + "/name");
            Button btn_byebye = NGUITools.FindInChild<Button>(gameObject, index + "/byebye");

            if (pMember == null) {
                sp_ico.spriteName = null;
                lab_name.text = "[a3a3a3]" + LanguageManager.GetWord("GuildFTeam_300"); //"没有组员";
                if (btn_byebye != null)
                    btn_byebye.SetActive(false);
            } else {
                sp_ico.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                sp_ico.spriteName = pMember.job + "1";
                lab_name.text = pMember.name;
                if (btn_byebye != null) {
                    // Kick is offered only when the local player leads and the member's pos is not
                    // 1.
                    if (pMember.pos == 1 || !MeIsLeader)
                        btn_byebye.SetActive(false);
                    else {
                        btn_byebye.SetActive(true);
                        // The lambda captures this member's id and slot index, and it is replaced
                        // each time the slot is redrawn with a member.
                        btn_byebye.onClick = (GameObject e) => {
                            OnGoodBye(pMember.id, index);
                        };
                    }
                }
            }
        }

        private void OnQuit(GameObject go) {
            Singleton<GuildBattleMode>.Instance.QuitTeam();
            if (quitCallBack != null)
                quitCallBack();
        }

        private void OnInvite(GameObject go) {
            //邀请公会成员
            float now = Time.time;
            // Twenty-second cooldown by game time: a click at 5s sends, one at 18s is ignored (13
            // < 20), and one at 25s sends again and resets the timer.
            if ((now - lastInviteTime) >= 20f) {
                Singleton<TeamCopyMode>.Instance.TeamInvite(3, 0);
                lastInviteTime = now;
            }
        }

        private void OnGoodBye(ulong roleId, int index) {
            Singleton<TeamCopyMode>.Instance.KickOther(roleId);
            // The slot is cleared locally right after the kick request, without waiting for a new
            // list through Update.
            UpdateTeamMember(null, index);
        }
    }
}
