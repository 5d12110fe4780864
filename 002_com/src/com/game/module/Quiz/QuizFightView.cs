/*
 * Runs the in-copy quiz screen: it shows the current question and its two answers, counts down to
 * the start and through each question, and then submits an answer chosen by where the player
 * stands. Init finds the widgets and loads two map objects, one for element 20000 and one for
 * element 20001, with floating answer labels attached. QuizMode's dataUpdated codes then drive the
 * screen: 1 shows a new question, 3 starts the pre-start countdown, 4 shows whether the answer was
 * right, and 5 hides the question. Update ticks both timers once per second, and when a question's
 * time runs out CheckAnswer compares the player's distance to the two objects and sends the answer
 * through QuizControl. Closing clears QuizData and destroys both map objects.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Copy;
using System;
using UnityEngine;
using Proto;
namespace com.game.module.Quiz
{
	internal class QuizFightView : BaseView<QuizFightView>
	{
		/// <summary>
		/// Radius in world units around the correct answer's object within which the player counts
		/// as choosing that answer.
		/// </summary>
		private const float Answer_R = 3.5f;
		private GameObject item20000;
		private GameObject item20001;
		private GameObject label;
		private UILabel labNum;
		private UILabel labDesc;
		private UILabel labA1;
		private UILabel labA2;
		private UILabel labAnswer1;
		private UILabel labAnswer2;
		private UILabel labTime;
		private UILabel labCountdown;
		private UISprite sa1;
		private UISprite sa2;
		private SysQuizVo quizVo;
		private UISprite isOk;
		/// <summary>
		/// Index of the last question submitted. CheckAnswer only sends when QuizData.index is
		/// greater than this, so each question is answered at most once.
		/// </summary>
		private int AnswerIndex;
		/// <summary>
		/// Read by UIFollowTargetCallBack to show or hide the floating answer labels; it becomes
		/// true once a question is shown.
		/// </summary>
		private bool showAnswer;
		/// <summary>
		/// Seconds left on the current question, counted down by Update; nextTime and nextTime1
		/// hold the Time.time of the next one-second tick for the question timer and the countdown.
		/// </summary>
		private int remainTime;
		private float nextTime;
		private float nextTime1;
		private float nextTime2;
		private int countDown;
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}
		public override string url
		{
			get
			{
				return "UI/Quiz/QuizFightView.assetbundle";
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		protected override void Init()
		{
			this.isOk = this.FindInChild<UISprite>("IsOk");
			NGUITools.SetActive(this.isOk, false);
			this.labA1 = this.FindInChild<UILabel>("question/label/a1");
			this.labA2 = this.FindInChild<UILabel>("question/label/a2");
			this.labAnswer1 = this.FindInChild<UILabel>("answer1");
			this.labAnswer2 = this.FindInChild<UILabel>("answer2");
			this.labNum = this.FindInChild<UILabel>("quit/num");
			this.labNum.text = null;
			NGUITools.SetLayer(this.labAnswer1.gameObject, LayerMask.NameToLayer("NGUI"));
			NGUITools.SetLayer(this.labAnswer2.gameObject, LayerMask.NameToLayer("NGUI"));
			this.sa1 = NGUITools.FindInChild<UISprite>(this.labA1.gameObject, "YN");
			this.sa2 = NGUITools.FindInChild<UISprite>(this.labA2.gameObject, "YN");
			this.sa1.gameObject.SetActive(false);
			this.sa2.gameObject.SetActive(false);
			NGUITools.SetActive(this.labAnswer1, false);
			NGUITools.SetActive(this.labAnswer2, false);
			this.showAnswer = false;
			this.label = base.FindChild("question/label");
			this.label.SetActive(false);
			this.labDesc = this.FindInChild<UILabel>("question/label/desc");
			this.labTime = this.FindInChild<UILabel>("question/label/time");
			this.labCountdown = this.FindInChild<UILabel>("question/Countdown");
			NGUITools.SetActive(this.labCountdown, false);
			Button btn = this.FindInChild<Button>("quit/btn_quit");
			btn.onClick = delegate(GameObject obj)
			{
				// Quitting goes through a confirmation dialog, and only the confirm callback asks
				// CopyMode to leave the copy.
				ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("QuizFightView_100"), "SELECT_ONE", delegate
				{
					Singleton<CopyMode>.Instance.ApplyQuitCopy();
				}, LanguageManager.GetWord("QuizFightView_200"), null, LanguageManager.GetWord("QuizFightView_300"));
			};
			this.ShowItems();
		}
		protected override void HandleAfterOpenView()
		{
			this.AnswerIndex = 0;
			this.ShowInfo();
			// Whole seconds until the start, truncated. For example, StartTime 100.7 at Time.time
			// 90.2 gives 10.
			this.ShowCountDown((int)(Singleton<QuizMode>.Instance.StartTime - Time.time));
		}
		public override void RegisterUpdateHandler()
		{
			Singleton<QuizMode>.Instance.dataUpdated += new DataUpateHandler(this.UpateHandler);
		}
		public override void CancelUpdateHandler()
		{
			Singleton<QuizMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpateHandler);
		}
		/// <summary>
		/// Code 2 (the activity time update) falls through every branch and is ignored here.
		/// </summary>
		private void UpateHandler(object sender, int code)
		{
			if (code == 1)
			{
				this.ShowInfo();
			}
			else if (code == 3)
			{
				this.ShowCountDown((int)(Singleton<QuizMode>.Instance.StartTime - Time.time));
			}
			else if (code == 5)
			{
				this.label.SetActive(false);
			}
			else if (code == 4 && this.quizVo != null)
			{
				// bingo == 1 marks answer A as correct, so sa1 shows the marker on A and sa2 is
				// hidden; any other value marks B.
				if (this.quizVo.bingo == 1)
				{
					this.sa1.gameObject.SetActive(true);
					this.sa2.gameObject.SetActive(false);
				}
				else
				{
					this.sa2.gameObject.SetActive(true);
					this.sa1.gameObject.SetActive(false);
				}
				// Result and gold are copied into locals at this moment, so the delayed tween
				// callback reports these values even if QuizMode receives another answer before
				// the tween ends.
				bool result = Singleton<QuizMode>.Instance.Result;
				uint gold = Singleton<QuizMode>.Instance.Gold;
				this.isOk.spriteName = ((!Singleton<QuizMode>.Instance.Result) ? "no" : "yes2");
				// The marker starts at ten times its size and shrinks to twice its size over 0.3
				// s, then fades out over 0.5 s while the message is shown.
				this.isOk.transform.localScale = Vector3.one * 10f;
				this.isOk.alpha = 1f;
				TweenScale tweenScale = TweenScale.Begin(this.isOk.gameObject, 0.3f, Vector3.one * 2f);
				// TweenScale.Begin reuses a TweenScale already on the object, so old finish
				// callbacks are cleared to keep them from stacking up across questions.
				tweenScale.onFinished.Clear();
				tweenScale.AddOnFinished(new EventDelegate(delegate
				{
					TweenAlpha.Begin(this.isOk.gameObject, 0.5f, 0f);
					MessageManager.Show(LanguageManager.GetWord("QuizFightView_800") + ((!result) ? string.Format("[db0d0d]{0}[-]", LanguageManager.GetWord("QuizFightView_1000")) : string.Format("[FED600]{0}[-]", LanguageManager.GetWord("QuizFightView_900"))) + LanguageManager.GetWord("QuizFightView_1100") + gold, MessageManager.ShowType.NORMAL);
				}));
				NGUITools.SetActive(this.isOk, true);
			}
		}
		private void ShowInfo()
		{
			QuizQuizInfoMsg_46_1 quizData = Singleton<QuizMode>.Instance.QuizData;
			// Five seconds are reserved at the end of the display window. With ShowTime 20 s ahead
			// this gives 15, and the question is shown only when more than 1 second remains.
			this.remainTime = (int)(Singleton<QuizMode>.Instance.ShowTime - Time.time) - 5;
			if (quizData != null && this.remainTime > 1)
			{
				// Shows 30 minus the question index; question 3, for example, shows 27.
				this.labNum.text = LanguageManager.GetWord("QuizFightView_1300") + string.Format("[03cc04]{0}[-]", 30 - quizData.index);
				this.quizVo = BaseDataMgr.instance.GetDataById<SysQuizVo>(quizData.id);
				this.labA1.text = "A.  " + this.quizVo.answer_1;
				this.labA2.text = "B.  " + this.quizVo.answer_2;
				this.labDesc.text = quizData.index + "." + this.quizVo.question;
				NGUITools.SetActive(this.labAnswer1, true);
				NGUITools.SetActive(this.labAnswer2, true);
				this.label.SetActive(true);
				NGUITools.SetActive(this.labCountdown, false);
				this.sa1.gameObject.SetActive(false);
				this.sa2.gameObject.SetActive(false);
				this.isOk.gameObject.SetActive(false);
				this.showAnswer = true;
			}
		}
		public override void Update()
		{
			// Ticks at most once per second while the question is visible. A value of 15 is shown
			// as 15 down to 1, and on the tick that takes it to 0 the time label switches to the
			// expired text and CheckAnswer runs.
			if (this.label.activeSelf && Time.time > this.nextTime && this.remainTime > 0)
			{
				this.nextTime = Time.time + 1f;
				if (this.remainTime > 0)
				{
					this.labTime.text = this.remainTime + LanguageManager.GetWord("QuizFightView_1400");
				}
				else
				{
					this.labTime.text = this.remainTime + LanguageManager.GetWord("QuizFightView_1500");
				}
				this.remainTime--;
				if (this.remainTime <= 0)
				{
					this.labTime.text = LanguageManager.GetWord("QuizFightView_1600");
					this.CheckAnswer();
				}
			}
			// The countdown keeps ticking while its label is active and hides the label on the
			// first tick that finds countDown at 0 or below.
			if (this.labCountdown.gameObject.activeSelf && Time.time > this.nextTime1)
			{
				this.nextTime1 = Time.time + 1f;
				if (this.countDown > 0)
				{
					this.labCountdown.text = this.countDown + LanguageManager.GetWord("QuizFightView_1700");
				}
				else
				{
					NGUITools.SetActive(this.labCountdown, false);
				}
				this.countDown--;
			}
		}
		private void CheckAnswer()
		{
			// Both map objects load asynchronously in ShowItems, and no answer can be judged until
			// both exist.
			if (this.item20000 == null || this.item20001 == null)
			{
				return;
			}
			// Sends only once the local timer has expired, a question is loaded, the quiz has
			// started, the server's display window is still open, and this question has not been
			// answered yet.
			if (this.remainTime <= 0 && this.quizVo != null && Singleton<QuizMode>.Instance.IsStart && Singleton<QuizMode>.Instance.ShowTime > Time.time && Singleton<QuizMode>.Instance.QuizData.index > this.AnswerIndex)
			{
				// The default is the wrong answer; only standing within Answer_R of the correct
				// answer's object switches it. For example, with bingo 1 and the player 3.0 units
				// from item20000, 1 is sent, while 4.0 units away sends 2.
				byte answer = 1;
				if (this.quizVo.bingo == 1)
				{
					answer = 2;
					if ((this.item20000.transform.position - AppMap.Instance.me.GoBase.transform.position).magnitude <= 3.5f)
					{
						answer = 1;
					}
				}
				else
				{
					answer = 1;
					if ((this.item20001.transform.position - AppMap.Instance.me.GoBase.transform.position).magnitude <= 3.5f)
					{
						answer = 2;
					}
				}
				Singleton<QuizControl>.Instance.QuizAnswer(answer);
				this.AnswerIndex = Singleton<QuizMode>.Instance.QuizData.index;
				NGUITools.SetActive(this.isOk, false);
			}
		}
		private void ShowCountDown(int countDown)
		{
			// Non-positive values still overwrite countDown but leave the question panel and
			// countdown label unchanged.
			this.countDown = countDown;
			if (countDown > 0)
			{
				this.label.SetActive(false);
				this.labCountdown.text = countDown.ToString();
				NGUITools.SetActive(this.labCountdown, true);
			}
		}
		private void ShowItems()
		{
			// Only map elements of itemType 1 are considered, and only ids 20000 and 20001 load an
			// object; the null checks make each id load at most once.
			for (int i = 0; i < AppMap.Instance.mapParser.mapDataVo.elements.Length; i++)
			{
				MapElementVo mapElementVo = AppMap.Instance.mapParser.mapDataVo.elements[i];
				if (mapElementVo.itemType == 1)
				{
					if (this.item20000 == null && mapElementVo.id == 20000u)
					{
						AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20036"), delegate(GameObject obj)
						{
							// Re-checked inside the callback because loading is asynchronous and
							// the field could be set by the time it finishes.
							if (this.item20000 == null && obj != null)
							{
								obj = (UnityEngine.Object.Instantiate(obj) as GameObject);
								obj.transform.position = new Vector3(mapElementVo.x, 0f, mapElementVo.z);
								obj.name = "MapItem";
								this.item20000 = obj;
								// An empty child 1.6 units above the object serves as the anchor
								// that the answer label follows on screen.
								GameObject gameObject = NGUITools.AddChild(obj);
								gameObject.transform.localPosition = new Vector3(0f, 1.6f);
								UIFollowTarget uIFollowTarget = NGUITools.AddMissingComponent<UIFollowTarget>(this.labAnswer1.gameObject);
								uIFollowTarget.target = gameObject.transform;
								uIFollowTarget.handler = new UIFollowTarget.UpdateHandler(this.UIFollowTargetCallBack);
							}
						}, null, true, true);
					}
					else if (this.item20001 == null && mapElementVo.id == 20001u)
					{
						AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20037"), delegate(GameObject obj)
						{
							if (this.item20001 == null && obj != null)
							{
								obj = (UnityEngine.Object.Instantiate(obj) as GameObject);
								obj.transform.position = new Vector3(mapElementVo.x, 0f, mapElementVo.z);
								obj.name = "MapItem";
								this.item20001 = obj;
								GameObject gameObject = NGUITools.AddChild(obj);
								gameObject.transform.localPosition = new Vector3(0f, 1.6f);
								UIFollowTarget uIFollowTarget = NGUITools.AddMissingComponent<UIFollowTarget>(this.labAnswer2.gameObject);
								uIFollowTarget.target = gameObject.transform;
								uIFollowTarget.handler = new UIFollowTarget.UpdateHandler(this.UIFollowTargetCallBack);
							}
						}, null, true, true);
					}
				}
			}
		}
		/// <summary>
		/// Called on follow updates, so the answer labels' visibility keeps tracking showAnswer.
		/// </summary>
		private void UIFollowTargetCallBack(UIFollowTarget target)
		{
			NGUITools.SetActive(this.labAnswer1, this.showAnswer);
			NGUITools.SetActive(this.labAnswer2, this.showAnswer);
		}
		protected override void HandleBeforeCloseView()
		{
			// Clearing QuizData means a reopened view starts with no question until a new info
			// message arrives.
			Singleton<QuizMode>.Instance.QuizData = null;
			UnityEngine.Object.Destroy(this.item20000);
			UnityEngine.Object.Destroy(this.item20001);
		}
	}
}
