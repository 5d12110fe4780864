/*
 * Network glue for the resource rob feature. Requests for module 80 (info, draw, finish) are sent
 * from here, and the info and draw replies are handled here. Info and draw show a waiting view,
 * which each reply handler closes before passing the data to ResourceFightMode. Draw stores the
 * draw type in the mode before sending, so the reply can tell which kind of draw it belongs to.
 */
using com.game;
using com.game.module;
using com.game.module.test;
using com.game.Public.Message;
using com.u3d.bases.debug;
using com.net;
using System.IO;
using com.net.interfaces;
using Assets.Scripts.com.game.module.ResourceFight;
using Proto;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.ResourceFight
{
    class ResourceFightControl : BaseControl<ResourceFightControl>
    {
        protected override void NetListener()
        {
            // The command keys match module 80 commands 1 and 2 packed as 80 × 256 + cmd; for
            // example, 80 × 256 + 1 = 20481.
            AppNet.main.addCMD("20481", Fun_80_1);
            AppNet.main.addCMD("20482", Fun_80_2);
        }

        //资源抢夺信息返回
        void Fun_80_1(INetData receiveData)
        {
            // Stores the first rob entry in the mode, then opens the view only if it is closed. A
            // repeated info reply refreshes the open view through the mode's update.
            Singleton<WaitingView>.Instance.CloseView();
            ResourceRobInfoMsg_80_1 infoMsg = new ResourceRobInfoMsg_80_1();
            infoMsg.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.UpdateInfo(infoMsg.list);
            if (!Singleton<ResourceFightView>.Instance.IsOpened)
                Singleton<ResourceFightView>.Instance.OpenView();
        }

        void Fun_80_2(INetData receiveData)
        {
            // Code 0 stores the reward list and the remaining draw count. Any other code shows an
            // error message and leaves the mode unchanged.
            Singleton<WaitingView>.Instance.CloseView();
            ResourceRobDrawMsg_80_2 drawMsg = new ResourceRobDrawMsg_80_2();
            drawMsg.read(receiveData.GetMemoryStream());
            if(drawMsg.code == 0)
                Singleton<ResourceFightMode>.Instance.UpdateDraw(drawMsg.reward, drawMsg.count);
            else
                ErrorCodeManager.ShowError(drawMsg.code);
        }

        #region 发送
        //请求资源抢夺信息
        internal void GetInfo()
        {
            // The info request has an empty body.
            Singleton<WaitingView>.Instance.OpenView();
            var ms = new MemoryStream();
            AppNet.gameNet.send(ms,80,1);
        }

        //请求抽奖
        internal void Draw(byte id, ResourceFightMode.DrawType type)
        {
            Singleton<WaitingView>.Instance.OpenView();
            // Set before sending so that UpdateDraw, running on the reply, knows whether to clear
            // the collected resources.
            Singleton<ResourceFightMode>.Instance.drawType = type;
            var ms = new MemoryStream();
            Module_80.write_80_2(ms, id, (byte)type);
            AppNet.gameNet.send(ms, 80, 2);
        }

        //抢夺结束
        public void DrawOver()
        {
            // Tells the server the rob is over. No waiting view is opened and no reply is
            // registered here.
            var ms = new MemoryStream();
            AppNet.gameNet.send(ms, 80, 3);
        }
        #endregion
    }
}
