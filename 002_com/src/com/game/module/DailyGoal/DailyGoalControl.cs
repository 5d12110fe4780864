/*
 * Routes daily goal, growth task and missed-reward recovery replies from the server into
 * DailyGoalMode. Full lists and updates use the same mode method, so any merging of partial
 * updates happens there and not here. Reward and recovery replies also close the WaitingView. A
 * non-zero code shows the error and leaves the mode unchanged.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.DailyGoal
{	
	public class DailyGoalControl : BaseControl<DailyGoalControl>
	{	
		public DailyGoalControl(){
		}
		
		/**
		 * Register all the network message we want to listen.
		 * 
		 * have to override
		 */
		protected override void NetListener()
		{
			// The 44 handlers cover daily goals and recovery, and the 48 handlers cover growth
			// tasks; each command string maps to one handler below.
			AppNet.main.addCMD("11265", new NetMsgCallback(Fun_44_1));
			AppNet.main.addCMD("11266", new NetMsgCallback(Fun_44_2));
			AppNet.main.addCMD("11267", new NetMsgCallback(Fun_44_3));
			AppNet.main.addCMD("12289", new NetMsgCallback(Fun_48_1));
			AppNet.main.addCMD("12290", new NetMsgCallback(Fun_48_2));
			AppNet.main.addCMD("12291", new NetMsgCallback(Fun_48_3));
			AppNet.main.addCMD("11268", new NetMsgCallback(Fun_44_4));
			AppNet.main.addCMD("11269", new NetMsgCallback(Fun_44_5));
		}

		private void Fun_44_1(INetData data){
			DailyGoalInfoMsg_44_1 msg = new DailyGoalInfoMsg_44_1();
			msg.read(data.GetMemoryStream());
			// The full goal list here and the per-goal update in the next handler both go through
			// UpdateInfo.
			Singleton<DailyGoalMode>.Instance.UpdateInfo(msg.goalInfo);
		}

		private void Fun_44_2(INetData data){
			DailyGoalUpdateMsg_44_2 msg = new DailyGoalUpdateMsg_44_2 ();
			msg.read(data.GetMemoryStream());
			Singleton<DailyGoalMode>.Instance.UpdateInfo(msg.goalInfo);
		}

		private void Fun_44_3(INetData data){
			DailyGoalGetRewardMsg_44_3 msg = new DailyGoalGetRewardMsg_44_3 ();
			msg.read(data.GetMemoryStream());	
			// The waiting view closes before the code is checked, so it also goes away when the
			// request fails.
			Singleton<WaitingView>.Instance.CloseView();

			if (msg.code == 0) {
				Singleton<DailyGoalMode>.Instance.UpdateReward (msg.id);
			} else {
				ErrorCodeManager.ShowError(msg.code);
			}

		}

		private void Fun_48_1(INetData data){
			GrowTaskInfoMsg_48_1 msg = new GrowTaskInfoMsg_48_1();
			msg.read(data.GetMemoryStream());
			// The full task list here and the updates in the next handler both go through
			// UpdateGrowInfo.
			Singleton<DailyGoalMode>.Instance.UpdateGrowInfo(msg.taskList);
		}

		private void Fun_48_2(INetData data){
			GrowTaskUpdateMsg_48_2 msg = new GrowTaskUpdateMsg_48_2 ();
			msg.read(data.GetMemoryStream());
			Singleton<DailyGoalMode>.Instance.UpdateGrowInfo(msg.updateList);
		}

		private void Fun_48_3(INetData data){
			GrowTaskGetRewardMsg_48_3 msg = new GrowTaskGetRewardMsg_48_3 ();
			msg.read(data.GetMemoryStream());	
			// The waiting view is closed here too, on both success and failure.
			Singleton<WaitingView>.Instance.CloseView();
			
			if (msg.code == 0) {
				Singleton<DailyGoalMode>.Instance.UpdateGrowReward (msg.id);
			} else {
				ErrorCodeManager.ShowError(msg.code);
			}			
		}

		private void Fun_44_4(INetData data){
			DailyGoalFindBackInfoMsg_44_4 msg = new DailyGoalFindBackInfoMsg_44_4();
			msg.read(data.GetMemoryStream());
			// The three amounts are copied into the GetExp_ fields as they arrive, with no code
			// check.
			Singleton<DailyGoalMode>.Instance.GetExp_Exp = msg.exp;
			Singleton<DailyGoalMode>.Instance.GetExp_Diam = msg.diam;
			Singleton<DailyGoalMode>.Instance.GetExp_Coin = msg.coin;
		}

		private void Fun_44_5(INetData data){
			DailyGoalDoFindBackMsg_44_5 msg = new DailyGoalDoFindBackMsg_44_5();
			msg.read(data.GetMemoryStream());
			// On success, the recovery type, its cost and the exp gained are passed on.
			// WaitingView closes last, after either success or an error.
			if (msg.code == 0) {
				Singleton<DailyGoalMode>.Instance.OnGetExp(msg.type, msg.cost, msg.exp);
			} else {
				ErrorCodeManager.ShowError(msg.code);
			}
			Singleton<WaitingView>.Instance.CloseView();
		}
	}
}
