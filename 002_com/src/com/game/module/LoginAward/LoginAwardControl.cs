/*
 * Registers the network handlers for the login-award module and passes each decoded answer on to
 * LoginAwardMode. One handler reads a GiftSignInfoMsg_29_3 and passes it to SetSignInfo. The other
 * closes the waiting view and shows the error for a nonzero result code; otherwise it reads the
 * goods list and passes it to SetMediaGift.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace com.game.module.LoginAward
{
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("7427", Fun_29_3);
            AppNet.main.addCMD("7442", Fun_29_18);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            Singleton<LoginAwardMode>.Instance.SetSignInfo(msg);
        }

        /// <summary>
        /// Answer to an activation code: a result code, then the goods it gave.
        /// </summary>
        private void Fun_29_18(INetData data)
        {
            MemoryStream msdata = data.GetMemoryStream();
            ushort code = proto_util.readUShort(msdata);
            // The waiting view is closed before the result check so it also goes away when the
            // code fails.
            Singleton<WaitingView>.Instance.CloseView();
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
                return;
            }
            List<PKeyValue> goods = new List<PKeyValue>();
            // Goods are read only after a zero code; on an error the stream is left unread.
            PKeyValue.readLoop(msdata, goods);
            Singleton<LoginAwardMode>.Instance.SetMediaGift(goods);
        }
    }
}
