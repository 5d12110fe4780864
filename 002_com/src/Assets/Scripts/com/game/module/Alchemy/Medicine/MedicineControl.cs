/*
 * Sends the three medicine requests of protocol module 39 and feeds the server's replies into
 * MedicineMode. NetListener binds commands "9985", "9986" and "9987" to the three reply handlers.
 * Each request method writes its body into a new MemoryStream and sends it as module 39 with
 * sub-command 1 (list), 2 (single upgrade) or 3 (one-key upgrade). Both upgrade replies close the
 * WaitingView and hand the fight point and the changed medicines to MedicineMode.UpgradeMedicine.
 */
using System.IO;
using Proto;
using System.Collections.Generic;
using Com.Game.Module;
using com.game.module.test;
using com.net.interfaces;
using com.game;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Alchemy.Medicine
{
    class MedicineControl : BaseControl<MedicineControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("9985", Fun_39_1);
            AppNet.main.addCMD("9986", Fun_39_2);
            AppNet.main.addCMD("9987", Fun_39_3);
        }

        int requestNum = 0;
        public void medicineList()
        {
            MemoryStream msm = new MemoryStream();
            Module_39.write_39_1(msm);
            AppNet.gameNet.send(msm, 39, 1);
        }

        /// <summary>
        /// type is written into the request as the single body field, selecting which medicine to
        /// upgrade.
        /// </summary>
        public void medicineUpgrade(byte type)
        {
            MemoryStream msm = new MemoryStream();
            Module_39.write_39_2(msm, type);
            AppNet.gameNet.send(msm, 39, 2);
        }

        public void medicineOnekeyUpgrade()
        {
            MemoryStream msm = new MemoryStream();
            Module_39.write_39_3(msm);
            AppNet.gameNet.send(msm, 39, 3);
        }

        

        #region 服务器协议方法
        private void Fun_39_1(INetData data)
        {
            MedicineInfoMsg_39_1 msm = new MedicineInfoMsg_39_1();
            // The full list reply replaces the model's medicine data through UpdateMedicineList.
            msm.read(data.GetMemoryStream());
            Singleton<MedicineMode>.Instance.UpdateMedicineList(msm);        
        }

        private void Fun_39_2(INetData data)
        {
            MedicineUpgradeMsg_39_2 msm = new MedicineUpgradeMsg_39_2();
            msm.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // A nonzero code shows the error and returns, so MedicineMode is left as it was.
            if (msm.code != 0)
            {
                ErrorCodeManager.ShowError(msm.code);
                return;
            }
            // The single upgraded medicine is wrapped in a one-item list so both upgrade replies
            // go through the same UpgradeMedicine call.
            List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();
            list.Add(msm.medicine);       
             
            MedicineMode.Instance.UpgradeMedicine(msm.fightPoint, list);
        }

        private void Fun_39_3(INetData data)
        {
            MedicineOneKeyUpgradeMsg_39_3 msm = new MedicineOneKeyUpgradeMsg_39_3();
            msm.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            MedicineMode.Instance.UpgradeMedicine(msm.fightPoint, msm.list);
        }

        #endregion

    }
}
