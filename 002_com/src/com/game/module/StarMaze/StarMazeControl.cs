/*
 * Network side of the star maze: registers handlers for module 74 replies and sends module 74
 * requests built by Module_74. Requests for maze info, exchange, exchange list and refresh open
 * WaitingView, and each of their handlers closes it first, before any code check. Results flow
 * into StarMazeMode: the exchange list is stored and announced, and maze info is forwarded. Pass
 * and in-activity pushes set CanEnter and ShowTips, and entering arms the mode's map-change
 * listener. Nonzero reply codes go to ErrorCodeManager.
 */
using System.IO;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using Proto;

using com.game.module.test;

using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.module.map;
using Com.Game.Module.CommonNewItemsAlert;
//------------------------------------------------------------------
// DESC                              摘星迷宫
//------------------------------------------------------------------
namespace com.game.module.StarMaze
{
    public class StarMazeControl : BaseControl<StarMazeControl>
    {
        public StarMazeControl()
        {

        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("18945", Fun_74_1);
            AppNet.main.addCMD("18946", Fun_74_2);
            AppNet.main.addCMD("18947", Fun_74_3);
            AppNet.main.addCMD("18948", Fun_74_4);
            AppNet.main.addCMD("18949", Fun_74_5);
            AppNet.main.addCMD("18950", Fun_74_6);
            AppNet.main.addCMD("18952", Fun_74_8);
            AppNet.main.addCMD("18951", Fun_74_7);
        }

        /// <summary>
        /// Fun_74_8 closes the waiting view and hands the whole message to
        /// StarMazeMode.OnUpdateMazeInfo, which raises MazeInfoListUpdate with the message as its
        /// parameter.
        /// </summary>
        public void GetMazeInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_74.write_74_8(ms); 
            AppNet.gameNet.send(ms, 74, 8);
            Singleton<WaitingView>.Instance.OpenView();
            
        }

        void Fun_74_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeActivityInfoMsg_74_8 msg = new StarMazeActivityInfoMsg_74_8();
            msg.read(data.GetMemoryStream());
            Singleton<StarMazeMode>.Instance.OnUpdateMazeInfo(msg);
        }
  
        public void ReqStarMazeEnter()
        {
            MemoryStream ms = new MemoryStream();
            Module_74.write_74_1(ms); 
            AppNet.gameNet.send(ms, 74, 1);
        }

        void Fun_74_1(INetData data)
        {
            StarMazeEnterMsg_74_1 msg = new StarMazeEnterMsg_74_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success, StarMaze subscribes OnChangeMap to MapMode, so the next map-change event
            // reports the destination map. On failure, no listener is added.
            Singleton<StarMazeMode>.Instance.StarMaze();
        }

        public void ReqStarMazeEnterPortal(int pos)
        {
			// Only the Fun_74_6 push sets CanEnter. While it is false, the request is dropped
			// without any message.
			if (!Singleton<StarMazeMode>.Instance.CanEnter)
				return;
            MemoryStream ms = new MemoryStream();
            Module_74.write_74_2(ms, (byte)pos);
            AppNet.gameNet.send(ms, 74, 2);
            // The map listener is armed as soon as the request is sent, before Fun_74_2 reports
            // success or failure.
            Singleton<StarMazeMode>.Instance.StarMaze();
        }

        void Fun_74_2(INetData data)
        {
            StarMazeEnterPortalMsg_74_2 msg = new StarMazeEnterPortalMsg_74_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        public void ReqExchange()
        {
            MemoryStream ms = new MemoryStream();
            Module_74.write_74_3(ms); 
            AppNet.gameNet.send(ms, 74, 3);
            Singleton<WaitingView>.Instance.OpenView();
        }
        void Fun_74_3(INetData data)
        {
            // Closed before the message is read, so an error reply also removes the waiting view.
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeExchangeMsg_74_3 msg = new StarMazeExchangeMsg_74_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Each reward key/val pair is queued in the new-items alert. addComplete runs once
            // after the loop, even when the list is empty.
            for (int i = 0; i < msg.reward.Count; i++)
			{
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].key,msg.reward[i].val);
			}
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        public void ReqExchangeList()
        {
            MemoryStream ms = new MemoryStream();
            Module_74.write_74_4(ms); 
            AppNet.gameNet.send(ms, 74, 4);
            Singleton<WaitingView>.Instance.OpenView();
        }
        void Fun_74_4(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeExchangeInfoMsg_74_4 msg = new StarMazeExchangeInfoMsg_74_4();
            msg.read(data.GetMemoryStream());

            // No code check here. The message's list replaces the mode's list, and
            // ExchangeGoodsListUpdate makes an open StarExchangeView redraw.
            Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
            Singleton<StarMazeMode>.Instance.DataUpdate(StarMazeMode.ExchangeGoodsListUpdate);
        }
        public void ReqRefreshExchange()
        {
            MemoryStream ms = new MemoryStream();
            Module_74.write_74_5(ms); 
            AppNet.gameNet.send(ms, 74, 5);
            Singleton<WaitingView>.Instance.OpenView();
        }
        void Fun_74_5(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            StarMazeRefreshExchangeMsg_74_5 msg = new StarMazeRefreshExchangeMsg_74_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Unlike Fun_74_4, a nonzero code returns before the list is touched, so the previous
            // list stays on screen.
            Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
            Singleton<StarMazeMode>.Instance.DataUpdate(StarMazeMode.ExchangeGoodsListUpdate);
        }

        void Fun_74_6(INetData data)
        {
            StarMazeIsPassMsg_74_6 msg = new StarMazeIsPassMsg_74_6();
            msg.read(data.GetMemoryStream());

                // Any nonzero info counts as passed: a map point is created for the current map id
                // and ReqStarMazeEnterPortal is allowed. Zero blocks it.
                if (msg.info != 0)
                {
					Singleton<MapControl>.Instance.CreateMapPoint(AppMap.Instance.mapParser.MapId);
                    Singleton<StarMazeMode>.Instance.CanEnter = true;
                }
                else
                {
                    Singleton<StarMazeMode>.Instance.CanEnter = false;
                }
        }

        void Fun_74_7(INetData data)
        {
            StarMazeIsInActivityMsg_74_7 msg = new StarMazeIsInActivityMsg_74_7();
            msg.read(data.GetMemoryStream());

            // ShowTips becomes true only when open-state check 158 passes and info is nonzero. Its
            // setter forwards the value to ExperienceMode.
            if (OpenLevelLimitManager.CheckOpenState(158, false))
            {
                Singleton<StarMazeMode>.Instance.ShowTips = msg.info != 0 ? true : false; 
            }
            else
            {
                Singleton<StarMazeMode>.Instance.ShowTips =  false; 
            }
        }
    }   
}
