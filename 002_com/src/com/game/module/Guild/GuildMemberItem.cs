/*
 * Renders one row of the player's own guild member list and handles its two interactions. Init
 * finds the labels, the worship button and the row's own Button component. SetMemberInfo fills
 * them from a PGuildMember and shows the row. It also decides the worship button's visibility and
 * enabled state from GuildMode's worship counters. Clicking the worship button opens the shared
 * MobaiAlertView for that member, and clicking the row opens GuildRuleView for anyone other than
 * the local player. Offline members are drawn in gray, with a relative "offline since" text built
 * from the server timestamp.
 */
using UnityEngine;
using PCustomDataType;
using com.game.vo;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.manager;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Guild
{
    public class GuildMemberItem
    {
        public GameObject guildMemberGameObejct;
        private PGuildMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private Button btnMobai;
        private UILabel vipLevel;
        private Button btnMember;
        private UISprite selectIcon;
        private UILabel labOffline;
        private UILabel labJob;
        private UILabel labFight;
        private UILabel labContribute;

        public GuildMemberItem()
        {

        }

        /// <summary>
        /// Must run before SetMemberInfo; initView expects the child paths it looks up and a Button
        /// component on this object itself.
        /// </summary>
        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            btnMobai = guildMemberGameObejct.FindInChild<Button>("mobai");
            labLevel = guildMemberGameObejct.FindInChild<UILabel>("xinxi/level");
            vipLevel = guildMemberGameObejct.FindInChild<UILabel>("xinxi/VIP/vip");
            labName = guildMemberGameObejct.FindInChild<UILabel>("xinxi/rolename");
            labOffice = guildMemberGameObejct.FindInChild<UILabel>("xinxi/office");
            labJob = guildMemberGameObejct.FindInChild<UILabel>("xinxi/job");
            labOffline = guildMemberGameObejct.FindInChild<UILabel>("xinxi/offtime");
            labFight = guildMemberGameObejct.FindInChild<UILabel>("xinxi/fight");
            labContribute = guildMemberGameObejct.FindInChild<UILabel>("xinxi/contribute");


            selectIcon = guildMemberGameObejct.FindInChild<UISprite>("xinxi/select");
            btnMember = guildMemberGameObejct.GetComponent<Button>();


            btnMobai.onClick = MobaiOnClick;
            btnMember.onClick = MemberOnClick;
            // In the TW_CHECK function mode the whole VIP node is hidden, not just its label.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                guildMemberGameObejct.FindChild("xinxi/VIP").SetActive(false);
            }
        }

        //true为该玩家可以膜拜
        private bool CheckCanBeMobai()
        {
            // A member can be worshipped only if it is not the local player and either holds
            // position 1 or 2 or has a higher level than the local player. Example: a position 3
            // member at level 40, seen by a level 35 player, qualifies on level alone.
            if (memberInfo.id != MeVo.instance.Id)
            {
                if (memberInfo.position == 2 || memberInfo.position == 1 || memberInfo.lvl > MeVo.instance.Level)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrites every label and color on each call, so the same row object can be refilled
        /// with another member without stale state.
        /// </summary>
        public void SetMemberInfo(PGuildMember info)
        {
            memberInfo = info;

            this.labLevel.text = "Lv." + memberInfo.lvl;
            this.vipLevel.text = memberInfo.vip.ToString();
            this.labName.text = memberInfo.name;
            this.labOffice.text = GuildMode.Instance.GetPositionStr((GuildPosition)(memberInfo.position));
            this.labJob.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)memberInfo.job);
            this.labFight.text = memberInfo.fightPoint.ToString();
            this.labContribute.text = memberInfo.contribution.ToString();

            this.labOffline.text = GetOfflineInfo();

            if (CheckCanBeMobai())
            {
                btnMobai.SetActive(true);
            }
            else
            {
                btnMobai.SetActive(false);
            }

            // Visibility and enabled state are separate. A qualifying member still shows the
            // button, but it is disabled once worshipTime has reached maxWorshipedTime. Example:
            // with a maximum of 3 and 3 worships used, the comparison 3 < 3 is false.
            btnMobai.isEnabled = GuildMode.Instance.worshipTime < GuildMode.Instance.maxWorshipedTime;

            this.guildMemberGameObejct.SetActive(true);

            // The select marker is shown only on the local player's own row.
            NGUITools.SetActive(selectIcon, memberInfo.id == MeVo.instance.Id);

            // A nonzero lastLogoutTime means the member is offline and the whole row is grayed.
            // Online rows are white, except name and job, which use a fixed custom color.
            if (memberInfo.lastLogoutTime > 0)
            {
                this.labLevel.color = Color.gray;
                this.labName.color = Color.gray;
                this.labOffice.color = Color.gray;
                this.labJob.color = Color.gray;
                this.labFight.color = Color.gray;
                this.labOffline.color = Color.gray;
                this.labContribute.color = Color.gray;
            }
            else
            {
                this.labLevel.color = Color.white;
                this.labName.color = new Color(0.8745098f, 0.5411765f, 0.0627451f);
                this.labOffice.color = Color.white;
                this.labJob.color = new Color(0.8745098f, 0.5411765f, 0.0627451f);
                this.labFight.color = Color.white;
                this.labOffline.color = Color.white;
                this.labContribute.color = Color.white;
            }
        }


        /// <summary>
        /// The condition is checked again at click time, so the popup opens only for members that
        /// pass the same rule that decided the button's visibility.
        /// </summary>
        private void MobaiOnClick(GameObject go)
        {
            if (CheckCanBeMobai())
            {
                MobaiAlertView.Instance.setRoleId(memberInfo.id);
            }
        }

        /// <summary>
        /// Clicking your own row does nothing; any other member opens the rule window with the full
        /// member record.
        /// </summary>
        private void MemberOnClick(GameObject go)
        {
            if (memberInfo.id != MeVo.instance.Id)
            {
                GuildRuleView.Instance.ShowWindow(this.memberInfo);
            }
        }

        /// <summary>
        /// A zero lastLogoutTime returns the online text. Otherwise the elapsed seconds are shown
        /// in whole days, hours or minutes. Example: 90000 s gives 1 day, 7200 s gives 2 hours, and
        /// exactly 3600 s falls to the minute branch and gives 60.
        /// </summary>
        private string GetOfflineInfo()
        {
            if (memberInfo.lastLogoutTime == 0)
            {
                return LanguageManager.GetWord("GuildMemberItem_100");
            }

            int timebetween = (int)(ServerTime.Instance.Timestamp - memberInfo.lastLogoutTime);
            if (timebetween >= 3600 * 24)
            {
                return (timebetween / (3600 * 24)) + LanguageManager.GetWord("GuildMemberItem_200");
            }
            else if (timebetween > 3600)
            {
                return (timebetween / 3600) + LanguageManager.GetWord("GuildMemberItem_300");
            }
            else
            {
                // Integer division rounds down, so anything under 60 s would give 0; the clamp
                // shows at least 1 minute.
                int value = timebetween / 60;
                value = Mathf.Max(1, value);
               
                return value + LanguageManager.GetWord("GuildMemberItem_400");
            }
        }
    }
}
