/*
 * Sends mark requests for protocol module 14 and handles the matching replies. Each public request
 * method uses Module_14 to serialize its arguments into a new stream, then sends it with the
 * module and sub-id. NetListener binds one handler per reply command on main. Each handler reads
 * its message type and passes the result to the MarkMode singleton, which stores it and notifies
 * listeners. Failed replies show their code through ErrorCodeManager instead of touching MarkMode.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using System.IO;
using Proto;
using PCustomDataType;
using com.game.consts;
using com.game.utils;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    using static global::com.game.AppNet;
    class MarkControl : BaseControl<MarkControl>
    {
        protected override void NetListener()
        {
            // The 14_18 handler has no request method in this class; it only updates MarkMode when
            // its message arrives.
            main.addCMD("3597", Fun_14_13);
            main.addCMD("3598", Fun_14_14);
            main.addCMD("3599", Fun_14_15);
            main.addCMD("3600", Fun_14_16);
            main.addCMD("3601", Fun_14_17);
            main.addCMD("3602", Fun_14_18);
            main.addCMD("3614", Fun_14_30);
        }

        /// <summary>
        /// id defaults to 0 when the caller passes none; the reply is handled by Fun_14_13.
        /// </summary>
        public void request13(uint id = 0)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_13(stream, id);
            gameNet.send(stream, 14, 13);
        }

        private void Fun_14_13(INetData data)
        {
            SmeltMarksMsg_14_13 msg = new SmeltMarksMsg_14_13();
            msg.read(data.GetMemoryStream());
            // Replaces the whole unembedded mark list, remaining time and price from this reply.
            Singleton<MarkMode>.Instance.updateMarksInfo(msg);
        }

        public void request14(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_14(stream, id);
            gameNet.send(stream, 14, 14);
        }

        private void Fun_14_14(INetData data)
        {
            SmeltCallMarkMsg_14_14 msg = new SmeltCallMarkMsg_14_14();
            msg.read(data.GetMemoryStream());
            // The waiting view closes before the code check, so it closes on success and on error
            // alike.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<MarkMode>.Instance.summomMarkSucced(msg.id,msg.markId,msg.remainTime,msg.price);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                // On failure the MarkView update callback is cleared; success leaves it in place.
                Singleton<MarkView>.Instance.updateCallback = null;
            }
        }

        public void ReqSmeltCallMarkTen(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_30(stream, id);
            gameNet.send(stream, 14, 30);
        }

        private void Fun_14_30(INetData data)
        {
            SmeltCallMarkTenMsg_14_30 msg = new SmeltCallMarkTenMsg_14_30();
            msg.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<MarkMode>.Instance.summomMarkSucced(msg.id, msg.markId, msg.remainTime, msg.price);
                // Besides the same state update as a single summon, shows a message built from
                // msg.time and msg.markSoul between two localized words.
                MessageManager.Show(LanguageManager.GetWord("MarkControl_100") + msg.time + LanguageManager.GetWord("MarkControl_200") + msg.markSoul);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<MarkView>.Instance.updateCallback = null;
            }
        }

        public void request15(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_15(stream, id);
            gameNet.send(stream, 14, 15);
        }

        private void Fun_14_15(INetData data)
        {
            SmeltRecycleMarkMsg_14_15 msg = new SmeltRecycleMarkMsg_14_15();
            msg.read(data.GetMemoryStream());
            // As with summons, the waiting view closes whatever the reply code.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if(msg.code == 0)
            {
                Singleton<MarkMode>.Instance.recycleMarkSucced(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// pos is written as a single byte alongside the mark id.
        /// </summary>
        public void request16(uint id,byte pos)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_16(stream, id,pos);
            gameNet.send(stream, 14, 16);
        }

        private void Fun_14_16(INetData data)
        {
            SmeltInlayMarkMsg_14_16 msg = new SmeltInlayMarkMsg_14_16();
            msg.read(data.GetMemoryStream());
            // Unlike the summon and recycle handlers, inlay and upgrade replies do not close the
            // waiting view here.
            if (msg.code == 0)
            {
                Singleton<MarkMode>.Instance.embedSucced(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void request17(uint id,byte pos)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_17(stream, id, pos);
            gameNet.send(stream, 14, 17);
        }

        private void Fun_14_17(INetData data)
        {
            SmeltUpgradeMarkMsg_14_17 msg = new SmeltUpgradeMarkMsg_14_17();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Reads no message field; MarkMode only notifies listeners with the list update
                // code.
                Singleton<MarkMode>.Instance.markUpSucced();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_14_18(INetData data)
        {
            SmeltSoulMsg_14_18 msg = new SmeltSoulMsg_14_18();
            msg.read(data.GetMemoryStream());
            // Stores the received soul amount, which MarkMode exposes as wakan and announces with
            // code 18.
            Singleton<MarkMode>.Instance.setWakanValue(msg.soul);
        }
    }
}
