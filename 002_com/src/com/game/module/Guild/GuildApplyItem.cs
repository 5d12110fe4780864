/*
 * Binds one applicant row of a guild's join-request list to its prefab: Init must run first to
 * find the labels and buttons under the given object, then SetMemberInfo fills them and shows the
 * row. The two buttons send the same applicant id to GuildMode.Verify, with false for refuse and
 * true for accept.
 */
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Guild
{
    public class GuildApplyItem
    {
        public GameObject guildMemberGameObejct;
        private PGuildApplyMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labJob;
        private Button btnCancel;
        private UILabel vipLevel;
        private Button btnAccept;

        public GuildApplyItem()
        {

        }

        /// <summary>
        /// Must be called before SetMemberInfo, because initView looks up every label and button
        /// under this object and SetMemberInfo writes to them without checks.
        /// </summary>
        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            btnCancel = guildMemberGameObejct.FindInChild<Button>("btn_refuse");
            btnAccept = guildMemberGameObejct.FindInChild<Button>("btn_accept");
            labLevel = guildMemberGameObejct.FindInChild<UILabel>("xinxi/level");
            vipLevel = guildMemberGameObejct.FindInChild<UILabel>("xinxi/VIP/vip");
            labName = guildMemberGameObejct.FindInChild<UILabel>("xinxi/rolename");
            labJob = guildMemberGameObejct.FindInChild<UILabel>("xinxi/job");

            btnCancel.onClick = CancelOnClick;
            btnAccept.onClick = AcceptOnClick;
        }

        /// <summary>
        /// Keeps the record so the click handlers can read its id later, then fills the labels and
        /// activates the row; the job number is cast to the player job enum to look up its name.
        /// </summary>
        public void SetMemberInfo(PGuildApplyMember info)
        {
            memberInfo = info;

            this.labLevel.text = "Lv." + memberInfo.lvl;
            this.vipLevel.text = memberInfo.vip.ToString();
            this.labName.text = memberInfo.name;
            this.labJob.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)memberInfo.job);

            this.guildMemberGameObejct.SetActive(true);
        }

        /// <summary>
        /// Refuses the request by sending the stored applicant id with false; it relies on
        /// SetMemberInfo having run, since memberInfo starts unset.
        /// </summary>
        private void CancelOnClick(GameObject go)
        {
            GuildMode.Instance.Verify(this.memberInfo.id, false);
        }

        private void AcceptOnClick(GameObject go)
        {
            GuildMode.Instance.Verify(this.memberInfo.id, true);
        }
    }
}
