/*
 * Routes closet network traffic. NetListener binds server command strings to handlers. The request
 * methods write a payload with the Module_5 or Module_14 writers and send it with a module and sub
 * id, and the handlers decode the replies. Goods updates and deletions go to ClosetMode; the other
 * replies show the error for a non-zero code and, except for 5-6, a success message.
 */
using com.game;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace Com.Game.Module.Role
{
    internal class ClosetControl : BaseControl<ClosetControl>
    {
        protected override void NetListener()
        {
            // Each command string equals module*256+sub, e.g. 5*256+1 = 1281 and 14*256+8 = 3592,
            // matching the ids used by send.
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1282", Fun_5_2);
            AppNet.main.addCMD("1286", Fun_5_6);
            AppNet.main.addCMD("1287", Fun_5_7);

            AppNet.main.addCMD("3592", Fun_14_8);
            AppNet.main.addCMD("3593", Fun_14_9);
        }

        #region 5-1

        /// <summary>
        /// Forwards the goods list and its repository to ClosetMode, which keeps only repositories
        /// 7 and 8.
        /// </summary>
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            List<PGoods> equipList = msg.goodsInfo;
            Singleton<ClosetMode>.Instance.UpdateEquipsInfo(equipList, msg.repos);
        }
        #endregion

        #region 5-2
        /// <summary>
        /// Forwards the deleted ids and repository to ClosetMode, which applies them only for
        /// repositories 7 and 8.
        /// </summary>
        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());

            Singleton<ClosetMode>.Instance.deleteEquip(msg.id, msg.repos);
        }
        #endregion

        #region 5-6
        /// <summary>
        /// The 5-6 reply handler only reports failures; success shows nothing here.
        /// </summary>
        public void requestTakeOnEquip(uint id, byte repos)
        {
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_6(ms, id,repos);
            AppNet.gameNet.send(ms, 5, 6);
        }

        private void Fun_5_6(INetData data)
        {
            GoodsPutonMsg_5_6 msg = new GoodsPutonMsg_5_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        #endregion

        #region 5-7
        public void requestTakeOffEquip(uint id)
        {
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_7(ms,id);
            AppNet.gameNet.send(ms, 5, 7);
        }

        private void Fun_5_7(INetData data)
        {
            GoodsTakeoffMsg_5_7 msg = new GoodsTakeoffMsg_5_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("ClosetControl_100"));
        }
        #endregion

        #region 14-8
        /// <summary>
        /// Sends id and repos as 14-8; Fun_14_8 shows either the error or the success word.
        /// </summary>
        public void requestUpFashion(uint id, byte repos)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_8(ms, id, repos);
            AppNet.gameNet.send(ms, 14, 8);
        }

        private void Fun_14_8(INetData data)
        {
            SmeltUpgradeStarMsg_14_8 msg = new SmeltUpgradeStarMsg_14_8();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("ClosetControl_200"));
        }

        #endregion

        #region 14_9
        /// <summary>
        /// Sends only the goods id, as 14-9.
        /// </summary>
        public void requestActiveFashion(uint goodsId)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_9(ms, goodsId);
            AppNet.gameNet.send(ms, 14, 9);
        }

        private void Fun_14_9(INetData data)
        {
            SmeltActiveEquipMsg_14_9 msg = new SmeltActiveEquipMsg_14_9();
            
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            MessageManager.Show(LanguageManager.GetWord("ClosetControl_300"));
        }

        #endregion
    }
}
