/*
 * Displays a damage breakdown for two sides from six static cache records: indices 0 to 2 are the
 * own side (a player and two pets) and 3 to 5 the enemy side. Each side's toggle calls
 * UpdateValue, which merges the two pet records, works out each share of the combined total and
 * fills six element bars, player on the left and pets on the right. ClearCacheDamage resets the
 * records and closes the view, unless NeedClear was turned off, in which case it skips exactly one
 * call.
 */
using System;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.DamageInfo
{
	class DamageInfoView : BaseView<DamageInfoView>
	{
		public static bool NeedClear = true;
		public override string url
		{
			get { return "UI/DamageInfo/DamageInfoView.assetbundle"; }
		}
		public override ViewLayer layerType
		{
			get { return ViewLayer.TopUILabyer; }
		}
		public override bool isDestroy
		{
			get { return true; }
		}

		private UILabel lTitle;
		private UILabel rTitle;
		private UIToggle myToggle;
		private UIToggle enemyToggle;
		private GameObject[] lList;
		private GameObject[] rList;
		private bool isMy;
		private Callback callBack;

		/// <summary>
		/// Created lazily on first DamageVos access as six empty records shared by every caller.
		/// </summary>
		private static CacheDamageVo[] _DamageVos;

		public static CacheDamageVo[] DamageVos
		{
			get
			{
				if (_DamageVos == null)
				{
					_DamageVos = new CacheDamageVo[6];
					for (int i = 0; i < _DamageVos.Length; i++)
					{
						_DamageVos[i] = new CacheDamageVo();
					}
				}
				return _DamageVos;
			}
		}

		public static void ClearCacheDamage()
		{
			// A false flag only flips back to true here, so the following call does clear.
			if (!NeedClear)
			{
				NeedClear = true;
				return;
			}
			for (int i = 0; i < DamageVos.Length; i++)
			{
				DamageVos[i].IsBeUse = false;
				DamageVos[i].SetValue(0, 0, 0, 0, 0, 0);
			}
			Singleton<DamageInfoView>.Instance.CloseView();
		}

		protected override void Init()
		{
			lList = new GameObject[6];
			rList = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				lList[i] = FindChild("Left/list/" + i);
				rList[i] = FindChild("Right/list/" + i);
			}
			lTitle = this.FindInChild<UILabel>("Left/title");
			rTitle = this.FindInChild<UILabel>("Right/title");
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };
			myToggle = this.FindInChild<UIToggle>("function/my");
			enemyToggle = this.FindInChild<UIToggle>("function/enemy");
			// Both toggles share one handler; UIToggle.current tells which one changed.
			myToggle.onStateChange = enemyToggle.onStateChange = OnStateChange;
		}

		private void OnStateChange(bool state)
		{
			if (state)
			{
				if (UIToggle.current == myToggle)
				{
					UpdateValue(DamageVos[0], DamageVos[1], DamageVos[2]);
				}
				else
				{
					UpdateValue(DamageVos[3], DamageVos[4], DamageVos[5]);
				}
			}
		}

		protected override void HandleAfterOpenView()
		{
			// When showing only the own side, the enemy toggle is hidden.
			if (isMy)
			{
				enemyToggle.SetActive(false);
			}
		}

		protected override void HandleBeforeCloseView()
		{
			if (callBack != null)
				callBack();
		}

		#region Update

		private void UpdateValue(CacheDamageVo player, CacheDamageVo pet, CacheDamageVo pet2)
		{
			double player2DamageAll = player.DamageAll;
			double petDamageAll = 0d;
			if (pet != null)
			{
				// Pets are summed into a fresh record so the cached ones stay unchanged; the
				// combined in-use flag comes from the first pet only.
				CacheDamageVo sum = new CacheDamageVo();
				sum.IsBeUse = pet.IsBeUse;
				sum.AddValue(pet);
				sum.AddValue(pet2);
				pet = sum;
				petDamageAll = pet.DamageAll;
			}
			double totalDamage = player2DamageAll + petDamageAll;
			// Prevents division by zero; with no damage every share shows 0.
			if (totalDamage <= 0) totalDamage = 1;

			// Player 300 and pets 100 give a total of 400, shown as 75% and 25%.
			lTitle.text = player.Name + " (" + Math.Round(player2DamageAll * 100 / totalDamage) + "%)";

			if (pet != null && pet.IsBeUse)
			{
				rTitle.text = LanguageManager.GetWord("DamageInfoView_400") + Math.Round(petDamageAll * 100 / totalDamage) + "%)";
			}
			else
			{
				rTitle.text = LanguageManager.GetWord("DamageInfoView_200") + string.Format("[db0d0d]{0}[-]", LanguageManager.GetWord("DamageInfoView_300")) + "）";
			}

			UpdateValue(lList[0], player.DamageNomal, totalDamage);
			UpdateValue(lList[1], player.DamageGold, totalDamage);
			UpdateValue(lList[2], player.DamageWood, totalDamage);
			UpdateValue(lList[3], player.DamageWater, totalDamage);
			UpdateValue(lList[4], player.DamageFire, totalDamage);
			UpdateValue(lList[5], player.DamageEarth, totalDamage);

			UpdateValue(rList[0], pet == null ? 0 : pet.DamageNomal, totalDamage);
			UpdateValue(rList[1], pet == null ? 0 : pet.DamageGold, totalDamage);
			UpdateValue(rList[2], pet == null ? 0 : pet.DamageWood, totalDamage);
			UpdateValue(rList[3], pet == null ? 0 : pet.DamageWater, totalDamage);
			UpdateValue(rList[4], pet == null ? 0 : pet.DamageFire, totalDamage);
			UpdateValue(rList[5], pet == null ? 0 : pet.DamageEarth, totalDamage);
		}

		private void UpdateValue(GameObject obj, double value, double max)
		{
			// Bar fill is the share of the total: 150 of 600 gives 0.25 and the label "150 (25%)";
			// a zero value shows just "0".
			float proValue = (float)(value / max);
			obj.GetComponent<UISlider>().value = proValue;
			NGUITools.FindInChild<UILabel>(obj, "value").text = (value == 0 ? "0" : (Math.Round(value) + " (" + Math.Round(proValue * 100) + "%)"));
		}

		#endregion

		public delegate void Callback();

		/// <summary>
		/// isMy is stored before opening so HandleAfterOpenView can read it; the callback runs in
		/// HandleBeforeCloseView on each close.
		/// </summary>
		public void OpenView(bool isMy, Callback callBack = null)
		{
			this.isMy = isMy;
			this.callBack = callBack;
			OpenView();
		}
	}
}
