/*
 * Sends the rune inlay, removal, upgrade and one-key gem upgrade requests for module 14 and
 * handles the server replies. Each request writes its arguments into a fresh MemoryStream with the
 * matching Module_14 writer and sends it with a sub-id from 21 to 24. NetListener registers one
 * reply handler per string command key. Each reply is read into its message type. A nonzero code
 * is shown through ErrorCodeManager and handling stops there; on success RuneMode is told, except
 * for the one-key reply, which only shows a message when opt is 3.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class RuneControl : BaseControl<RuneControl>
    {
        public RuneControl() : base()
        {
        }

        /// <summary>
        /// Must be registered before any reply arrives; each string command key maps to the handler
        /// that parses that reply.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("3605", Fun_14_21); //镶嵌
            AppNet.main.addCMD("3606", Fun_14_22); //去除
            AppNet.main.addCMD("3607", Fun_14_23); //升级
            AppNet.main.addCMD("3608", Fun_14_24); //一键升级宝石
        }

        /// <summary>
        /// One-key request: id, opt and the gem list are written in that order and sent as module
        /// 14, sub-id 24; the reply goes to Fun_14_24.
        /// </summary>
        public void OnOneKey(uint id, byte opt, List<POneKeyGemUpgrade> gemList)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_24(ms, id, opt, gemList);
            AppNet.gameNet.send(ms, 14, 24);
        }

        #region 镶嵌符文 3605
        public void request14_21(uint id, uint stoneid)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_21(ms, id, stoneid);
            AppNet.gameNet.send(ms, 14, 21);
        }

        //镶嵌返回
        public void Fun_14_21(INetData receiveData)
        {
            SmeltInlayMsg_14_21 m = new SmeltInlayMsg_14_21();
            m.read(receiveData.GetMemoryStream());
            if (m.code != 0)
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }
            Singleton<RuneMode>.Instance.runeTakeOnSuccse();
        }
        #endregion

        #region 拆除符文  3606
        public void request14_22(uint id, uint stoneid)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_22(ms, id, stoneid);
            AppNet.gameNet.send(ms, 14, 22);
        }

        //拆除符文返回
        public void Fun_14_22(INetData receiveData)
        {
            SmeltRemoveMsg_14_22 m = new SmeltRemoveMsg_14_22();
            m.read(receiveData.GetMemoryStream());
            if (m.code != 0)
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }
            Singleton<RuneMode>.Instance.runeTakeOffSuccse();
        }

        #endregion

        #region 符文升级 3607
        public void request14_23(uint id, uint stoneid, uint upgradeid)
        {
            MemoryStream ms = new MemoryStream();
            Module_14.write_14_23(ms, id, stoneid, upgradeid);
            AppNet.gameNet.send(ms, 14, 23);
        }

        //符文升级返回
        public void Fun_14_23(INetData receiveData)
        {
            SmeltGemUpgradeMsg_14_23 m = new SmeltGemUpgradeMsg_14_23();
            m.read(receiveData.GetMemoryStream());
            if (m.code != 0) 
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }
            Singleton<RuneMode>.Instance.runeUpSuccse();
        }
        #endregion

        #region

        /// <summary>
        /// Unlike the other reply handlers this one does not notify RuneMode; a success message
        /// appears only when opt is 3, and other opt values show nothing.
        /// </summary>
        public void Fun_14_24(INetData receiveData)
        {
            SmeltOneKeyGemMsg_14_24 m = new SmeltOneKeyGemMsg_14_24();
            m.read(receiveData.GetMemoryStream());
            if (m.code != 0) 
            {
                ErrorCodeManager.ShowError(m.code);
                return;
            }
            if (m.opt == 3 && m.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("RuneControl_100"), MessageManager.ShowType.NORMAL);
            } 
        }
        #endregion
    }
}
