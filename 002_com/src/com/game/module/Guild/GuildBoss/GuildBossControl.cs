/*
 * Handles network traffic for the guild boss module. NetListener binds six command strings to
 * handlers, and each handler reads one message type from the stream. Those handlers pass boss
 * info, rankings and remaining time to GuildBossMode, show rewards or end tips in their views, and
 * report errors from open requests. The request methods write a module 31 message body and send it
 * with its sub-id, and the rank request is rate limited.
 */
using Proto;
using System.IO;
using com.game.module.test;
using com.net.interfaces;
using UnityEngine;
using com.game;
using com.game.Public.Message;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossControl : BaseControl<GuildBossControl>
    {
        /// <summary>
        /// Time.time of the last rank request that was sent, used for the 60-second cooldown.
        /// </summary>
        float rankCdTime = 0f;

        public GuildBossControl()
        {
        }

        protected override void NetListener()
        {
            // Each command string is bound to the handler whose name matches the message type it
            // reads.
            AppNet.main.addCMD("7963", Fun_31_27);
            AppNet.main.addCMD("7964", Fun_31_28);
            AppNet.main.addCMD("7965", Fun_31_29);
            AppNet.main.addCMD("7967", Fun_31_31);
            AppNet.main.addCMD("7968", Fun_31_32);
            AppNet.main.addCMD("7969", Fun_31_33);
        }

        private void Fun_31_27(INetData data)
        {
            GuildBossInfoMsg_31_27 msg = new GuildBossInfoMsg_31_27();
            msg.read(data.GetMemoryStream());
            // Stores the info in the mode, where views such as GuildBossItem and
            // GuildBossEnterView read it by sequence id.
            Singleton<GuildBossMode>.Instance.UpdateBossInfo(msg);
        }

        private void Fun_31_28(INetData data)
        {
            GuildBossRankInfoMsg_31_28 msg = new GuildBossRankInfoMsg_31_28();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossMode>.Instance.UpdateBossRank(msg);
        }

        private void Fun_31_29(INetData data)
        {
            GuildBossOpenMsg_31_29 msg = new GuildBossOpenMsg_31_29();
            msg.read(data.GetMemoryStream());
            // A zero code needs no client action here; any other code is shown through
            // ErrorCodeManager.
            if (msg.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_31_31(INetData data)
        {
            GuildBossRewardMsg_31_31 msg = new GuildBossRewardMsg_31_31();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBossRewardView>.Instance.OpenView(msg);
        }

        private void Fun_31_33(INetData data)
        {
            GuildBossLoopAndTimeMsg_31_33 msg = new GuildBossLoopAndTimeMsg_31_33();
            msg.read(data.GetMemoryStream());
            // Passes the rest time and loop count to the mode as sent.
            Singleton<GuildBossMode>.Instance.UpdateRestTime(msg.restTime, msg.loop);
        }

        private void Fun_31_32(INetData data)
        {
            GuildBossEndTypeMsg_31_32 msg = new GuildBossEndTypeMsg_31_32();
            msg.read(data.GetMemoryStream());
            // Tells the tips view how the fight ended, using the type sent by the server.
            Singleton<GuildBossTipsView>.Instance.Over(msg.type);
        }

        /// <summary>
        /// 请求军团首领信息
        /// </summary>
        public void RequestGuildBossInfo()
        {
            // Module 31 writes the request body into this stream, and send tags it with module 31,
            // sub-id 27.
            MemoryStream tempStream = new MemoryStream();
            Module_31.write_31_27(tempStream);
            AppNet.gameNet.send(tempStream, 31, 27);
        }

        /// <summary>
        /// 请求军团首领排名
        /// </summary>
        public void RequestGuildBossRank(byte seqId)
        {
            // The cooldown applies only when a cached ranking already matches the mode's current
            // bossSeq. If it belongs to another sequence, or none exists, the request goes out at
            // once.
            if (Singleton<GuildBossMode>.Instance.bossRank != null && Singleton<GuildBossMode>.Instance.bossRank.seqId == Singleton<GuildBossMode>.Instance.bossSeq)
            {
                // Example: a send at 100 s followed by a call at 130 s is skipped; a call at 161 s
                // is sent and restarts the timer.
                if (Time.time - rankCdTime < 60)
                    return;
            }
            rankCdTime = Time.time;
            MemoryStream tempStream = new MemoryStream();
            Module_31.write_31_28(tempStream, seqId);
            AppNet.gameNet.send(tempStream, 31, 28);
        }

        /// <summary>
        /// 请求开启军团首领
        /// </summary>
        public void GuildBossOpen(byte seqId)
        {
            // The reply arrives in Fun_31_29, which shows an error for a non-zero code.
            MemoryStream tempStream = new MemoryStream();
            Module_31.write_31_29(tempStream, seqId);
            AppNet.gameNet.send(tempStream, 31, 29);
        }
    }
}
