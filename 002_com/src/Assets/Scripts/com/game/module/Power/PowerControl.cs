/*
 * Handles the network side of power module 56. It registers one response handler per sub-command,
 * sends requests built by Module_56, and passes parsed responses into PowerMode, whose update
 * codes notify the views. Startup asks for all heroes' slot data. Later request1 calls are
 * answered from PowerMode while the matching fetched flag is set, and OnReConnect clears both
 * flags. Responses that change power data mark PowerMode's red-dot check as stale.
 */
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerControl : BaseControl<PowerControl>
    {
        /// <summary>
        /// 已经获取了血槽装备背包的数据
        /// </summary>
        private bool hadGetBloodBagData = false;
        /// <summary>
        /// 已经获取了放入背包的数据
        /// </summary>
        private bool hadGetBagData = false;

        protected override void NetListener()
        {
            // Each command string is bound to one Fun_56_ handler, which parses its own message
            // type from the stream.
            AppNet.main.addCMD("14337", Fun_56_1);
            AppNet.main.addCMD("14338", Fun_56_2);
            AppNet.main.addCMD("14339", Fun_56_3);
            AppNet.main.addCMD("14340", Fun_56_4);
            AppNet.main.addCMD("14341", Fun_56_5);
            AppNet.main.addCMD("14342", Fun_56_6);
            AppNet.main.addCMD("14343", Fun_56_7);

            //请求背包数据
            request1(2);
        }

        /// <summary>
        /// 请求能量背包数据
        /// 1:能量背包数据 2：请求所有英雄的能量信息
        /// forceReuqest 强制请求
        /// </summary>
        public void request1(byte type = 1, bool forceReuqest = false)
        {
            // When cached data exists and no force is asked for, the matching update code is
            // raised on PowerMode instead of sending, so listeners refresh from data already held;
            // e.g. request1() after the bag arrived only raises code 1.
            if (!forceReuqest && hadGetBagData && type == 1)
            {
                Singleton<PowerMode>.Instance.DataUpdate(Singleton<PowerMode>.Instance.UPDATE_CODE_1);
                return;
            }
            if (!forceReuqest && hadGetBloodBagData && type == 2)
            {
                Singleton<PowerMode>.Instance.DataUpdate(Singleton<PowerMode>.Instance.UPDATE_CODE_1_2);
                return;
            }
            var ms = new System.IO.MemoryStream();
            Module_56.write_56_1(ms, type);
            AppNet.gameNet.send(ms, 56, 1);
        }

        public void OnReConnect()
        {
            // Clearing both flags makes the next request1 of either type send to the server
            // instead of reusing held data.
            hadGetBloodBagData = false;
            hadGetBagData = false;
        }

        private void Fun_56_1(INetData data)
        {
            var msg = new PowerInfoMsg_56_1();
            msg.read(data.GetMemoryStream());
            // Type 1 replaces the whole bag and marks it fetched; any other type fills hero blood
            // slots and leaves the bag and its flag untouched.
            if (msg.type == 1)
            {
                Singleton<PowerMode>.Instance.UpdateAllBagData(msg.list);
                hadGetBagData = true;
            }
            else
            {
                Singleton<PowerMode>.Instance.UpdateBloodPower(msg.list);
            }

            //需要重新获取提示
            Singleton<PowerMode>.Instance.NeedReCheckTips = true;
        }

        private void Fun_56_2(INetData data)
        {
            var msg = new PowerUpdateMsg_56_2();
            msg.read(data.GetMemoryStream());
            // Applies only the changed entries; a count of 0 removes a bag entry or empties a
            // slot, and isSpec only adds a notice message.
            Singleton<PowerMode>.Instance.UpdatePartData(msg.list);
            if (msg.isSpec)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PowerControl_100"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
            //需要重新获取提示
            Singleton<PowerMode>.Instance.NeedReCheckTips = true;
        }

        /// <summary>
        /// 销毁能量
        /// 0：背包 1:血槽
        /// </summary>
        public void request3(byte repos, List<uint> list)
        {
            var ms = new System.IO.MemoryStream();
            // The list holds power instance ids; the reply goes through Fun_56_3, which removes
            // them from the bag or from the blood slots.
            Module_56.write_56_3(ms, repos, list);
            AppNet.gameNet.send(ms, 56, 3);
        }

        private void Fun_56_3(INetData data)
        {
            var msg = new PowerRemoveMsg_56_3();
            msg.read(data.GetMemoryStream());
            Singleton<PowerMode>.Instance.DeletePowerData(msg);
            //需要重新获取提示
            Singleton<PowerMode>.Instance.NeedReCheckTips = true;
        }

        /// <summary>
        /// 能量镶嵌
        /// 0：背包 1:血槽
        /// </summary>
        public void request4(byte repos, uint id)
        {
            var ms = new System.IO.MemoryStream();
            Module_56.write_56_4(ms, repos, id);
            AppNet.gameNet.send(ms, 56, 4);
        }

        private void Fun_56_4(INetData data)
        {
            var msg = new PowerInlayMsg_56_4();
            msg.read(data.GetMemoryStream());

            // A non-zero code only shows the error; PowerMode raises code 4 only on success.
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerMode>.Instance.embedSucced();
        }

        /// <summary>
        /// 一键镶嵌
        /// 0：背包 1:血槽
        /// </summary>
        public void request5(byte repos)
        {
            var ms = new System.IO.MemoryStream();
            Module_56.write_56_5(ms, repos);
            AppNet.gameNet.send(ms, 56, 5);
        }

        private void Fun_56_5(INetData data)
        {
            var msg = new PowerOneKeyInlayMsg_56_5();
            msg.read(data.GetMemoryStream());

            // Same rule as the single embed, but success raises code 5.
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<PowerMode>.Instance.embedAllSucced();

        }
        /// <summary>
        /// 能量吞噬升级
        /// </summary>
        public void request6(byte repos, uint id, List<PCustomDataType.PKeyValue> list)
        {
            var ms = new System.IO.MemoryStream();
            Module_56.write_56_6(ms, repos, id, list);
            AppNet.gameNet.send(ms, 56, 6);
        }

        private void Fun_56_6(INetData data)
        {
            var msg = new PowerEatMsg_56_6();
            msg.read(data.GetMemoryStream());

            // On success this handler does nothing further; only failures are reported.
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 能量合成
        /// </summary>
        public void request7(uint powerId, ushort num, byte _showTips = 0)
        {
            // showTips is a single field shared by all pending combine requests, so Fun_56_7 reads
            // whatever value the latest request7 stored.
            showTips = _showTips;
            var ms = new System.IO.MemoryStream();
            Module_56.write_56_7(ms, powerId, num);
            AppNet.gameNet.send(ms, 56, 7);
        }
        private byte showTips;
        private void Fun_56_7(INetData data)
        {
            var msg = new PowerCombineMsg_56_7();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // 1 and 2 pick different messages; 0 shows none, as for the earlier requests of a
            // one-key combine.
            if (showTips == 1)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PowerControl_200"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
            else if (showTips == 2)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PowerControl_300"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
        }
    }
}
