/*
 * Shows a short banner text on the top UI layer: it fades in while shrinking from five times its
 * size, stays, then fades out and closes itself.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;

namespace com.game.module.PVPLd {
	public class PVPLuanDouKillAlert:BaseView<PVPLuanDouKillAlert> {
		public override string url { get { return "UI/PVPLuanDou/KillAlert.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
		public override void CloseView() {
			base.CloseView();
		}
		private UILabel lab_title;
		private TweenAlpha tween1;
		private TweenScale tween2;
		private TweenAlpha tween3;

		/// <summary>
		/// The three tweens are added at runtime. The first two run together for 0.3s. The third
		/// waits 2.5s, fades out over 0.3s, and its OnEnd closes the view.
		/// </summary>
		protected override void Init() {
			lab_title = FindInChild<UILabel>("lab_title");
			tween1 = gameObject.AddComponent<TweenAlpha>();
			tween1.duration = 0.3f;
			tween1.style = UITweener.Style.Once;
			tween1.method = UITweener.Method.EaseOut;
			tween1.from = 0;
			tween1.to = 1f;
			tween2 = gameObject.AddComponent<TweenScale>();
			tween2.duration = 0.3f;
			tween2.style = UITweener.Style.Once;
			tween2.method = UITweener.Method.EaseOut;
			tween2.from = new Vector3 (5f, 5f);
			tween2.to = new Vector3 (1f, 1f);
			tween3 = gameObject.AddComponent<TweenAlpha>();
			tween3.duration = 0.3f;
			tween3.delay=2.5f;
			tween3.style = UITweener.Style.Once;
			tween3.method = UITweener.Method.EaseOut;
			tween3.from = 1;
			tween3.to = 0;
			tween3.OnEnd.Add(new EventDelegate(delegate {
				CloseView();
			}));
		}
		protected override void HandleAfterOpenView() {
			lab_title.text = content;
		}
		/// <summary>
		/// Set by both OpenView overloads before the base open, so HandleAfterOpenView can copy it
		/// to the label.
		/// </summary>
		private string content;
		public void OpenView(int title) {
			// Looks up the title config by id and appends a full-width exclamation mark to its
			// name.
			SysTitleVo vo=BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)title);
			content=vo.name+"！";
			OpenView();
		}
		public void OpenView(string content) {
			this.content = content;
			OpenView();
		}
	}
}
