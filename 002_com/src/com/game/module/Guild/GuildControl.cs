/*
 * Receives the guild module's server answers, writes them into GuildMode and then raises the
 * matching update code so that listening views redraw. NetListener ties each command key to a
 * handler, and every key is 31 × 256 plus the handler's number: 7940 = 7936 + 4 for Fun_31_4. Most
 * answers carry a code that Succeeded checks first, so a failed answer shows an error and leaves
 * the mode untouched. Pushes such as the log page, the rent lists, devotion, and member joins or
 * leaves are applied without any check. SendMail is the one request sent from here.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.Guild
{
    public class GuildControl : BaseControl<GuildControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("7940", Fun_31_4);
            AppNet.main.addCMD("7941", Fun_31_5);
            AppNet.main.addCMD("7942", Fun_31_6);
            AppNet.main.addCMD("7943", Fun_31_7);
            AppNet.main.addCMD("7944", Fun_31_8);
            AppNet.main.addCMD("7947", Fun_31_11);
            AppNet.main.addCMD("7948", Fun_31_12);
            AppNet.main.addCMD("7949", Fun_31_13);
            AppNet.main.addCMD("7950", Fun_31_14);
            AppNet.main.addCMD("7951", Fun_31_15);
            AppNet.main.addCMD("7952", Fun_31_16);
            AppNet.main.addCMD("7953", Fun_31_17);
            AppNet.main.addCMD("7957", Fun_31_21);
            AppNet.main.addCMD("7958", Fun_31_22);
            AppNet.main.addCMD("7959", Fun_31_23);
            AppNet.main.addCMD("7960", Fun_31_24);
            AppNet.main.addCMD("7961", Fun_31_25);
            AppNet.main.addCMD("7962", Fun_31_26);
            AppNet.main.addCMD("7966", Fun_31_30);
            AppNet.main.addCMD("7970", Fun_31_34);
            AppNet.main.addCMD("7971", Fun_31_35);
            AppNet.main.addCMD("7972", Fun_31_36);
            AppNet.main.addCMD("7973", Fun_31_37);
            AppNet.main.addCMD("7974", Fun_31_38);
            AppNet.main.addCMD("7975", Fun_31_39);
            AppNet.main.addCMD("7976", Fun_31_40);
            AppNet.main.addCMD("7977", Fun_31_41);
            AppNet.main.addCMD("7978", Fun_31_42);
            AppNet.main.addCMD("7979", Fun_31_43);
        }

        public void SendMail(string content)
        {
            // The body is the mail text as a protocol string, sent through GuildMode as command
            // 41, the number Fun_31_41 handles.
            MemoryStream msdata = new MemoryStream();
            proto_util.writeString(msdata, content);
            Singleton<GuildMode>.Instance.Send(41, msdata);
        }

        private static bool Succeeded(uint code)
        {
            // Any nonzero code is shown as an error. It is cut to ushort for ErrorCodeManager, so
            // a code above 65535 shows only its low 16 bits; 65537 shows as 1.
            if (code != 0)
            {
                ErrorCodeManager.ShowError((ushort)code);
            }
            return code == 0;
        }

        private void Fun_31_4(INetData data)
        {
            GuildQuitMsg_31_4 msg = new GuildQuitMsg_31_4();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                // The guild window closes first, then the player's cached guild is cleared from
                // the mode.
                Singleton<GuildView>.Instance.CloseView();
                Singleton<GuildMode>.Instance.ClearMyGuild();
            }
        }

        private void Fun_31_5(INetData data)
        {
            GuildModifyAnnouncementMsg_31_5 msg = new GuildModifyAnnouncementMsg_31_5();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                Singleton<GuildMode>.Instance.SetNoticeModified();
            }
        }

        private void Fun_31_6(INetData data)
        {
            GuildBasicInfoMsg_31_6 msg = new GuildBasicInfoMsg_31_6();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                // The whole message goes to the mode, which takes its fields from it.
                Singleton<GuildMode>.Instance.SetGuildInfo(msg);
            }
        }

        private void Fun_31_7(INetData data)
        {
            GuildMemberListMsg_31_7 msg = new GuildMemberListMsg_31_7();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                // Members are stored under the guild id the answer names, so lists for other
                // guilds can be cached beside the player's own.
                Singleton<GuildMode>.Instance.SetGuildMembers(msg.guildId, msg.list);
            }
        }

        private void Fun_31_8(INetData data)
        {
            GuildOtherListMsg_31_8 msg = new GuildOtherListMsg_31_8();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                Singleton<GuildMode>.Instance.SetOtherGuildList(msg.list);
            }
        }

        private void Fun_31_11(INetData data)
        {
            GuildApproveMsg_31_11 msg = new GuildApproveMsg_31_11();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                Singleton<GuildMode>.Instance.SetApplied(msg.guildId);
            }
        }

        private void Fun_31_12(INetData data)
        {
            GuildApproveListMsg_31_12 msg = new GuildApproveListMsg_31_12();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                GuildMode mode = Singleton<GuildMode>.Instance;
                // The approval list is replaced whole, not merged.
                mode.VerifyList = msg.list;
                mode.DataUpdate(mode.UPDATE_VERIFY_LIST);
            }
        }

        private void Fun_31_13(INetData data)
        {
            GuildHandleApproveMsg_31_13 msg = new GuildHandleApproveMsg_31_13();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                // Only announces that the approval went through; the cached VerifyList is left as
                // it was.
                Singleton<GuildMode>.Instance.DataUpdate(Singleton<GuildMode>.Instance.UPDATE_VEVIRY_FINISHED);
            }
        }

        private void Fun_31_14(INetData data)
        {
            GuildLogMsg_31_14 msg = new GuildLogMsg_31_14();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            // Appends to the log already held, with no code check, whereas Fun_31_15 replaces the
            // whole list; a page that arrives twice shows twice.
            mode.LogList.AddRange(msg.list);
            mode.DataUpdate(mode.UPDATE_LOG_LIST);
        }

        private void Fun_31_15(INetData data)
        {
            GuildLogMsg_31_15 msg = new GuildLogMsg_31_15();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                GuildMode mode = Singleton<GuildMode>.Instance;
                mode.LogList = msg.list;
                mode.DataUpdate(mode.UPDATE_LOG_LIST);
            }
        }

        private void Fun_31_16(INetData data)
        {
            GuildChangeInfoMsg_31_16 msg = new GuildChangeInfoMsg_31_16();
            msg.read(data.GetMemoryStream());
            // Written straight to the player's record without a code check; UPDATE_GUILD_INFO then
            // lets views show the new name.
            MeVo.instance.guildId = msg.guildId;
            MeVo.instance.guildName = msg.guildName;
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.DataUpdate(mode.UPDATE_GUILD_INFO);
        }

        private void Fun_31_17(INetData data)
        {
            // The answer is read only to consume it; the settings are refreshed by asking for the
            // guild info again.
            new GuildSettingMsg_31_17().read(data.GetMemoryStream());
            Singleton<GuildMode>.Instance.RequestGuildInfo();
        }

        private void Fun_31_21(INetData data)
        {
            GuildWorshipMsg_31_21 msg = new GuildWorshipMsg_31_21();
            msg.read(data.GetMemoryStream());
            // The waiting overlay closes before the code is checked, so it also goes away on a
            // failed answer.
            Singleton<WaitingView>.Instance.CloseView();
            if (Succeeded(msg.code))
            {
                GuildMode mode = Singleton<GuildMode>.Instance;
                // The worship count is raised by one locally rather than read back from the
                // server.
                mode.worshipTime++;
                MobaiAlertView.Instance.SetTime();
                mode.DataUpdate(mode.UPDATE_GUILD_INFO);
            }
        }

        private void Fun_31_22(INetData data)
        {
            GuildGetWorshipRewardMsg_31_22 msg = new GuildGetWorshipRewardMsg_31_22();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                GuildMode mode = Singleton<GuildMode>.Instance;
                // Claiming the reward clears the pending amount to 0.
                mode.worshipReward = 0;
                mode.DataUpdate(mode.UPDATE_MOBAI_REWARD);
            }
        }

        private void Fun_31_23(INetData data)
        {
            GuildRentTrumpMsg_31_23 msg = new GuildRentTrumpMsg_31_23();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                // After a trump is rented out, the player's rent list is asked for again rather
                // than edited locally.
                Singleton<GuildMode>.Instance.GetMyRents();
            }
        }

        private void Fun_31_24(INetData data)
        {
            GuildCallOffRentMsg_31_24 msg = new GuildCallOffRentMsg_31_24();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                GuildMode mode = Singleton<GuildMode>.Instance;
                // Drops every rented trump whose id matches the cancelled one.
                mode.myrentTrumps.RemoveAll(t => t.pTrump.id == msg.id);
                mode.DataUpdate(mode.UPDATE_MY_RENT);
            }
        }

        private void Fun_31_25(INetData data)
        {
            GuildRentListMsg_31_25 msg = new GuildRentListMsg_31_25();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            // The guild's rent list is replaced whole, with no code check.
            mode.rentTrumps = msg.rentList;
            mode.DataUpdate(mode.UPDATE_ALL_RENT);
        }

        private void Fun_31_26(INetData data)
        {
            GuildSelfRentListMsg_31_26 msg = new GuildSelfRentListMsg_31_26();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            // Each raw entry is turned into a trump record by TrumpLogic.CreateTrumpVo before it
            // is stored.
            mode.myrentTrumps = msg.rentList.ConvertAll(TrumpLogic.CreateTrumpVo);
            mode.DataUpdate(mode.UPDATE_MY_RENT);
        }

        private void Fun_31_30(INetData data)
        {
            GuildContributionMsg_31_30 msg = new GuildContributionMsg_31_30();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.contribution = msg.contribution;
            mode.DataUpdate(mode.UPDATE_CONTRIBUTION);
        }

        private void Fun_31_34(INetData data)
        {
            GuildMemberJoinMsg_31_34 msg = new GuildMemberJoinMsg_31_34();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            // Only a member list already cached for the player's own guild is extended; with none
            // cached, the joiners are dropped until the list is fetched again.
            var list = mode.GetGuildMembersList(MeVo.instance.guildId);
            if (list != null)
            {
                list.AddRange(msg.list);
                mode.SetGuildMembers(MeVo.instance.guildId, list);
            }
        }

        private void Fun_31_35(INetData data)
        {
            GuildMemberLeaveMsg_31_35 msg = new GuildMemberLeaveMsg_31_35();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            var list = mode.GetGuildMembersList(MeVo.instance.guildId);
            if (list != null)
            {
                // Removes the members whose id is in the leavers' list, then passes the same list
                // back through SetGuildMembers.
                list.RemoveAll(m => msg.list.Contains(m.id));
                mode.SetGuildMembers(MeVo.instance.guildId, list);
            }
        }

        private void Fun_31_36(INetData data)
        {
            GuildSkillInfoMsg_31_36 msg = new GuildSkillInfoMsg_31_36();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.guildSkills = msg.list;
            mode.DataUpdate(mode.UPDATE_GUILD_SKILL_INFO);
        }

        private void Fun_31_37(INetData data)
        {
            GuildLearnSkillMsg_31_37 msg = new GuildLearnSkillMsg_31_37();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (Succeeded(msg.code))
            {
                GuildMode mode = Singleton<GuildMode>.Instance;
                // The learned skill replaces its previous level in guildSkills, or is added when
                // that skill was not held. With [101, 201], skillId 201 and nextId 202 give [101,
                // 202]; skillId 301 with nextId 302 would append 302.
                int index = mode.guildSkills.IndexOf(msg.skillId);
                if (index < 0)
                {
                    mode.guildSkills.Add(msg.nextId);
                }
                else
                {
                    mode.guildSkills[index] = msg.nextId;
                }
                // LearnSkillId tells the UPDATE_GUILD_SKILL_LEARN listeners which id was just
                // learned.
                mode.LearnSkillId = msg.nextId;
                mode.DataUpdate(mode.UPDATE_GUILD_SKILL_LEARN);
            }
        }

        private void Fun_31_38(INetData data)
        {
            GuildDevotionInfoMsg_31_38 msg = new GuildDevotionInfoMsg_31_38();
            msg.read(data.GetMemoryStream());
            // The info answer (38) and the push (43) both go through SetDevotion, so either one
            // raises UPDATE_DEVOTION.
            SetDevotion(msg.devotion);
        }

        private void Fun_31_43(INetData data)
        {
            GuildUpdateDevotionMsg_31_43 msg = new GuildUpdateDevotionMsg_31_43();
            msg.read(data.GetMemoryStream());
            SetDevotion(msg.devotion);
        }

        private void Fun_31_39(INetData data)
        {
            GuildPrayInfoMsg_31_39 msg = new GuildPrayInfoMsg_31_39();
            msg.read(data.GetMemoryStream());
            GuildMode mode = Singleton<GuildMode>.Instance;
            // Both counts are replaced together before the single UPDATE_PRAY.
            mode.prayTimes = msg.prayTimes;
            mode.maxPrayTimes = msg.maxPrayTimes;
            mode.DataUpdate(mode.UPDATE_PRAY);
        }

        private void Fun_31_40(INetData data)
        {
            GuildPrayMsg_31_40 msg = new GuildPrayMsg_31_40();
            msg.read(data.GetMemoryStream());
            if (Succeeded(msg.code))
            {
                // The items are queued into the common new items alert, and addComplete is called
                // only after the whole list is in.
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.goods);
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            }
        }

        private void SetDevotion(uint devotion)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.Devotion = devotion;
            mode.DataUpdate(mode.UPDATE_DEVOTION);
        }

        private void Fun_31_41(INetData data)
        {
            GuildMailMsg_31_41 msg = new GuildMailMsg_31_41();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (Succeeded(msg.code))
            {
                // A sent mail updates the remaining send count and closes the mail window; the
                // waiting overlay above closes even when sending fails.
                SetMailNum(msg.remainTime);
                Singleton<GuildMailView>.Instance.CloseView();
            }
        }

        private void Fun_31_42(INetData data)
        {
            GuildSendMailTimeMsg_31_42 msg = new GuildSendMailTimeMsg_31_42();
            msg.read(data.GetMemoryStream());
            // Pushes the remaining mail count with no code check.
            SetMailNum(msg.remainTime);
        }

        private void SetMailNum(byte num)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.mailRemainNum = num;
            mode.DataUpdate(mode.UPDATE_Mail_Num);
        }
    }
}
