/*
 * Routes network traffic for trump marks between the server and TrumpMarkMode. NetListener
 * registers seven reply handlers under string command keys. Each handler reads its message from
 * the packet stream and passes the result to the TrumpMarkMode singleton, which raises the update
 * codes the view listens for. The public request methods each write an id, and sometimes a hole
 * position, with a Module_38 writer and send it through AppNet.gameNet with a module/sub-id pair.
 * For replies that carry a result code, only a zero code reaches the model; any other code is
 * shown as an error.
 */
namespace Com.Game.Module.Trump
{
    using com.game;
    using com.game.manager;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.module.test;
    using com.game.utils;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;

    internal class TrumpMarkControl : BaseControl<TrumpMarkControl>
    {
        public TrumpMarkControl()
        {
        }

        /// <summary>
        /// Mark info reply: hands the remaining count and price to the model. It carries no result
        /// code, so nothing is checked.
        /// </summary>
        private void Fun_38_27(INetData data)
        {
            TrumpMarksInfoMsg_38_27 _27 = new TrumpMarksInfoMsg_38_27();
            _27.read(data.GetMemoryStream());
            Singleton<TrumpMarkMode>.Instance.updateMarksInfo(_27);
        }

        /// <summary>
        /// Single-summon reply. The waiting overlay opened by the view's summon button is closed
        /// before the code check, so it goes away on both success and error.
        /// </summary>
        private void Fun_38_28(INetData data)
        {
            TrumpCallMarkMsg_38_28 _28 = new TrumpCallMarkMsg_38_28();
            _28.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (_28.code != 0)
            {
                ErrorCodeManager.ShowError(_28.code);
            }
            else
            {
                Singleton<TrumpMarkMode>.Instance.summomMarkSucced(_28.id, _28.markId);
            }
        }

        /// <summary>
        /// Recycle reply: closes the overlay opened in TrumpMarkView.RecycleMark, then clears the
        /// called mark in the model on success.
        /// </summary>
        private void Fun_38_29(INetData data)
        {
            TrumpRecycleMarkMsg_38_29 _29 = new TrumpRecycleMarkMsg_38_29();
            _29.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (_29.code != 0)
            {
                ErrorCodeManager.ShowError(_29.code);
            }
            else
            {
                Singleton<TrumpMarkMode>.Instance.recycleMarkSucced(_29);
            }
        }

        /// <summary>
        /// Inlay reply. No overlay is closed here because the view's replace path never opens one.
        /// </summary>
        private void Fun_38_30(INetData data)
        {
            TrumpInlayMarkMsg_38_30 _30 = new TrumpInlayMarkMsg_38_30();
            _30.read(data.GetMemoryStream());
            if (_30.code != 0)
            {
                ErrorCodeManager.ShowError(_30.code);
            }
            else
            {
                Singleton<TrumpMarkMode>.Instance.embedSucced(_30);
            }
        }

        /// <summary>
        /// Upgrade reply: on success only a full refresh is raised. The new level is read back from
        /// the trump data when the view redraws.
        /// </summary>
        private void Fun_38_31(INetData data)
        {
            TrumpUpgradeMarkMsg_38_31 _31 = new TrumpUpgradeMarkMsg_38_31();
            _31.read(data.GetMemoryStream());
            if (_31.code != 0)
            {
                ErrorCodeManager.ShowError(_31.code);
            }
            else
            {
                Singleton<TrumpMarkMode>.Instance.markUpSucced();
            }
        }

        /// <summary>
        /// Pushes the server's soul value into the model as the new wakan total, which raises
        /// UPDATE_WAKAN.
        /// </summary>
        private void Fun_38_32(INetData data)
        {
            TrumpSoulMsg_38_32 _32 = new TrumpSoulMsg_38_32();
            _32.read(data.GetMemoryStream());
            Singleton<TrumpMarkMode>.Instance.setWakanValue(_32.soul);
        }

        /// <summary>
        /// Ten-summon reply. On success it updates the model the same way as a single summon with
        /// the returned mark id. It then shows a message built from two localized fragments, the
        /// reply's time and its markSoul.
        /// </summary>
        private void Fun_38_33(INetData data)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            TrumpCallMarkTenMsg_38_33 _33 = new TrumpCallMarkTenMsg_38_33();
            _33.read(data.GetMemoryStream());
            if (_33.code != 0)
            {
                ErrorCodeManager.ShowError(_33.code);
            }
            else
            {
                Singleton<TrumpMarkMode>.Instance.summomMarkSucced(_33.id, _33.markId);
                MessageManager.Show(LanguageManager.GetWord("TrumpMarkControl_100") + _33.time + LanguageManager.GetWord("TrumpMarkControl_200") + _33.markSoul, MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Each string key maps to exactly one handler, so every reply type is routed to one
        /// method.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("9755", new NetMsgCallback(this.Fun_38_27));
            AppNet.main.addCMD("9756", new NetMsgCallback(this.Fun_38_28));
            AppNet.main.addCMD("9757", new NetMsgCallback(this.Fun_38_29));
            AppNet.main.addCMD("9758", new NetMsgCallback(this.Fun_38_30));
            AppNet.main.addCMD("9759", new NetMsgCallback(this.Fun_38_31));
            AppNet.main.addCMD("9760", new NetMsgCallback(this.Fun_38_32));
            AppNet.main.addCMD("9761", new NetMsgCallback(this.Fun_38_33));
        }

        /// <summary>
        /// Each request builds a fresh stream. 0x26 and 0x1d are 38 and 29 in decimal, matching
        /// write_38_29. The other senders follow the same pairing: 30, 0x1c (28), 0x21 (33) and
        /// 0x1f (31).
        /// </summary>
        public void RecycleMark(uint id)
        {
            MemoryStream o = new MemoryStream();
            Module_38.write_38_29(o, id);
            AppNet.gameNet.send(o, 0x26, 0x1d);
        }

        /// <summary>
        /// pos is the 1-based hole index that the view parses from the slot's object name.
        /// </summary>
        public void ReplaceMark(uint id, byte pos)
        {
            MemoryStream o = new MemoryStream();
            Module_38.write_38_30(o, id, pos);
            AppNet.gameNet.send(o, 0x26, 30);
        }

        public void request28(uint id)
        {
            MemoryStream o = new MemoryStream();
            Module_38.write_38_28(o, id);
            AppNet.gameNet.send(o, 0x26, 0x1c);
        }

        public void request33(uint id)
        {
            MemoryStream o = new MemoryStream();
            Module_38.write_38_33(o, id);
            AppNet.gameNet.send(o, 0x26, 0x21);
        }

        public void UpMark(uint id, byte pos)
        {
            MemoryStream o = new MemoryStream();
            Module_38.write_38_31(o, id, pos);
            AppNet.gameNet.send(o, 0x26, 0x1f);
        }
    }
}
