/*
 * Connects the quiz module to the network. NetListener binds six command keys to handlers, and
 * each handler deserialises its message from the packet's memory stream and passes the result, or
 * selected fields of it, to the QuizMode singleton, which holds the state and notifies views.
 * QuizAnswer is the one outgoing call; it is used by QuizFightView.
 */
using Proto;
using System.IO;
using UnityEngine;
using com.game.module.test;
namespace com.game.module.Quiz
{
	internal class QuizControl : BaseControl<QuizControl>
	{
		protected override void NetListener()
		{
			// Each key is paired with the handler named for the message type that handler reads.
			AppNet.main.addCMD("11777", new com.net.NetMsgCallback(this.Fun_46_1));
			AppNet.main.addCMD("11778", new com.net.NetMsgCallback(this.Fun_46_2));
			AppNet.main.addCMD("11779", new com.net.NetMsgCallback(this.Fun_46_3));
			AppNet.main.addCMD("11786", new com.net.NetMsgCallback(this.Fun_46_10));
			AppNet.main.addCMD("11787", new com.net.NetMsgCallback(this.Fun_46_11));
			AppNet.main.addCMD("11788", new com.net.NetMsgCallback(this.Fun_46_12));
		}
		private void Fun_46_1(com.net.interfaces.INetData data)
		{
			QuizQuizInfoMsg_46_1 quizQuizInfoMsg_46_ = new QuizQuizInfoMsg_46_1();
			quizQuizInfoMsg_46_.read(data.GetMemoryStream());
			Singleton<QuizMode>.Instance.UpdateQuizInfo(quizQuizInfoMsg_46_);
		}
		private void Fun_46_2(com.net.interfaces.INetData data)
		{
			QuizQuizAnswerMsg_46_2 quizQuizAnswerMsg_46_ = new QuizQuizAnswerMsg_46_2();
			quizQuizAnswerMsg_46_.read(data.GetMemoryStream());
			// Passes only the result flag and the gold amount. QuizMode stores them and raises
			// update code 4, which QuizFightView uses to show the right or wrong marker.
			Singleton<QuizMode>.Instance.Answer(quizQuizAnswerMsg_46_.result, quizQuizAnswerMsg_46_.gold);
		}
		private void Fun_46_3(com.net.interfaces.INetData data)
		{
			QuizQuizResultMsg_46_3 quizQuizResultMsg_46_ = new QuizQuizResultMsg_46_3();
			quizQuizResultMsg_46_.read(data.GetMemoryStream());
			Singleton<QuizMode>.Instance.QuizResult(quizQuizResultMsg_46_);
		}
		private void Fun_46_10(com.net.interfaces.INetData data)
		{
			QuizQuizPrepareMsg_46_10 quizQuizPrepareMsg_46_ = new QuizQuizPrepareMsg_46_10();
			quizQuizPrepareMsg_46_.read(data.GetMemoryStream());
			Singleton<QuizMode>.Instance.ReadyQuiz(quizQuizPrepareMsg_46_);
		}
		private void Fun_46_11(com.net.interfaces.INetData data)
		{
			QuizQuizStartMsg_46_11 quizQuizStartMsg_46_ = new QuizQuizStartMsg_46_11();
			quizQuizStartMsg_46_.read(data.GetMemoryStream());
			// A start message with remainTime 0 leaves IsStart false, the same as the end message.
			Singleton<QuizMode>.Instance.SetIsStart(quizQuizStartMsg_46_.remainTime);
		}
		private void Fun_46_12(com.net.interfaces.INetData data)
		{
			QuizQuizEndMsg_46_12 quizQuizEndMsg_46_ = new QuizQuizEndMsg_46_12();
			quizQuizEndMsg_46_.read(data.GetMemoryStream());
			// No field of the end message is used; passing 0 makes SetIsStart clear IsStart and
			// set EndTime to the current time.
			Singleton<QuizMode>.Instance.SetIsStart(0);
		}
		/// <summary>
		/// Serialises the chosen answer (1 or 2, as picked in QuizFightView.CheckAnswer) into a
		/// fresh stream and sends it as module 46, message 2.
		/// </summary>
		public void QuizAnswer(byte answer)
		{
			MemoryStream stream = new MemoryStream();
			Module_46.write_46_2(stream, answer);
			AppNet.gameNet.send(stream, 46, 2);
		}
	}
}
