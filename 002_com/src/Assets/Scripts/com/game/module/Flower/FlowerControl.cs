/*
 * Handles the client side of the flower protocol on module 52. NetListener registers one handler
 * per server command string; each handler parses its message from the packet stream and passes it
 * to FlowerMode. The request methods write a request into a stream and send it with module 52 and
 * a sub id. Some replies also drive views: a successful present refreshes FlowerView and the
 * global history, the target-info reply opens FlowerView, and the received-flower reply opens
 * FlowerAlertView. Floating-flower pushes fill a queue in FlowerMode, which CheckPlayFlowerDrop
 * drains one message at a time into FlowerDropView.
 */
using System.Collections.Generic;
using System.IO;

using com.net.interfaces;
using com.game.manager;
using com.net;
using com.game;
using com.game.Public.Message;
using com.game.vo;
using com.game.data;
using com.game.module.map;
using com.game.module.test;

using Proto;
using Com.Game.Module.Waiting;


namespace Assets.Scripts.com.game.module.Flower
{
    internal class FlowerControl : BaseControl<FlowerControl>
    {
        public FlowerControl()
        {
        }

        /// <summary>
        /// Binds command strings to handlers; the reply handlers below run only after this
        /// registration. Each Fun_52_x handles the reply for the request with the same sub id,
        /// where such a request exists.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("13313", Fun_52_1);
            AppNet.main.addCMD("13314", Fun_52_2);
            AppNet.main.addCMD("13315", Fun_52_3);
            AppNet.main.addCMD("13316", Fun_52_4);
            AppNet.main.addCMD("13317", Fun_52_5);
            AppNet.main.addCMD("13318", Fun_52_6);
            AppNet.main.addCMD("13319", Fun_52_7);
            AppNet.main.addCMD("13320", Fun_52_8);
            AppNet.main.addCMD("13321", Fun_52_9);
            AppNet.main.addCMD("13322", Fun_52_10);
            AppNet.main.addCMD("13323", Fun_52_11);
            AppNet.main.addCMD("13325", Fun_52_13);
        }

        /// <summary>
        /// Plays at most one queued floating-flower message per call, always the oldest. Nothing
        /// happens while the queue is null or empty, or while a scene change is under way. With
        /// checkViewOpen true it also waits while FlowerDropView is open; passing false opens the
        /// next message even while a drop is showing.
        /// </summary>
        public void CheckPlayFlowerDrop(bool checkViewOpen = true)
        {
            if (FlowerMode.Instance.FlowerEffectList != null && FlowerMode.Instance.FlowerEffectList.Count > 0
                && !MapMode.Instance.IsChangingScene)
            {
                if (checkViewOpen && FlowerDropView.Instance.IsOpened)
                {
                    return;
                }
                FlowerEffectMsg_52_9 msg = FlowerMode.Instance.FlowerEffectList[0];
                if (msg != null)
                {
                    // The message is removed before the view opens so the same message is not
                    // played twice.
                    FlowerMode.Instance.FlowerEffectList.Remove(msg);
                    FlowerDropView.Instance.OpenView(msg);
                }
            }
        }

        /// <summary>
        /// Closes the showing drop and clears every queued one, so pushes received before a
        /// reconnect are not played afterwards.
        /// </summary>
        public void OnReConnect()
        {
            FlowerDropView.Instance.CloseView();
            FlowerMode.Instance.FlowerEffectList.Clear();
        }

        //收到鲜花数量总数更新
        private void Fun_52_1(INetData data)
        {
            FlowerRecvCountMsg_52_1 msg = new FlowerRecvCountMsg_52_1();
            msg.read(data.GetMemoryStream());
            FlowerMode.Instance.UpdateMyFlower(msg);
        }

        //魅力值、奖励值更新
        private void Fun_52_2(INetData data)
        {
            FlowerCharmMsg_52_2 msg = new FlowerCharmMsg_52_2();
            msg.read(data.GetMemoryStream());
            FlowerMode.Instance.UpdateMyCharm(msg);
        }


