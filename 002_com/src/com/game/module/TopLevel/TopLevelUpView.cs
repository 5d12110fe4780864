/*
 * Shows a popup that closes when its mask is tapped. Its OK button closes it and then opens
 * TopLevelView.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.TopLevel
{
	public class TopLevelUpView : BaseView<TopLevelUpView>
	{
		private UILabel lab_point;
		private Button btn_ok;

		public TopLevelUpView()
		{

		}

		public override string url
		{
			get { return "UI/TopLevel/TopLevelUp.assetbundle"; }
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override void CloseView()
		{
			base.CloseView();
		}

		protected override void Init()
		{
			lab_point = FindInChild<UILabel>("container/lab_point");
			// A tap on the mask only closes the popup; only the OK button goes on to the skill
			// view.
			FindInChild<UIWidgetContainer>("mask").onClick = (go) =>
			{
				CloseView();
			};

			btn_ok = FindInChild<Button>("container/btn_ok");
			btn_ok.onClick = OnClick;
		}


		private void OnClick(GameObject go)
		{
			CloseView();
			TopLevelView.Instance.OpenView();
		}
	}
}
