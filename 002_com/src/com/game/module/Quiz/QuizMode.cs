/*
 * Holds quiz state received from the server, turns relative remaining-second values into absolute
 * Time.time deadlines (StartTime, ShowTime, EndTime), and raises dataUpdated with the listed codes
 * for views to react to. The IsReady and IsStart setters also push the activity button's
 * visibility to ExperienceMode, so any change to either flag is sent out at once.
 */
using com.game.module.Experience;
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;
namespace com.game.module.Quiz
{
	internal class QuizMode : BaseMode<QuizMode>
	{
		/// <summary>
		/// Codes passed to DataUpdate; QuizFightView reacts to 1, 3, 4 and 5.
		/// </summary>
		public const int UPDATE_INFO = 1;
		public const int UPDATE_ACITIVITY_TIME = 2;
		public const int READY_QUIZ = 3;
		public const int UPDATE_ANSWER = 4;
		public const int UPDATE_RESULT = 5;
		private bool _isStart;
		private bool _isReady;
		public bool IsStart
		{
			get
			{
				return this._isStart;
			}
			set
			{
				this._isStart = value;
				this.UpdateActBtnState();
			}
		}
		public bool IsReady
		{
			get
			{
				return this._isReady;
			}
			set
			{
				this._isReady = value;
				this.UpdateActBtnState();
			}
		}
		public float StartTime
		{
			get;
			private set;
		}
		public float ShowTime
		{
			get;
			private set;
		}
		public float EndTime
		{
			get;
			private set;
		}
		public bool Result
		{
			get;
			private set;
		}
		public uint Gold
		{
			get;
			private set;
		}
		public QuizQuizInfoMsg_46_1 QuizData
		{
			get;
			set;
		}
		public void UpdateQuizInfo(QuizQuizInfoMsg_46_1 mapSwitchMsg)
		{
			this.QuizData = mapSwitchMsg;
			// Converts the relative seconds into an absolute time; remainTime 20 received at
			// Time.time 100 gives ShowTime 120.
			this.ShowTime = mapSwitchMsg.remainTime + Time.time;
			base.DataUpdate(1);
		}
		public void ReadyQuiz(QuizQuizPrepareMsg_46_10 msg)
		{
			this.StartTime = msg.remainTime + Time.time;
			this.IsReady = true;
			base.DataUpdate(3);
		}
		public void SetIsStart(ushort time)
		{
			// Each setter triggers UpdateActBtnState, so this call sends two button updates before
			// raising code 2. A time of 0 leaves IsStart false and EndTime at the current time.
			this.IsReady = false;
			this.IsStart = (time > 0);
			this.EndTime = time + Time.time;
			base.DataUpdate(2);
		}
		public void Answer(bool result, uint gold)
		{
			this.Result = result;
			this.Gold = gold;
			base.DataUpdate(4);
		}
		public void QuizResult(QuizQuizResultMsg_46_3 msg)
		{
			// The reward view is opened before code 5 is raised, which hides the question panel in
			// QuizFightView.
			Singleton<QuizRewardView>.Instance.OpenView(msg);
			base.DataUpdate(5);
		}
		public override bool ShowTips
		{
			get
			{
				// The button shows while the quiz is preparing or running, and only if open check
				// 49 passes; 49 is the same id given to ExperienceActBtnUpdateEvent.
				return (this.IsReady || this.IsStart) && OpenLevelLimitManager.CheckOpenState(49, false);
			}
		}
		private void UpdateActBtnState()
		{
			Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(49, this.ShowTips));
		}
		public void OnReConnect()
		{
			this.IsReady = false;
			this.IsStart = false;
		}
	}
}
