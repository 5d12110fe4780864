/*
 * Handles the daily-activity messages: it registers handlers for the info, info-update and reward
 * replies and hands each parsed message to ExperienceMode. The reward reply reaches ExperienceMode
 * only when its code is 0; otherwise the error code is shown. GetInfo and GetReward send the
 * matching requests, so rewards flow as GetReward, reply, then RewardCallback with the id.
 */
using System.IO;
using com.game.module.test;
using com.net.interfaces;

namespace com.game.module.Experience
{
    class ExperienceControl : BaseControl<ExperienceControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("13569", LivenessInfo);
            AppNet.main.addCMD("13570", UpdateLivenessInfo);
            AppNet.main.addCMD("13571", RewardCallback);
        }

        private void SummonBossNextTime(INetData data)
        {
            Proto.SummonBossNextTimeMsg_47_9 msg = new Proto.SummonBossNextTimeMsg_47_9();
            msg.read(data.GetMemoryStream());
            Singleton<ExperienceMode>.Instance.SummonBossNextTime(msg.list);
        }

        private void LivenessInfo(INetData data)
        {
            Proto.LivenessInfoMsg_53_1 msg = new Proto.LivenessInfoMsg_53_1();
            msg.read(data.GetMemoryStream());
            Singleton<ExperienceMode>.Instance.LivenessInfo(msg);
        }

        private void UpdateLivenessInfo(INetData data)
        {
            Proto.LivenessInfoUpdateMsg_53_2 msg = new Proto.LivenessInfoUpdateMsg_53_2();
            msg.read(data.GetMemoryStream());
            Singleton<ExperienceMode>.Instance.UpdateLivenessInfo(msg);
        }

        private void RewardCallback(INetData data)
        {
            Proto.LivenessGetRewardMsg_53_3 msg = new Proto.LivenessGetRewardMsg_53_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ExperienceMode>.Instance.RewardCallback(msg.id);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Asks for the full activity info; the reply is handled by LivenessInfo.
        /// </summary>
        public void GetInfo()
        {
            MemoryStream tempByte = new MemoryStream();
            Proto.Module_53.write_53_1(tempByte);
            AppNet.gameNet.send(tempByte, 53, 1);
        }


        /// <summary>
        /// Claims the reward with this id; the result arrives in RewardCallback.
        /// </summary>
        public void GetReward(ushort id)
        {
            MemoryStream tempByte = new MemoryStream();
            Proto.Module_53.write_53_3(tempByte,id);
            AppNet.gameNet.send(tempByte, 53, 3);
        }
    }
}
