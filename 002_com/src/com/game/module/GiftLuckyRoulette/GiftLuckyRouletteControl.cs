/*
 * Client side of the lucky-roulette activity: it sends requests for the activity info, for one
 * draw and for ten draws, and handles the matching server replies. Replies update the shared
 * GiftLuckyRouletteMode, meaning its info list, its per-activity reward logs and its draw results,
 * and notify its listeners with 1001, 1002 or 1003. The ten-draw reply instead closes the waiting
 * view that its request opened and opens the reward view.
 */
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using com.game.vo;

namespace com.game.module.GiftLuckyRoulette
{
    public class GiftLuckyRouletteControl : BaseControl<GiftLuckyRouletteControl>
    {
        protected override void NetListener()
        {
            // Each command is bound to one handler, and the handler names match the module and
            // sub-command used when sending.
            AppNet.main.addCMD(((7458)).ToString(), Func_29_34);
            AppNet.main.addCMD(((7459)).ToString(), Func_29_35);
            AppNet.main.addCMD(((7460)).ToString(), Func_29_36);
            AppNet.main.addCMD(((7462)).ToString(), Func_29_38);
        }

        public void SendActivityInfo()
        {
            MemoryStream _tS1 = new MemoryStream();
            Module_29.write_29_34(_tS1);
            AppNet.gameNet.send(_tS1, 29, 34);
        }

        private void Func_29_34(INetData receiveData)
        {

            var msg = new GiftLuckyRouletteInfoMsg_29_34();
            msg.read(receiveData.GetMemoryStream());
            // The whole list is replaced, then sorted by ascending id.
            Singleton<GiftLuckyRouletteMode>.Instance.infoList = msg.info;
            Singleton<GiftLuckyRouletteMode>.Instance.infoList.Sort(InfoListSort);
            var temList = Singleton<GiftLuckyRouletteMode>.Instance.rewardLogDic;
            foreach (PCustomDataType.PLuckyRoulette it in msg.info)
            {
                // Each activity id gets an empty reward log list only once, so existing logs
                // survive repeated info replies.
                if (!temList.ContainsKey(it.id))
                {
                    temList.Add(it.id, new List<RouletteRewardLogVO>());
                }
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(1001, msg.info);
        }

        private int InfoListSort(PCustomDataType.PLuckyRoulette p1, PCustomDataType.PLuckyRoulette p2)
        {
            return (int)(p1.id - p2.id);
        }

        private void Func_29_35(INetData receiveData)
        {
            var msg = new GiftLuckyRouletteUpdateMsg_29_35();
            msg.read(receiveData.GetMemoryStream());
            var oldInfo = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            foreach (var it in msg.info)
            {
                // Only count and sum change, and only for entries already in the list; ids not
                // present are ignored, so an info reply must arrive first.
                for (int i = 0; i < oldInfo.Count; i++)
                {
                    if (it.id == oldInfo[i].id)
                    {
                        oldInfo[i].count = it.count;
                        oldInfo[i].sum = it.sum;
                    }
                }
            }
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(1002, null);
        }

        private void Func_29_36(INetData receiveData)
        {
            var msg = new GiftLuckyRouletteOpenMsg_29_36();
            msg.read(receiveData.GetMemoryStream());
            // A non-zero code shows the error and leaves the model untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Successful single draws accumulate in rewardList.
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Add(msg);
            Singleton<GiftLuckyRouletteMode>.Instance.DataUpdateWithParam(1003, msg);
        }

        /// <summary>
        /// 发送转盘抽奖
        /// </summary>
        public void SendOpenRoulette(uint actID)
        {
            MemoryStream _tS1 = new MemoryStream();
            // Requests one draw on the given activity; Func_29_36 handles the reply.
            Module_29.write_29_36(_tS1, actID);
            AppNet.gameNet.send(_tS1, 29, 36);
        }

        /// <summary>
        /// 抽奖十次返回
        /// </summary>
        /// <param name="receiveData"></param>
        private void Func_29_38(INetData receiveData)
        {
            var msg = new GiftLuckyRouletteOpenTenMsg_29_38();
            msg.read(receiveData.GetMemoryStream());
            // The waiting view is closed before the code check, so it also goes away on failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GiftLuckyRouletteRewardView>.Instance.OpenView(msg.goodsList);

        }

        /// <summary>
        /// 抽十次
        /// </summary>
        public void SendOpenTenRoulette(uint actID)
        {
            MemoryStream _tS1 = new MemoryStream();
            Module_29.write_29_38(_tS1, actID);
            AppNet.gameNet.send(_tS1, 29, 38);
            // The waiting view opened after sending stays up until Func_29_38 closes it.
            Singleton<WaitingView>.Instance.OpenView();
        }
    }

   
}
