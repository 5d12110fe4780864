/*
 * Handles server replies in message group 47 for summoned bosses. Each handler reads its message
 * from the INetData stream and hands the parsed data to the SummonBossMode singleton, which owns
 * the state. Replies 2 and 3 check an error code, showing it through ErrorCodeManager. The auction
 * reply also closes the waiting view and bid popup opened by FashionBidView, so those two classes
 * must stay in step.
 */
using Proto;

namespace Com.Game.Module.SummonBoss
{
    using Com.Game.Module.Boss;
    using Com.Game.Module.Manager;
    using com.game.module.test;
    using Com.Game.Module.Waiting;
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Message;
    using com.game.ui;
    using com.net;
    using com.net.interfaces;
    
    public class SummonBossControl : BaseControl<SummonBossControl>
	{
		public SummonBossControl()
        {

        }

        /// <summary>
        /// 请求BOSS排序
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_47_1(INetData data)
        {
        }

        /// <summary>
        /// BOSS排序
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_47_2(INetData data)
        {
            var msg = new SummonBossDoMsg_47_2();
            msg.read(data.GetMemoryStream());

            // A nonzero code shows the error and leaves the boss order unchanged.
            if (msg.code != 0){
                ErrorCodeManager.ShowError(msg.code);
                return;
			}

			Singleton<SummonBossMode>.Instance.UpdateSummonBoss(msg.seqId);
		}

		/// <summary>
		/// BOSS拍卖
		/// </summary>
		/// <param name="data">Data.</param>
		private void Fun_47_3(INetData data)
		{
			var msg = new SummonBossAuctionMsg_47_3();
			msg.read(data.GetMemoryStream());
			// The waiting view is closed before the code is checked, so it closes on success and
			// failure alike.
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
			else{
				MessageManager.Show(LanguageManager.GetWord("SummonBossControl_100"),MessageManager.ShowType.NORMAL);
				// Only a successful bid shows the confirmation message and hides the bid popup;
				// after a failure the popup stays open for another try.
				Singleton<SummonBossFashionView>.Instance.bidView.CloseView();
			}
			// The auction entry is updated with the returned seqId and price whether or not the
			// bid succeeded.
			Singleton<SummonBossMode>.Instance.UpdateAuctionBoss(msg.seqId,msg.price);
        }

        /// <summary>
        /// 副本结束返回数据
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_47_4(INetData data)
        {
            var msg = new SummonBossRoundRewardMsg_47_4();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// 战报
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_47_6(INetData data)
        {
            var msg = new SummonBossLogMsg_47_6();
            msg.read(data.GetMemoryStream());
            Singleton<SummonBossMode>.Instance.UpdateSummonLogs(msg);
        }

        /// <summary>
        ///  刷新BOSS状态
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_47_7(INetData data)
        {
            var msg = new SummonBossUpdateMsg_47_7();
            msg.read(data.GetMemoryStream());
            // An empty list is ignored. Otherwise the boss type for the whole list is read from
            // config using the first entry's seqId.
            if (msg.bossList.Count > 0) {
                var bossData = BaseDataMgr.instance.GetDataById<SysSummonBossVo> (msg.bossList [0].seqId);
                Singleton<SummonBossMode>.Instance.UpdateBossInfo ((byte)bossData.type, msg.bossList, false);
            }
        }

        /// <summary>
        /// BOSS战报
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_47_8(INetData data)
        {
            var msg = new SummonBossTrackMsg_47_8();
            msg.read(data.GetMemoryStream());
            Singleton<SummonBossMode>.Instance.UpdateBossTrack(msg);
        }
	}
	
}
