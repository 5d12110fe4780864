/*
 * Shows the first-payment reward panel: the player's character holding the reward weapon, up to
 * six reward items with colour effects, and one button whose label and action follow
 * MallMode.firstPayStatus. Init reads the reward lists from item data, fills the slots and sets
 * the static weaponId. Each open builds the character model if none exists and refreshes the
 * button. The button either leads the player to payment or, when the reward can be claimed, asks
 * MallControl for it and shows a waiting view. MallMode's dataUpdated events refresh the button
 * after the first-pay info or reward changes.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Tips;
using UnityEngine;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.Mall
{
	class FirstPayView : BaseView<FirstPayView>
	{
		/// <summary>
		/// Static, and set by initItems from the player's job; both the model and the tips view
		/// read it.
		/// </summary>
		public static uint weaponId = 0;
		private List<ItemContainer> items;
		private Vector3 modePoint;
		private Button btnPopTips;
		/// <summary>
		/// Reset to false each time a new model is built; Update changes the model's layer while it
		/// is false.
		/// </summary>
		private bool initAnimator;
		private UILabel labWeaponName;
		private UILabel labWeaponDesc;
		private Button btnGet;
		public RoleDisplay RoleModel;
		private GameObject roleBackground;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			roleBackground = FindChild("left/weapon/background");
			btnGet = FindInChild<Button>("right/btn_pay");
			btnGet.onClick = onGetClicked;

			btnPopTips = FindInChild<Button>("left/weapon/weaponbg");
			labWeaponName = FindInChild<UILabel>("left/name");
			labWeaponDesc = FindInChild<UILabel>("left/desc");
			items = new List<ItemContainer>();
			// The slots are the children item1 to item6; AddMissingComponent reuses an
			// ItemContainer that is already present.
			for (int i = 1; i <= 6; i++)
			{
				GameObject item = FindChild("right/items/item" + i);
				ItemContainer container = item.AddMissingComponent<ItemContainer>();
				container.initContainer();
				items.Add(container);
			}

			// Needs the slot list and the weapon labels found above.
			initItems();
			btnPopTips.onClick = onPopTipsClicked;
			NGUITools.SetLayer(FindChild("left/weapon"), LayerMask.NameToLayer("TopUI"));
		}

		protected override void HandleAfterOpenView()
		{
			loadWeaponModel();
			SetButtonStatus();
		}

		private void onGetClicked(GameObject go)
		{
			// In the CANNOT state, a message is shown if payment is closed; otherwise the mall
			// main view is switched to its pay tab by checking btn_pay.
			if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT)
			{
				if (!Singleton<LoginMode>.Instance.PaymentOpened)
				{
					MessageManager.Show(LanguageManager.GetWord("FirstPayView_100"), MessageManager.ShowType.NORMAL);
				}
				else
				{
					Singleton<MallMainView>.Instance.btn_pay.value = true;
				}
			}
			else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
			{
				// In the CANGET state, the reward request is sent and a waiting view opens on
				// btnGet; MallControl.Fun_29_10 closes it when the reply arrives. Any other status
				// does nothing.
				Singleton<MallControl>.Instance.GetFirstPayReward();
				Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
			}
		}

		private void onPopTipsClicked(GameObject go)
		{
			Singleton<EquipmentTipsView>.Instance.setPowerText("288");
			Singleton<EquipmentTipsView>.Instance.openViewByGoodsId(weaponId);
		}

		private void SetButtonStatus()
		{
			// CANNOT shows one label, or another when payment is closed, and keeps the button
			// enabled. CANGET shows its own label and stays enabled. Any other status disables the
			// button.
			if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANNOT)
			{
				btnGet.label.text = LanguageManager.GetWord("FirstPayView_200");
				if (!Singleton<LoginMode>.Instance.PaymentOpened)
				{
					btnGet.label.text = LanguageManager.GetWord("FirstPayView_300");
				}
				NGUITools.SetButtonEnabled(btnGet, true);
			}
			else if (Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET)
			{
				btnGet.label.text = LanguageManager.GetWord("FirstPayView_400");
				NGUITools.SetButtonEnabled(btnGet, true);
			}
			else
			{
				btnGet.label.text = LanguageManager.GetWord("FirstPayView_500");
				NGUITools.SetButtonEnabled(btnGet, false);
			}
		}

		private void loadWeaponModel()
		{
			// A model is built only when none exists or its root object is gone, so reopening the
			// view keeps the earlier model.
			if (RoleModel == null || RoleModel.GoBase == null)
			{
				initAnimator = false;
				RoleModel = new RoleDisplay();
				// Built from the player's job and fashion with the reward weapon; LoadRoleCallBack
				// places it once loading finishes.
				RoleModel.CreateRole(MeVo.instance.job, weaponId, 0, MeVo.instance.fashionId, 0, 0, 0, LoadRoleCallBack);
			}
		}

		public void LoadRoleCallBack(GameObject go)
		{
			roleBackground.SetActive(true);
			if (RoleModel != null && RoleModel.GoBase != null)
			{
				RoleModel.GoBase.transform.parent = roleBackground.transform;
				NGUITools.SetActive(RoleModel.GoBase, true);
				// Job 3 gets a lower offset than the other jobs. Job 1 is turned 180 degrees and
				// every other job 120 degrees.
				if (MeVo.instance.job == 3)
				{
					RoleModel.GoBase.transform.localPosition = new Vector3(-10f, -124f, -150f);
				}
				else
				{
					RoleModel.GoBase.transform.localPosition = new Vector3(10f, -94f, -150f);
				}
				if (MeVo.instance.job == 1)
				{
					RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
				}
				else
				{
					RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(120, Vector3.up);
				}

				RoleModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
				RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

				//隐藏裸模
				for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
				{
					Transform childe = RoleModel.GoCloth.transform.GetChild(i);
					// Only the child named Bip001 stays active under the clothing object; every
					// other child is hidden.
					if (childe.gameObject.name == "Bip001")
					{
						childe.gameObject.SetActive(true);
					}
					else
					{
						childe.gameObject.SetActive(false);
					}
				}
				//隐藏翅膀
				if (RoleModel.GoWing != null)
				{
					RoleModel.GoWing.gameObject.SetActive(false);
				}

				//重新显示武器
				FindChild("left/weapon/30055").SetActive(true);
			}
		}


		public override void Update()
		{
			//修改Animator的layer
			if (!initAnimator && RoleModel != null && RoleModel.GoCloth != null)
			{
				NGUITools.SetLayer(RoleModel.GoCloth, LayerMask.NameToLayer("Mode"));
			}

		}

		public override void RegisterUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated += DataUpdatedHandle;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdatedHandle;
		}

		protected override void HandleBeforeCloseView()
		{
		}

		public void DataUpdatedHandle(object sender, int code)
		{
			// Events that arrive while the view is closed are dropped; HandleAfterOpenView
			// refreshes the button on the next open.
			if (!IsOpened) return;

			// Both the first-pay info code and the reward code just refresh the button; other
			// codes are ignored.
			if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
			{
				SetButtonStatus();
			}
			else if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD)
			{
				SetButtonStatus();
			}
		}

		//付费奖励
		private void initItems()
		{
			// The goods record's other field gives vos1. vos1[0] is a goods id whose own other
			// list gives vos3, and the weapon is taken at index (job - 1) * 2, so job 2 reads
			// index 2.
			SysItemVo vo = BaseDataMgr.instance.getGoodsVo(600008);
			int[] vos1 = StringUtils.GetArrayStringToInt(vo.other);

			SysItemVo vo1 = BaseDataMgr.instance.getGoodsVo((uint)vos1[0]);
			int[] vos3 = StringUtils.GetArrayStringToInt(vo1.other);

			weaponId = (uint)vos3[(MeVo.instance.job - 1) * 2];

			SysEquipVo vo2 = BaseDataMgr.instance.getEquipVo(weaponId);
			labWeaponName.text = vo2.name;
			labWeaponDesc.text = vo2.desc;

			for (int i = 0; i < items.Count; i++)
			{
				// Reward pairs (goods id, count) start at index 2, and slot i uses vos1[(i+1)*2]
				// and the element after it. With Length 8, slots 0 to 2 pass (2, 4, 6 <= 6) and
				// use indices 2 to 7, while slots 3 to 5 are hidden.
				if (vos1.Length - 2 >= (i + 1) * 2)
				{
					items[i].SetActive(true);
					items[i].setTipsActive(true);
					items[i].setGoods((uint)vos1[(i + 1) * 2]);
					items[i].updateGoodsSprite();
					items[i].setItemCount((uint)vos1[(i + 1) * 2 + 1]);
					items[i].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
					createItemEffect(items[i]);
				}
				else
				{
					items[i].SetActive(false);
				}
			}
		}

		private void createItemEffect(ItemContainer item)
		{
			if (item != null)
			{
				string url = string.Empty;
				// Colours 2 to 7 each select an effect asset. Any other colour leaves url empty,
				// so the old effect is removed and nothing is loaded.
				switch (item.ItemVo.color)
				{
					case 2:
						url = "30045";
						break;
					case 3:
						url = "30046";
						break;
					case 4:
						url = "30047";
						break;
					case 5:
						url = "30048";
						break;
					case 6:
						url = "30049";
						break;
					case 7:
						url = "30050";
						break;
				}
				// Any existing child named effect is destroyed first, so a slot holds at most one
				// effect.
				GameObject effect = NGUITools.FindChild(item.gameObject, "effect");
				if (effect != null)
				{
					UnityEngine.Object.Destroy(effect);
				}
				if (!string.IsNullOrEmpty(url))
				{
					string strurl = UrlUtils.GetUIEffectUrl(url);
					AssetManager.Instance.LoadAsset<GameObject>(strurl, (GameObject obj1) =>
					{
						// The load finishes later. By then the view may be closed, or another load
						// may have added an effect, so the open check and the removal are repeated
						// here.
						if (IsOpened && obj1 != null)
						{
							effect = NGUITools.FindChild(item.gameObject, "effect");
							if (effect != null)
							{
								UnityEngine.Object.Destroy(effect);
								effect = null;
							}
							GameObject obj = GameObject.Instantiate(obj1) as GameObject;
							CommonEffectControler.DoGameObject(obj, strurl);

							// The effect takes a layer based on this view's layer: Viewport when
							// the view is on NGUI, TopUI otherwise.
							switch (LayerMask.LayerToName(gameObject.layer))
							{
								case "NGUI":
									NGUITools.SetLayer(obj, LayerMask.NameToLayer("Viewport"));
									break;
								default:
									NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
									break;
							}
							// Kept inactive while it is re-parented. Its local scale is saved and
							// restored after the parent change, and the name effect lets later
							// calls find and replace it.
							obj.SetActive(false);
							obj.name = "effect";
							Vector3 scale = obj.transform.localScale;
							obj.transform.parent = item.transform;
							obj.transform.localPosition = Vector3.zero;
							obj.transform.localScale = scale;
							obj.transform.localEulerAngles = Vector3.zero;
							obj.SetActive(true);
						}
					});
				}
			}
		}
	}
}
