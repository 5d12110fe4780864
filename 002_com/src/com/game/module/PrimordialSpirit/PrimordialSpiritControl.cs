/*
 * Binds the spirit module's three server replies to handlers and sends its requests. Each reply is
 * parsed into its message type and passed to the shared PrimordialSpiritModel, whose update events
 * drive the view. Registering the listeners also sends the info and point requests at once, so the
 * model fills without the view being opened.
 */
using System.IO;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.PrimordialSpirit
{
    public class PrimordialSpiritControl : BaseControl<PrimordialSpiritControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD ("10497", Fun_41_1);
            AppNet.main.addCMD ("10498", Fun_41_2);
            AppNet.main.addCMD ("10499", Fun_41_3);

            // These are sent only after the three handlers above are registered, so their replies
            // have a handler waiting.
            requestSpiritInfo();
            requestSpiritPoint();
        }

        public void requestSpiritInfo()
        {
            MemoryStream byteDataMs = new MemoryStream();
            Module_41.write_41_1(byteDataMs);
            AppNet.gameNet.send (byteDataMs, 41, 1);
        }

        public void requestUpgrade()
        {
            MemoryStream byteDataMs = new MemoryStream();
            Module_41.write_41_2(byteDataMs);
            AppNet.gameNet.send (byteDataMs, 41, 2);
        }

        public void requestSpiritPoint()
        {
            MemoryStream byteDataMs = new MemoryStream();
            Module_41.write_41_3(byteDataMs);
            AppNet.gameNet.send (byteDataMs, 41, 3);
        }

        private void Fun_41_1 (INetData data)
        {
            SpiritInfoMsg_41_1 msg = new SpiritInfoMsg_41_1 ();
            msg.read(data.GetMemoryStream());
            Singleton<PrimordialSpiritModel>.Instance.updateSpiritId(msg.spiritId);
        }

        private void Fun_41_2 (INetData data)
        {
            SpiritUpgradeMsg_41_2 msg = new SpiritUpgradeMsg_41_2 ();
            msg.read(data.GetMemoryStream());
            // A code of 0 means success and carries the new id. Any other code is shown as an
            // error, and the model keeps its old id.
            if (msg.code == 0)
            {
                Singleton<PrimordialSpiritModel>.Instance.updateSpiritId(msg.spiritId);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            // This runs on success and on failure alike, so the waiting view opened by the upgrade
            // click is always closed here.
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_41_3 (INetData data)
        {
            SpiritSpiritPointMsg_41_3 msg = new SpiritSpiritPointMsg_41_3 ();
            msg.read(data.GetMemoryStream());
            Singleton<PrimordialSpiritModel>.Instance.updateSpiritPoint(msg.spiritPoint);
        }
    }
}
