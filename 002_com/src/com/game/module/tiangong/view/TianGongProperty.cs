/*
 * Shows the selected palace's level, name, fight point and growth ratio, plus the properties of
 * its mounted artifact scaled by that ratio. Properties are spread across three labels in turn.
 * Pressing the artifact name opens its tip, and releasing it closes the tip. Everything is filled
 * once in Init from TianGongMode's selected palace.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using com.game.Public.Confirm;
using com.game.vo;
using UnityEngine;
using com.game.module.tiangong.view;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.game.module.test;
namespace com.game.module.tiangong.view
{
	/// <summary>
	/// 天宫属性界面
	/// </summary>
	public class TianGongProperty : BaseView<TianGongProperty>
	{
		private UILabel lab_name;

		// 战斗力
		private UILabel lab_power;
		// 法宝名稱
		private UILabel lab_src;
		private UILabel lab_rate;
		private UILabel lab_prop1;
		private UILabel lab_prop2;
		private UILabel lab_prop3;

		private UILabel lab_wu;

		public override string url
		{
			get { return "UI/TianGong/TianGongProperty.assetbundle"; }
		}

		public override bool isDestroy
		{
			get { return true; }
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
			Button btn_close = FindInChild<Button> ("btn_close");
			btn_close.onClick = delegate {
				CloseView();

			};
			lab_name = FindInChild<UILabel> ("lab_name");
			lab_power = FindInChild<UILabel>("lab_power");
			lab_src = FindInChild<UILabel> ("lab_src");
			lab_src.GetComponent<UIWidgetContainer>().onPress = OnTrumpNamePress;
			lab_rate = FindInChild<UILabel>("lab_rate");
			lab_prop1 = FindInChild<UILabel>("lab_prop1");
			lab_prop2 = FindInChild<UILabel>("lab_prop2");
			lab_prop3 = FindInChild<UILabel>("lab_prop3");
			lab_wu = FindInChild<UILabel>("lab_wu");
			TianGongItemVO vo = Singleton<TianGongMode>.Instance.selectTianGongVO;
			// With no selected palace, the labels keep their prefab text.
			if (vo == null) {
				Debug.LogError("没有获取到天宫数据");
				return;
			}
			float ratio;
		
			lab_name.text = "lv." + vo.pvo.lvl + " " + vo.tiangongVO.name;
			lab_power.text = LanguageManager.GetWord("TianGongProperty_100") + vo.pvo.fightPoint;
			// ratio is a percentage: a stored ratio of 2550 gives 25.5, shown as 25.5%.
			ratio = vo.growUpVO.ratio / 100f;
			lab_rate.text = ratio + "%";
			string s1 = string.Empty,s2 = string.Empty,s3 = string.Empty;
			TrumpVo trumpVo = vo.trumpVO;
			if (trumpVo == null) {
				// When no artifact is mounted, colour-tagged text is shown and lab_wu is made
				// visible.
				lab_src.text = "[db0d0d]" + LanguageManager.GetWord("TianGongProperty_200");
				NGUITools.SetActive(lab_wu,true);
			}
			else
			{
				NGUITools.SetActive(lab_wu,false);
				lab_src.text = "[u]" + TrumpLogic.GetGradeDes(trumpVo.pTrump.quality,trumpVo.Name,true)+ "[-]";
				int index = 0;
				foreach (System.Collections.Generic.KeyValuePair<Assets.Scripts.com.game.consts.PropertyConst, int> pair in trumpVo.propertyDic)
				{
					if (pair.Value == 0)
						continue;
					
					// The scaled value rounds up: 200 at a ratio of 25.5 gives ceil(51.0) = 51,
					// and 5 at 25.5 gives ceil(1.275) = 2. Non-positive results are skipped.
					int attr = (int)Math.Ceiling(pair.Value * ratio/100);
					if (attr <= 0) {
						continue;
					}
					// index cycles 1, 2, 3, 1, ... so kept properties go to the three columns in
					// turn; skipped entries do not advance it.
					if(++index==4)
					{
						index = 1;
					}
					string name = string.Format("{0}: {1}", VoUtils.GetRoleAttr((int)pair.Key),attr);
					name+="\n";
					switch (index) {
					case 1:
						s1+=name;
						break;
						
					case 2:
						s2+=name;
						break;
						
					case 3:
						s3+=name;
						break;
					}
				}
			}
			lab_prop1.text = s1;
			lab_prop2.text = s2;
			lab_prop3.text = s3;
		}
		/// <summary>
		/// Works as a hold-to-view tip: a press opens the artifact tip anchored to the name, and a
		/// release closes TrumpTipsView whether or not a tip was opened.
		/// </summary>
		private void OnTrumpNamePress(GameObject go, bool state)
		{
			if (state)
			{
				TianGongItemVO vo = Singleton<TianGongMode>.Instance.selectTianGongVO;
				TrumpVo trumpVo = vo != null ? vo.trumpVO : null;
				if (trumpVo!=null) {
					Singleton<TipsManager>.Instance.openTrumpTips(trumpVo,go.GetComponent<UIWidgetContainer>(),PopupRule.A_AutoRule);
				}
			}
			else
			{
				Singleton<TrumpTipsView>.Instance.CloseView();
			}
		}
		protected override void HandleAfterOpenView()
		{
		}

		protected override void HandleBeforeCloseView()
		{
		}

		public override void Destroy()
		{
		}
	}
}
