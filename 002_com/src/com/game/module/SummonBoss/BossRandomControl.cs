/*
 * Binds seven server command strings to handlers. Each handler reads its message from the packet's
 * memory stream and passes the result to BossRandomMode or the reward view. Info and update
 * messages both refresh the mode's boss list through UpdatePrandomBossInfo. Bet and reward replies
 * are applied only when their code is 0. The damage message is re-raised as mode update code 6,
 * which BossRandomBattleView listens for.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.SummonBoss
{
    public class BossRandomControl : BaseControl<BossRandomControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("12033", Fun_47_1);
            AppNet.main.addCMD("12034", Fun_47_2);
            AppNet.main.addCMD("12035", Fun_47_3);
            AppNet.main.addCMD("12036", Fun_47_4);
            AppNet.main.addCMD("12037", Fun_47_5);
            AppNet.main.addCMD("12038", Fun_47_6);
            AppNet.main.addCMD("12039", Fun_47_7);
        }
        private void Fun_47_1(INetData data)
        {
            SummonBossInfoMsg_47_1 info = new SummonBossInfoMsg_47_1();
            info.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(info);
        }

        /// <summary>
        /// A non-zero code leaves the mode's bet data unchanged and shows the error text for that
        /// code.
        /// </summary>
        private void Fun_47_2(INetData data)
        {
            SummonBossBetMsg_47_2 info = new SummonBossBetMsg_47_2();
            info.read(data.GetMemoryStream());
            if (info.code == 0)
                Singleton<BossRandomMode>.Instance.SetBossbetData(info);
            else
                com.game.Public.Message.ErrorCodeManager.ShowError(info.code);
        }

        private void Fun_47_3(INetData data)
        {
            SummonBossRoundRewardMsg_47_3 info = new SummonBossRoundRewardMsg_47_3();
            info.read(data.GetMemoryStream());
            // A round reward message opens the reward view directly, without going through the
            // mode.
            Singleton<SummonBossRewardView>.Instance.OpenView(info);
        }

        private void Fun_47_4(INetData data)
        {
            SummonBossUpdateMsg_47_4 info = new SummonBossUpdateMsg_47_4();
            info.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.UpdatePrandomBossInfo(info);
        }

        /// <summary>
        /// The reward state changes only on code 0; any other code shows its error.
        /// </summary>
        private void Fun_47_5(INetData data)
        {
            SummonBossGetRewardMsg_47_5 info = new SummonBossGetRewardMsg_47_5();
            info.read(data.GetMemoryStream());
            if (info.code == 0)
                Singleton<BossRandomMode>.Instance.GetRewardChangeState(info);
            else
                com.game.Public.Message.ErrorCodeManager.ShowError(info.code);
        }

        private void Fun_47_6(INetData data)
        {
            SummonBossMoreInfoMsg_47_6 info = new SummonBossMoreInfoMsg_47_6();
            info.read(data.GetMemoryStream());
            Singleton<BossRandomMode>.Instance.SetRightInfo(info);
        }

        private void Fun_47_7(INetData data)
        {
            SummonBossDamageInfoMsg_47_7 info = new SummonBossDamageInfoMsg_47_7();
            info.read(data.GetMemoryStream());
            // Code 6 must stay in step with the case handled in BossRandomBattleView.
            Singleton<BossRandomMode>.Instance.DataUpdateWithParam(6, info);
        }
    }
}
