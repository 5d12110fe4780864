/*
 * Handles the module 54 red packet messages. The public request methods write a payload into a
 * fresh stream and send it with their sub-id. The Fun_54_x handlers decode replies and server
 * pushes, pass them to RedPacketMode and drive RedPacketView and RedPacketRobView. A successful
 * send chains into reading the packet: its reply closes the send view and requests the new
 * packet's details, and that reply opens the rob view. A 60-second cooldown between successful
 * sends is tracked in timeTemp.
 */
using UnityEngine;
using com.net.interfaces;
using Proto;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.SystemData;

namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketControl : BaseControl<RedPacketControl>
    {
        protected override void NetListener()
        {
            // Each key is 54*256 plus the sub-id of its handler; for example, 13824 + 3 = 13827
            // for Fun_54_3.
            AppNet.main.addCMD("13824", Fun_54_0);
            AppNet.main.addCMD("13825", Fun_54_1);
            AppNet.main.addCMD("13826", Fun_54_2);
            AppNet.main.addCMD("13827", Fun_54_3);
            AppNet.main.addCMD("13828", Fun_54_4);
            AppNet.main.addCMD("13829", Fun_54_5);
            AppNet.main.addCMD("13830", Fun_54_6);
            AppNet.main.addCMD("13831", Fun_54_7);
            AppNet.main.addCMD("13832", Fun_54_8);
            AppNet.main.addCMD("13833", Fun_54_9);
            AppNet.main.addCMD("13834", Fun_54_10);
        }

        //红包钻石
        private void Fun_54_0(INetData data)
        {
            RedPacketMoneyMsg_54_0 msg = new RedPacketMoneyMsg_54_0();
            msg.read(data.GetMemoryStream());

            Singleton<RedPacketMode>.Instance.UpdateRedPacketMoney(msg.packetMoney);
        }


//玩家请求个人红包
        public void request1()
        {
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_1(ms);
            AppNet.gameNet.send(ms, 54, 1);
        }

        //个人红包信息
        private void Fun_54_1(INetData data)
        {
            RedPacketInfoMsg_54_1 msg = new RedPacketInfoMsg_54_1();
            msg.read(data.GetMemoryStream());

            Singleton<RedPacketMode>.Instance.UpdateMyRedPacketInfo(msg);
        }


        //玩家发红包
        public void request2(byte type, uint money, byte packetNum, string blessWords)
        {
            // Blocks a new send while the time since the last successful send is strictly between
            // 0 and 60 seconds. For a send at 1000 and a try at 1045, the message shows 1000 + 60
            // - 1045 = 15 seconds left. An elapsed time of 0 or less, or of 60 or more, lets the
            // request through.
            if (ServerTime.Instance.Timestamp - timeTemp < 60 && ServerTime.Instance.Timestamp - timeTemp > 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketControl_100"), (timeTemp + 60 - ServerTime.Instance.Timestamp).ToString()), MessageManager.ShowType.NORMAL);
                return;
            }


            MemoryStream ms = new MemoryStream();
            Module_54.write_54_2(ms, type, money, packetNum, blessWords);
            AppNet.gameNet.send(ms, 54, 2);
            
        }

        //发送创建红包请求回复
        private void Fun_54_2(INetData data)
        {
            RedPacketPresentPacketMsg_54_2 msg = new RedPacketPresentPacketMsg_54_2();
            msg.read(data.GetMemoryStream());

            // On failure no view closes and timeTemp is not updated, so a rejected send does not
            // start the cooldown.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            //创建红包回复成功

            Singleton<RedPacketView>.Instance.CloseView();

            // Requests the new packet's details. Fun_54_4 then stores them and opens
            // RedPacketRobView for this packet.
            request4(msg.packetId);

            // Starts the cooldown that request2 checks.
            timeTemp = ServerTime.Instance.Timestamp;

        }

        //通知红包
        private void Fun_54_3(INetData data)
        {
            RedPacketNewMsg_54_3 msg = new RedPacketNewMsg_54_3();
            msg.read(data.GetMemoryStream());


            // The push carries a list of packet ids, which go to the model as they are.
            Singleton<RedPacketMode>.Instance.UpdateRedPakectTipsList(msg.idList);
        }

        //玩家请求红包信息
        public void request4(uint packetId)
        {
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_4(ms, packetId);
            AppNet.gameNet.send(ms, 54, 4);
        }

        //红包信息
        private void Fun_54_4(INetData data)
        {
            RedPacketPacketInfoMsg_54_4 msg = new RedPacketPacketInfoMsg_54_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The model is updated before the rob view is opened with msg.packet.
            Singleton<RedPacketMode>.Instance.UpdateRedPacketDetails(msg);
            

            Singleton<RedPacketRobView>.Instance.OpenView(msg.packet);

            
        }

        /// <summary>
        /// Server timestamp of the last successful send. It is 0 until a send succeeds and is read
        /// only by request2's cooldown check.
        /// </summary>
        private int timeTemp;

        /// <summary>
        /// 玩家请求红包祝福语
        /// </summary>
        public void request5(uint packetId)
        {
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_5(ms, packetId);
            AppNet.gameNet.send(ms, 54, 5);
        }

        //获取红包祝福语
        private void Fun_54_5(INetData data)
        {
            RedPacketBlessWordsMsg_54_5 msg = new RedPacketBlessWordsMsg_54_5();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<RedPacketMode>.Instance.UpdateBlessWords(msg);
           
        }


//玩家请求红包领取情况
        public void request6(uint packetId, byte page = 1)
        {
            // page is written as given, and callers that omit it get page 1, as with request7 and
            // request8.
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_6(ms, packetId, page);
            AppNet.gameNet.send(ms, 54, 6);
        }

        //红包领取情况
        private void Fun_54_6(INetData data)
        {
            RedPacketShowRoleLuckMsg_54_6 msg = new RedPacketShowRoleLuckMsg_54_6();
            msg.read(data.GetMemoryStream());

            // Entries are sorted newest first before either the model or the rob view sees them.
            msg.list.Sort(SortFunc);

            Singleton<RedPacketMode>.Instance.UpdateEveryOneLucky(msg);

            Singleton<RedPacketRobView>.Instance.ShowEveryOneLucky(msg);


        }

        private int SortFunc(PCustomDataType.PRecvPacketRole a, PCustomDataType.PRecvPacketRole b)
        {
            // Sorts descending by time. For a.time = 100 and b.time = 200 it returns 200 - 100 =
            // 100, so the entry with time 200 comes first.
            return (int)b.time - (int)a.time;
        }

        //玩家请求最近发红包列表情况
        public void request7( byte page = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_7(ms, page);
            AppNet.gameNet.send(ms, 54, 7);
        }

        //玩家最近发红包列表情况
        private void Fun_54_7(INetData data)
        {
            RedPacketSendInfoMsg_54_7 msg = new RedPacketSendInfoMsg_54_7();
            msg.read(data.GetMemoryStream());

            Singleton<RedPacketMode>.Instance.UpdateSendRedPacketList(msg);

         

        }

        private int SortFunc2(PCustomDataType.PSendRedPacket a, PCustomDataType.PSendRedPacket b)
        {
            // Same newest-first comparison as SortFunc, for sent-packet entries.
            return (int)b.time - (int)a.time;
        }

        //玩家请求最近领取的红包情况
        public void request8( byte page = 1)
        {
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_8(ms, page);
            AppNet.gameNet.send(ms, 54, 8);
        }

        //玩家最近领取的红包情况
        private void Fun_54_8(INetData data)
        {
            RedPacketRecvInfoMsg_54_8 msg = new RedPacketRecvInfoMsg_54_8();
            msg.read(data.GetMemoryStream());

            Singleton<RedPacketMode>.Instance.UpdateRecvRedPacketList(msg);
        }

        private int SortFunc1(PCustomDataType.PRecvRedPacket a, PCustomDataType.PRecvRedPacket b)
        {
            // Same newest-first comparison as SortFunc, for received-packet entries.
            return (int)b.time - (int)a.time;
        }

        /// <summary>
        /// 玩家请求抢红包
        /// </summary>
        public void request9(uint packetId)
        {
            MemoryStream ms = new MemoryStream();
            Module_54.write_54_9(ms, packetId);
            AppNet.gameNet.send(ms, 54, 9);
        }


        //玩家请求抢红包回复
        private void Fun_54_9(INetData data)
        {
            RedPacketGrabMsg_54_9 msg = new RedPacketGrabMsg_54_9();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0) 
            {
                // Code 5406 is treated like a finished grab worth 0 diamonds: the model records
                // the packet as done and the scale animation still plays, with no error popup. Any
                // other nonzero code only shows its error. A success takes the same two steps, but
                // with the diamonds actually received.
                if (msg.code == 5406)
                {
                    Singleton<RedPacketMode>.Instance.RobOver(msg.packetId, 0);
                    Singleton<RedPacketRobView>.Instance.ShowTweenScale();
                }
                else
                {
                    ErrorCodeManager.ShowError(msg.code);
                }
             
                return;
            }


            //成功抢到红包
            Singleton<RedPacketMode>.Instance.RobOver(msg.packetId, msg.receiveDiam);
            //动画
            Singleton<RedPacketRobView>.Instance.ShowTweenScale();

            
        }

        //成功抢别人红包的广播
        private void Fun_54_10(INetData data)
        {
            RedPacketNotifyGrabedMsg_54_10 msg = new RedPacketNotifyGrabedMsg_54_10();
            msg.read(data.GetMemoryStream());

            // The broadcast carries the grabber's name, shown in [ff7616] color markup inside the
            // localized message.
            MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketControl_200"), (string.Format("[ff7616]{0}[-]", msg.name))), MessageManager.ShowType.NORMAL);
        }



    }
}
