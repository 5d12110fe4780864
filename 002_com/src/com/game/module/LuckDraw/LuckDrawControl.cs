/*
 * Receives the server's lucky-draw replies for module 33 and hands them to LuckDrawMode: info
 * (33_1), a draw (33_2), soul-chest info (33_3), a soul-chest purchase (33_4) and the rank (33_5).
 * Both kinds of draw end in DrawResult. DrawResult shows the reward and then asks for 33_1 again,
 * so the model's cooldowns are reset by a fresh Fun_33_1 rather than edited here.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.LuckDraw
{
    public class LuckDrawControl : BaseControl<LuckDrawControl>
    {
        protected override void NetListener()
        {
            // Each key is module*256 + command: 33*256 + 1 = 8449, up to 33*256 + 5 = 8453. These
            // match the (33, n) requests that LuckDrawMode sends.
            AppNet.main.addCMD("8449", Fun_33_1);
            AppNet.main.addCMD("8450", Fun_33_2);
            AppNet.main.addCMD("8451", Fun_33_3);
            AppNet.main.addCMD("8452", Fun_33_4);
            AppNet.main.addCMD("8453", Fun_33_5);
        }

        private void Fun_33_1(INetData data)
        {
            ChoujiangInfoMsg_33_1 msg = new ChoujiangInfoMsg_33_1();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.SetInfo(msg);
        }

        private void Fun_33_2(INetData data)
        {
            ChoujiangDoMsg_33_2 msg = new ChoujiangDoMsg_33_2();
            msg.read(data.GetMemoryStream());
            DrawResult(msg.code, msg.reward);
        }

        private void Fun_33_3(INetData data)
        {
            ChoujiangSoulChestInfoMsg_33_3 msg = new ChoujiangSoulChestInfoMsg_33_3();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.SetHunXiaInfo(msg);
        }

        private void Fun_33_4(INetData data)
        {
            ChoujiangSoulChestMsg_33_4 msg = new ChoujiangSoulChestMsg_33_4();
            msg.read(data.GetMemoryStream());
            DrawResult(msg.code, msg.reward);
        }

        private void Fun_33_5(INetData data)
        {
            ChoujiangRankMsg_33_5 msg = new ChoujiangRankMsg_33_5();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.SetRank(msg);
        }

        /// <summary>
        /// Shows what a draw gave and asks again for the free draws and cooldowns it used up.
        /// </summary>
        private void DrawResult(ushort code, List<PGift> reward)
        {
            // A nonzero code is a failed draw: only the error is shown, no reward view opens and
            // no info is asked for again.
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
                return;
            }
            LuckDrawMode mode = Singleton<LuckDrawMode>.Instance;
            Singleton<HunXiaRewardView>.Instance.OpenView(reward);
            mode.StartTips();
            mode.DataUpdate(mode.UPDATE_ZHENBAOQUAN);
        }
    }
}
