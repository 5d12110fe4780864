/*
 * Sends and receives the power star messages of module 57. Each public method writes a request
 * with Module_57 and sends it as module 57 with sub-id 1 to 4. NetListener registers the four
 * replies under keys 14593–14596, which equal 57×256 plus 1 to 4. Reply handlers read the message,
 * store it or copy its fields into PowerStarMode.info, and raise DataUpdate with the matching
 * code. The info reply must arrive before any hit, refresh or buy reply, since those handlers
 * write into the stored info object.
 */
using System.IO;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.net;
using Proto;
using com.net.interfaces;

namespace com.game.module.PowerStar
{
    //====================================
    //能量星阵
    //====================================
    public class PowerStarControl : BaseControl<PowerStarControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("14593", Fun_57_1);
            AppNet.main.addCMD("14594", Fun_57_2);
            AppNet.main.addCMD("14595", Func_57_3);
            AppNet.main.addCMD("14596", Func_57_4);
        }

        //======================获取能量星阵信息===============
        private void Fun_57_1(INetData data)
        {
            PowerStarInfoMsg_57_1 msg = new PowerStarInfoMsg_57_1();
            msg.read(data.GetMemoryStream());
            Singleton<PowerStarMode>.Instance.info = msg;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_INFO);
        }
        //获取信息
        public void GetInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_57.write_57_1(ms);
            AppNet.gameNet.send(ms, 57, 1);
        }

        //======================点击星==========================
        private void Fun_57_2(INetData data)
        {
            PowerStarHitMsg_57_2 msg = new PowerStarHitMsg_57_2();
            msg.read(data.GetMemoryStream());
            // Closes the waiting view opened by StarHit before checking the code, so it closes on
            // success and error alike. On a non-zero code the model is left unchanged.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only these four fields are copied; the rest of info stays as last received.
            Singleton<PowerStarMode>.Instance.info.remTimes = msg.remTimes;
            Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
            Singleton<PowerStarMode>.Instance.info.recoList = msg.recoList;
            Singleton<PowerStarMode>.Instance.info.recoIndex = msg.recoIndex;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_HIT);
        }
        //点击
        public void StarHit(int id)
        {
            MemoryStream ms = new MemoryStream();
            // The id is sent as a ushort, so it must lie between 0 and 65535.
            Module_57.write_57_2(ms, (ushort)id);
            AppNet.gameNet.send(ms, 57, 2);
            Singleton<WaitingView>.Instance.OpenView();
        }

        //====================刷新==========================
        private void Func_57_3(INetData data)
        {
            PowerStarUpdateMsg_57_3 msg = new PowerStarUpdateMsg_57_3();
            msg.read(data.GetMemoryStream());
            // Closes the waiting view opened in Refresh, in the same pairing as the hit reply.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerStarMode>.Instance.info.updateTimes = msg.updateTimes;
            Singleton<PowerStarMode>.Instance.info.showList = msg.showList;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_REFRESH);
        }
        //刷新
        public void Refresh()
        {
            MemoryStream ms = new MemoryStream();
            Module_57.write_57_3(ms);
            AppNet.gameNet.send(ms, 57, 3);
            Singleton<WaitingView>.Instance.OpenView();
        }

        private void Func_57_4(INetData data)
        {
            PowerStarBuyMsg_57_4 msg = new PowerStarBuyMsg_57_4();
            msg.read(data.GetMemoryStream());
            // No waiting view is involved in buying, and BuyStarMap does not open one.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerStarMode>.Instance.info.remBuyTimes = msg.remBuyTimes;
            Singleton<PowerStarMode>.Instance.DataUpdate(PowerStarMode.UPDATE_BUY);
        }

        public void BuyStarMap()
        {
            MemoryStream ms = new MemoryStream();
            Module_57.write_57_4(ms);
            AppNet.gameNet.send(ms, 57, 4);
        }
    }
}