        //送鲜花
        public void request3(ulong roleId,bool useGoods, byte type,string words)
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_3(stream, roleId, useGoods, type, words);
            AppNet.gameNet.send(stream, 52, 3);
        
        }

        private void Fun_52_3(INetData data)
        {
			FlowerPresentMsg_52_3 msg = new FlowerPresentMsg_52_3();
			msg.read(data.GetMemoryStream());
			// A nonzero code is shown as an error, and nothing else in this handler runs.
			if(msg.code != 0){
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			MessageManager.Show(LanguageManager.GetWord("FlowerControl_100"));
            FlowerMode.Instance.FlowerPresentSuccsed();
            // If FlowerView is loaded, the target's info is requested again so its numbers reflect
            // the flowers just sent. The global history is then refreshed in every success case.
            if (FlowerView.Instance.gameObject != null)
            {
                FlowerControl.Instance.request4(FlowerView.Instance.roleId);
            }
            request8();
        }

        //查看玩家送花信息
        public void request4(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_4(stream, roleId);
            AppNet.gameNet.send(stream, 52, 4);
        }

        private void Fun_52_4(INetData data)
        {
            FlowerRoleFlowerInfoMsg_52_4 msg = new FlowerRoleFlowerInfoMsg_52_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            FlowerMode.Instance.UpdateTargetFlowerInfo(msg);
            // This reply is also how FlowerView gets opened. It opens only when the view is not
            // loaded or not active; otherwise only FlowerMode is updated here.
            if (FlowerView.Instance.gameObject == null || !FlowerView.Instance.gameObject.activeSelf)
            {
                FlowerView.Instance.OpenView();
            }
        
        }

        private void Fun_52_5(INetData data)
        {
            FlowerRecvMsgNumMsg_52_5 msg = new FlowerRecvMsgNumMsg_52_5();
            msg.read(data.GetMemoryStream());
            FlowerMode.Instance.UpdateUnReadFlowerMsgCount(msg);
        }

        //查看收到鲜花信息
        public void request6()
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_6(stream);
            AppNet.gameNet.send(stream, 52, 6);
        }

        private void Fun_52_6(INetData data)
        {
            FlowerReadMsg_52_6 msg = new FlowerReadMsg_52_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The message is stored before FlowerAlertView opens, because that view's updateView
            // reads it from FlowerMode.ReceiveFlowerMsg.
            FlowerMode.Instance.UpdateReceiveFlowerInfo(msg);
            FlowerAlertView.Instance.OpenView();
        }

        //获取自己送花记录
        public void request7()
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_7(stream);
            AppNet.gameNet.send(stream, 52, 7);
        }

        private void Fun_52_7(INetData data)
        {
            FlowerSelfHistoryMsg_52_7 msg = new FlowerSelfHistoryMsg_52_7();
            msg.read(data.GetMemoryStream());
            FlowerMode.Instance.UpdateSelfHistory(msg);
        }

        //更新全部玩家送花记录
        public void request8()
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_8(stream);
            AppNet.gameNet.send(stream, 52, 8);
        }

        private void Fun_52_8(INetData data)
        {
            FlowerGlobalHistoryMsg_52_8 msg = new FlowerGlobalHistoryMsg_52_8();
            msg.read(data.GetMemoryStream());
            FlowerMode.Instance.UpdateGlobalHistory(msg);
        }

        //更新漂浮鲜花数据
        private void Fun_52_9(INetData data)
        {
            FlowerEffectMsg_52_9 msg = new FlowerEffectMsg_52_9();
            msg.read(data.GetMemoryStream());
            // Looks up the player's current map, and a push for an unknown map is discarded.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            if (mapVo == null)
            {
                return;
            }
            if (mapVo.type == 1) // 只在城镇界面显示
            {
                // The push is queued in FlowerMode and then played immediately if no drop is
                // currently showing.
                FlowerMode.Instance.UpdateFlowerEffectData(msg);

            
                CheckPlayFlowerDrop(true);
            }


        }

        // 捡起鲜花
        public void request10(uint effectId, uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_10(stream, effectId, goodsId);
            AppNet.gameNet.send(stream, 52, 10);
        }

        //捡起鲜花结果
        private void Fun_52_10(INetData data)
        {
            FlowerCatchFlowerMsg_52_10 msg = new FlowerCatchFlowerMsg_52_10();
            msg.read(data.GetMemoryStream());
            // Unlike the other replies, a failed pick-up shows no error and leaves FlowerMode
            // untouched.
            if (msg.code != 0)
            {
                return;
            }
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(msg.goodsId);
            // The pick-up message is shown only when the item exists in the data, but
            // CatchFlowerSuccsed runs either way.
            if (vo != null)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("FlowerDropView_100"), vo.name), MessageManager.ShowType.NORMAL);
            }
            FlowerMode.Instance.CatchFlowerSuccsed();
        }

        /// <summary>
        /// Requests one page of the flower log of the given type; the reply is passed to
        /// FlowerMode.GetFlowerLogList.
        /// </summary>
        public void request11(byte type, byte page)
        {
            MemoryStream stream = new MemoryStream();
            Module_52.write_52_11(stream, type, page);
            AppNet.gameNet.send(stream, 52, 11);
        }

        private void Fun_52_11(INetData data)
        {
            FlowerFlowerLogMsg_52_11 msg = new FlowerFlowerLogMsg_52_11();
            msg.read(data.GetMemoryStream());
            FlowerMode.Instance.GetFlowerLogList(msg);
        }

        //鲜花传闻状态
        private void Fun_52_13(INetData data)
        {
            FlowerRecvLogUnreadMsg_52_13 msg = new FlowerRecvLogUnreadMsg_52_13();
            msg.read(data.GetMemoryStream());
            // Any nonzero state turns the log marker on, and zero turns it off.
            FlowerMode.Instance.isShowLogRed = (msg.state == 0) ? false : true;
        }
    }
}
