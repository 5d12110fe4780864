/*
 * Registers handlers for four server message codes. Each handler decodes its payload from the
 * message's memory stream into a message object, then passes the fields to the shared GuardMode
 * singleton. The teammate-list and attribute handlers check a result code first: zero updates
 * state, and any other value shows an error instead. The list handler also clears GuardMode's
 * bApplying flag whatever the outcome.
 */
using UnityEngine;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game;
using Proto;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardControl : BaseControl<GuardControl>
    {
        public GuardControl()
        {
        }

        /// <summary>
        /// Each code string is bound to one handler, which runs when a message with that code
        /// arrives.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("2081",     Fun_8_33);   //安天城圣宗信息
            AppNet.main.addCMD("2082",     Fun_8_34);   //安天城圣宗队员列表
            AppNet.main.addCMD("2083",     Fun_8_35);   //同步队员属性
            AppNet.main.addCMD("2084",     Fun_8_36);   //圣宗波数信息
        }

        /** 圣宗信息  */
        void Fun_8_33(INetData data)
        {
            DungeonDefendGuildInfoMsg_8_33 vo = new DungeonDefendGuildInfoMsg_8_33();
            vo.read(data.GetMemoryStream());
            Singleton<GuardMode>.Instance.UpdateGuardCopyInfo(vo.totalTimes, vo.useTimes);
        }

        /** 安天城队员列表  */
        void Fun_8_34(INetData data)
        {
            DungeonDefendGuildTeammateListMsg_8_34 vo = new DungeonDefendGuildTeammateListMsg_8_34();
            vo.read(data.GetMemoryStream());
            if (vo.code == 0)
            {
                Singleton<GuardMode>.Instance.UpdateGuardTeammateInfo(vo.page, vo.pageSum, vo.list);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(vo.code);
            }
            // This runs after both branches, so a failed reply leaves the flag cleared just as a
            // successful one does.
            Singleton<GuardMode>.Instance.bApplying = false;
        }

        /** 队员属性  */
        void Fun_8_35(INetData data)
        {
            DungeonDefendGuildEnterMsg_8_35 vo = new DungeonDefendGuildEnterMsg_8_35();
            vo.read(data.GetMemoryStream());
            if (vo.code == 0)
            {
                Singleton<GuardMode>.Instance.UpdateTeammateAttr(vo.list);
            } else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(vo.code);
            }
        }

        void Fun_8_36(INetData data)
        {
            DungeonWaveMsg_8_36 vo = new DungeonWaveMsg_8_36();
            vo.read(data.GetMemoryStream());
            // Passes the current wave and the total wave count as received.
            Singleton<GuardMode>.Instance.UpdateWaveInfo(vo.wave, vo.waveSum);
        }
    }
}
