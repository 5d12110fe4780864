/*
 * Registers handlers for server commands 8_40 to 8_43 and routes each decoded reply into
 * FiveRefineMode or a view. Energy and trial info update the mode. A trial settlement updates one
 * record and opens the reward view. A reward claim shows either success or an error.
 */
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.GuardShengZong;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineControl : BaseControl<FiveRefineControl>
    {
        override protected void NetListener()
        {
            AppNet.main.addCMD(com.game.cmd.CMD.CMD_8_40, Fun_8_40);
            AppNet.main.addCMD(com.game.cmd.CMD.CMD_8_41, Fun_8_41);
            AppNet.main.addCMD(com.game.cmd.CMD.CMD_8_42, Fun_8_42);
            AppNet.main.addCMD(com.game.cmd.CMD.CMD_8_43, Fun_8_43);
        }

        private void Fun_8_40(INetData data)
        {
            DungeonEnergyInfoMsg_8_40 msg = new DungeonEnergyInfoMsg_8_40();
            msg.read(data.GetMemoryStream());
            // Setting CurEnergy also raises the mode's energy update.
            Singleton<FiveRefineMode>.Instance.CurEnergy = msg.energy;
        }

        private void Fun_8_41(INetData data)
        {
            DungeonTrialInfoMsg_8_41 msg = new DungeonTrialInfoMsg_8_41();
            msg.read(data.GetMemoryStream());
            Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(msg.info);
        }

        private void Fun_8_42(INetData data)
        {
            DungeonTrialRewardMsg_8_42 msg = new DungeonTrialRewardMsg_8_42();
            msg.read(data.GetMemoryStream());

            //如果结算成功,更新五行精炼副本信息
            if (null != msg.info && null != Singleton<FiveRefineMode>.Instance.refineList)
            {
                List<PTrialInfo> infoList = new List<PTrialInfo>();
                infoList.Add(msg.info);
                Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(infoList);
            }

            Singleton<FiveRefineRewardView>.Instance.OpenView(msg);
        }

        private void Fun_8_43(INetData data)
        {
            DungeonGetTrialRewardMsg_8_43 msg = new DungeonGetTrialRewardMsg_8_43();
            msg.read(data.GetMemoryStream());
            // Code 0 means the claim succeeded, and any other code goes to the error display.
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("FiveRefineControl_100"));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
