/*
 * Sends the alchemy requests startStren, getStrenSuccessRate, equipUpgrade and equipColor, and
 * handles the server's replies to them. Each request writes its arguments into a fresh
 * MemoryStream with a Module_14 writer and sends it on AppNet.gameNet. NetListener registers four
 * reply handlers on AppNet.main. Each handler reads its message and checks code, then either
 * refreshes AlchemyView or passes the code to ErrorCodeManager. equipUpgrade and equipColor first
 * hand EquipmentUpAlert the equipment id and change type, and their success handlers later open
 * that alert.
 */
using System.IO;
using Proto;
using com.net;
using com.net.interfaces;
using com.game;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.data;
using com.game.Public.Confirm;
using com.game.sound;
using com.game.cmd;
using com.game.module.effect;
using UnityEngine;


namespace Assets.Scripts.com.game.module.Alchemy
{
    class AlchemyControl : BaseControl<AlchemyControl>
    {
        #region BaseControl override

        protected override void NetListener()
        {
            // Each string key is bound to one handler, which receives an INetData and reads the
            // reply body from its memory stream.
            AppNet.main.addCMD("3585", Fun_14_1);
            AppNet.main.addCMD("3586", Fun_14_2);
            AppNet.main.addCMD("3590", Fun_14_6);
            AppNet.main.addCMD("3591", Fun_14_7);
        }
        #endregion

        /// <summary>
        /// Writes the equipment id and the byte n and sends them. The outcome arrives later in
        /// Fun_14_1, not as a return value.
        /// </summary>
        public void startStren(uint id,byte n)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_1(stream, id,n);
            AppNet.gameNet.send(stream, 14, 1);
        }

        /// <summary>
        /// The reply is handled by Fun_14_2, which forwards the id and rate to AlchemyView.
        /// </summary>
        public void getStrenSuccessRate(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_2(stream, id);
            AppNet.gameNet.send(stream, 14, 2);
        }

        public void equipUpgrade(uint id)
        {
            // The alert is filled in before sending so that when Fun_14_6 opens it on success, it
            // already holds this equipment id and the Upgrade type.
            Singleton<EquipmentUpAlert>.Instance.setViweData(id,EquipmentUpType.Upgrade);
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_6(stream, id);
            AppNet.gameNet.send(stream, 14, 6);
        }

        public void equipColor(uint id)
        {
            // Same pattern as equipUpgrade, with the UpColor type; the success reply opens the
            // alert in Fun_14_7.
            Singleton<EquipmentUpAlert>.Instance.setViweData(id,EquipmentUpType.UpColor);
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_7(stream, id);
            AppNet.gameNet.send(stream, 14, 7);
        }

        private void Fun_14_1(INetData data)
        {
            SmeltStrenMsg_14_1 msg = new SmeltStrenMsg_14_1();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before code is checked, so both the success and the error
            // branch leave it closed.
            Singleton<WaitingView>.Instance.CloseView();
            // Code 0 means the request was accepted; any other value is shown through
            // ErrorCodeManager and skips the effects and sound.
            if (msg.code == 0)
            {
                // An accepted attempt can still fail. On success the equipment gets an effect and
                // is refreshed by msg.id; on failure only the UI effect "30010" is created at the
                // origin.
                if (msg.result)
                {
                    Singleton<AlchemyView>.Instance.AddAlchemyEquipEffect();
                    Singleton<AlchemyView>.Instance.updateAlchemyEquip(msg.id);
                }
                else
                {
                    EffectMgr.Instance.CreateUIEffect("30010", Vector3.zero, null, true, null, false, false);
                }
                // The sound plays after both success and failure, but not on an error code.
                SoundMgr.Instance.PlayUIAudio("3001", 0f, false);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }


        private void Fun_14_2(INetData data)
        {
            SmeltGetEquipRateMsg_14_2 msg = new SmeltGetEquipRateMsg_14_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only the rate display is updated; this handler does not touch the waiting view.
                Singleton<AlchemyView>.Instance.updateAlchemyEquipSuccessRate(msg.id, msg.rate);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }

        private void Fun_14_6(INetData data)
        {
            SmeltUpgradeMsg_14_6 msg = new SmeltUpgradeMsg_14_6();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            { 
                // Shows the localized text keyed "AlchemyControl_100", then refreshes the
                // equipment before the alert opens.
                MessageManager.Show(LanguageManager.GetWord("AlchemyControl_100"));
                Singleton<AlchemyView>.Instance.updateAlchemyEquip(msg.id);
                SoundMgr.Instance.PlayUIAudio("3001", 0f, false);
                // Opens the alert that equipUpgrade prepared with this equipment and the Upgrade
                // type.
                Singleton<EquipmentUpAlert>.Instance.OpenView();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_14_7(INetData data)
        {
            SmeltColorMsg_14_7 msg = new SmeltColorMsg_14_7();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyControl_200"));
                Singleton<AlchemyView>.Instance.updateAlchemyEquip(msg.id);
                // Unlike Fun_14_6, no sound is played on success here.
                Singleton<EquipmentUpAlert>.Instance.OpenView();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
