/*
 * Links the wing feature to the game server. NetListener binds seven command codes to reply
 * handlers and builds WingMode's id lists from config. Each requestN writes a body through
 * Module_51 and sends it as module 51, subcommand N. Reply handlers parse their message from the
 * stream; where the message carries a code, a non-zero code shows the matching error and stops the
 * handler. Results go on to WingMode or to views. The level-up and awaken replies compare against
 * values that request4 and request6 store in fields just before sending, so each reply pairs with
 * the latest such request.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using Proto;
using UnityEngine;
using com.net.interfaces;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingControl : global::com.game.module.test.BaseControl<WingControl>
    {
        /// <summary>
        /// Registers every handler first and then fills WingMode's id lists, so the lists exist as
        /// soon as this control starts listening.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("13057", Fun_51_1);
            AppNet.main.addCMD("13058", Fun_51_2);
            AppNet.main.addCMD("13059", Fun_51_3);
            AppNet.main.addCMD("13060", Fun_51_4);
            AppNet.main.addCMD("13061", Fun_51_5);
            AppNet.main.addCMD("13062", Fun_51_6);
            AppNet.main.addCMD("13063", Fun_51_7);

            Singleton<WingMode>.Instance.InitConfig();
        }

        /// <summary>
        /// The id is narrowed to a byte for the wire, so values above 255 keep only their low bits:
        /// 300 goes out as 44.
        /// </summary>
        public void request1(int id)
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_1(stream, (byte)id);
            AppNet.gameNet.send(stream, 51, 1);
        }

        private void Fun_51_1(INetData data)
        {
            WingGetMsg_51_1 msg = new WingGetMsg_51_1();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("WingControl_100"),
                                MessageManager.ShowType.NORMAL);
        }

        public void request2()
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_2(stream);
            AppNet.gameNet.send(stream, 51, 2);
        }

        /// <summary>
        /// Passes the whole parsed message to WingMode, which keeps it as the cached wingInfo that
        /// Fun_51_4 later reads the new level from.
        /// </summary>
        private void Fun_51_2(INetData data)
        {
            WingInfoMsg_51_2 msg = new WingInfoMsg_51_2();
            msg.read(data.GetMemoryStream());

            Singleton<WingMode>.Instance.updateWingInfo(msg);
        }




        public void request3(byte times, bool isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_3(stream, times, isAutoBuy);
            AppNet.gameNet.send(stream, 51, 3);
        }

        /// <summary>
        /// A successful reply does nothing here; the only visible effect of this handler is the
        /// error message.
        /// </summary>
        private void Fun_51_3(INetData data)
        {
            WingFeedMsg_51_3 msg = new WingFeedMsg_51_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

        }

        /// <summary>
        /// Wing level stored by request4 before sending. It stays -1 until the first upgrade
        /// request, which keeps the oldLv &gt; 0 test in Fun_51_4 false.
        /// </summary>
        private int oldLv = -1;
        public void request4()
        {
            // The stored level comes from WingMode's cached info, so it is the level from the last
            // info reply, not a fresh server value.
            oldLv = Singleton<WingMode>.Instance.wingInfo.level;
            Singleton<WingUpAlert>.Instance.setViweData(oldLv);
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_4(stream);
            AppNet.gameNet.send(stream, 51, 4);
        }

        private void Fun_51_4(INetData data)
        {
            WingUpMsg_51_4 msg = new WingUpMsg_51_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // newLv is read from the cached info, and only updateWingInfo replaces that. If no
            // newer info reply has arrived before this one, newLv equals oldLv and no view opens.
            int newLv = Singleton<WingMode>.Instance.wingInfo.level;
            if (newLv - oldLv >= 1 && oldLv > 0)
            {
                // Every tenth level opens the alert instead of the plain level-up display. Going
                // from 9 to 10 opens the alert; going from 10 to 11 calls showLvUp(10, 11).
                if (newLv % 10 == 0)
                {
                    Singleton<WingUpAlert>.Instance.OpenView();
                }
                else
                {
                    Singleton<WingAdvancedView>.Instance.showLvUp(oldLv, newLv);
                }
            }
        }




        public void request5(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_5(stream, id);
            AppNet.gameNet.send(stream, 51, 5);
        }

        private void Fun_51_5(INetData data)
        {
            WingOnMsg_51_5 msg = new WingOnMsg_51_5();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<WingMode>.Instance.wingEquipedSuccsed();
            MessageManager.Show(LanguageManager.GetWord("WingControl_200"),
                                MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// The stored values come from the wing selected in WingView, not from the id parameter
        /// that is sent. When the selected wing is not owned, the values from the previous call
        /// stay.
        /// </summary>
        public void request6(uint id, bool isAutoBuy)
        {
            uint wingId = Singleton<WingView>.Instance.curSeclectGoodsId;
            PCustomDataType.PKeyValue data = Singleton<WingMode>.Instance.FindOwnWing(wingId);
            if (data != null)
            {
                oldAwakenId = (int)wingId;
                oldAwakenLv = (byte)data.val;
            }
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_6(stream, id, isAutoBuy);
            AppNet.gameNet.send(stream, 51, 6);
        }

        /// <summary>
        /// Both stay -1 until request6 first finds an owned selected wing.
        /// </summary>
        private int oldAwakenId = -1;
        private int oldAwakenLv = -1;

        private void Fun_51_6(INetData data)
        {
            WingAwakeMsg_51_6 msg = new WingAwakeMsg_51_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<WingMode>.Instance.updateWingBless(msg.id, msg.awakeBless);
            // With isUp the star animation starts from the star level stored before the request;
            // otherwise a plain message is shown.
            if (msg.isUp)
            {
                Singleton<WingAwakenView>.Instance.playStarTween((uint)oldAwakenId, (byte)oldAwakenLv);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("WingControl_400"),
                                MessageManager.ShowType.NORMAL);
            }

        }

        public void Fun_51_7(INetData data = null)
        {
            var msg = new WingPresentWingStateMsg_51_7();
            msg.read(data.GetMemoryStream());

            // A new dictionary replaces the old one entirely, so wings missing from this message
            // drop out; a repeated key keeps its last value.
            var state = new Dictionary<uint, uint>();
            foreach (var si in msg.list)
            {
                state[si.key] = si.val;
            }
            // UPDATE_CODE_7 lets listeners such as WingGetView pick a wing again from the new
            // states.
            Singleton<WingMode>.Instance.SendWingStateDic = state;
            Singleton<WingMode>.Instance.DataUpdate(Singleton<WingMode>.Instance.UPDATE_CODE_7);
        }

    }
}
