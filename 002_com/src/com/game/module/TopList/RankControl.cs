/*
 * Routes the rank messages. The rank page reply first closes the waiting view, whether or not it
 * failed, and on success gives the page to TopListView. The open-server activity message sets
 * RankMode's countdown and shows the activity only when isShow is 1.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.TopList
{
    public class RankControl : BaseControl<RankControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("5121", Fun_20_1);
            AppNet.main.addCMD("5122", Fun_20_2);
        }

        private void Fun_20_1(INetData data)
        {
            RankInfoMsg_20_1 msg = new RankInfoMsg_20_1();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TopListView>.Instance.UpdateRank(msg);
        }

        private void Fun_20_2(INetData data)
        {
            RankOpenServerActivityMsg_20_2 msg = new RankOpenServerActivityMsg_20_2();
            msg.read(data.GetMemoryStream());
            Singleton<RankMode>.Instance.SetOpenServerActivity(msg.countdownTime, msg.isShow == 1);
        }
    }
}
