/*
 * Shows the player's equipped items in ten slots beside a spinnable character model, and fills the
 * level, experience, combat power and VIP labels from MeVo. A host screen calls setParent with a
 * transform and a mode before opening. HandleAfterOpenView then docks the panel under that
 * transform, puts its depth one above the host's panel, fills the text and slots, and creates or
 * reuses the RoleDisplay model. While the view is open, RoleMode's dataUpdated event refreshes
 * either the text or the slots. A slot click either opens equipment tips or, in the crafting
 * modes, selects a weapon and raises the static AlchemyEquipSelected event.
 */
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.VIP;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.cmd;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Friend;
using com.game.utils;
using com.game.vo;
using com.game;
using com.net;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.TopLevel;
using com.game.consts;
using com.game.data;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;

namespace Com.Game.Module.Role.Equip
{
	/// <summary>
	/// One instance serves all four host screens; the mode set through setParent decides placement,
	/// panel depth, which buttons show and what a slot click does.
	/// </summary>
	public class EquipList : BaseView<EquipList>
	{
		/// <summary>
		/// 打开装备列表模式
		/// </summary>
		public enum OpenMode
		{
			/// <summary>
			/// 玩家装备界面打开模式
			/// </summary>
			RoleViewMode = 0,

			/// <summary>
			/// 玩家装备界面打开模式-炼制
			/// </summary>
			AlchemyViewMode = 1,

			/// <summary>
			/// 玩家装备界面打开模式-淬炼
			/// </summary>
			PolishMode = 2,

			/// <summary>
			/// 玩家装备界面打开模式-精炼
			/// </summary>
			RefineMode = 3
		};

		// 持有模型对象
		public RoleDisplay RoleModel;
		// 是否重登录。用于判断玩家切换角色。重设立绘
		public bool ReLoginTag = false;
		// 人物模型旋转
		private SpinWithMouse modelSpin;
		// 人物背景图
		private GameObject roleBackground;
		// 名字Lab
		private UILabel lab_rname;
		//战斗力
		private UILabel zhanLi;
		// 经验
		private UILabel lab_jy;
		// 经验条
		private UISlider sld_jy;
		//VIP Label
		private UILabel labVip;
		//Vip按钮
		private Button btn_vip;
		/// <summary>
		/// Holding this button shows flowerTips, built from the flower target table and the current
		/// charm.
		/// </summary>
		private Button btn_flower;
		private GameObject flowerTips;
		//属性列表
		private UILabel txtFlowerAttrList;
		//属性总结
		private UILabel txtFlowerAttrTotal;
		//当前魅力
		private UILabel txtFlowerCharm;
		/// <summary>
		/// 情侣按钮
		/// </summary>
		private Button btn_love;

		/// <summary>
		/// Tip panel shown only while btn_love is held; its text is rebuilt on every press.
		/// </summary>
		private GameObject loveTips;

		private UILabel txtLoverName;
		//属性总结
		private UILabel txtLoveAttrTotal;

		private UILabel txtIntimate;
		//属性列表
		private UILabel txtLoveAttrList;

		/// <summary>
		/// Set only by setParent, so it must be set before the view opens; HandleAfterOpenView and
		/// onEquipClicked both branch on it.
		/// </summary>
		private OpenMode _openMode;

		/// <summary>
		/// Transform the view is reparented under when it opens; it comes from setParent.
		/// </summary>
		public Transform parent;

		/// <summary>
		/// Hidden in Init; only the RoleViewMode branch of HandleAfterOpenView can show it again,
		/// when function 126 is open and the player is level 80 or higher.
		/// </summary>
		public Button btn_topLevel;

		//装备列表
		private List<ItemContainer> equipList = new List<ItemContainer>();

		/// <summary>
		/// 设置 打开模式
		/// </summary>
		/// <param name="openMode"></param>
		public void setParent(Transform transform, OpenMode openMode)
		{
			// Both values are read only when the view next opens, so calling this after opening
			// has no effect until it reopens.
			this.parent = transform;
			this._openMode = openMode;
		}

		public OpenMode GetOpenMode()
		{
			return _openMode;
		}

		public override string url
		{
			get { return "UI/Role/EquipList.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		public override ViewType viewType
		{
			get { return ViewType.CityView; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		protected override void Init()
		{
			// All widgets are found by path under the prefab, so renaming a child in the asset
			// breaks these lookups.
			btn_flower = FindInChild<Button>("Background/flower");
			flowerTips = FindChild("Background/flowerTips");
			txtFlowerAttrList = FindInChild<UILabel>("Background/flowerTips/txt/attrList");
			txtFlowerAttrTotal = FindInChild<UILabel>("Background/flowerTips/txt/totalAttr");
			txtFlowerCharm = FindInChild<UILabel>("Background/flowerTips/txt/curCharm");
			flowerTips.SetActive(false);

			btn_love = FindInChild<Button>("Background/love");
			loveTips = FindChild("Background/loveTips");
			txtLoverName = FindInChild<UILabel>("Background/loveTips/txt/loverName");
			txtLoveAttrTotal = FindInChild<UILabel>("Background/loveTips/txt/totalAttr");
			txtIntimate = FindInChild<UILabel>("Background/loveTips/txt/loveValue");
			txtLoveAttrList = FindInChild<UILabel>("Background/loveTips/txt/attrList");

			btn_topLevel = FindInChild<Button>("Background/toplvl");
			btn_topLevel.SetActive(false);
			// Closes every view before opening the top-level screen, so no other screen is left
			// open under it.
			btn_topLevel.onClick = delegate(GameObject e)
			{
				ViewManager.CloseAllView();
				Singleton<TopLevelView>.Instance.OpenView();
			};

			loveTips.SetActive(false);

			zhanLi = this.FindInChild<UILabel>("Background/zl");
			lab_rname = this.FindInChild<UILabel>("Background/rname");
			
			roleBackground = FindChild("rolebackground");

			sld_jy = this.FindInChild<UISlider>("Background/sld_jy");
			lab_jy = this.FindInChild<UILabel>("Background/sld_jy/label");
			btn_vip = this.FindInChild<Button>("Background/btn_vip");
			labVip = this.FindInChild<UILabel>("Background/btn_vip/label");
			btn_vip.onClick = OpenVIPView;

			// The spin component targets the model only after LoadRoleCallBack runs, because the
			// model loads asynchronously.
			modelSpin = NGUITools.FindInChild<SpinWithMouse>(roleBackground, "rolebackgroundl");
			// Builds the ten slot containers once per instance; later refreshes reuse them.
			GetLeftItemList();
		}

        /// <summary>
        /// 销毁角色
        /// </summary>
        public void DestroyRole()
        {
            // Nulling the field makes HandleAfterOpenView create a fresh model on the next open.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

		/// <summary>
		/// 关闭界面实际执行方法
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
            // The model lives outside this view's own hierarchy, so it is disposed here as well as
            // by the base teardown.
            DestroyRole();
        }


        /// <summary>
        /// 注册数据刷新
        /// </summary>
		public override void RegisterUpdateHandler()
		{
			// Subscribes to the shared RoleMode singleton; CancelUpdateHandler must remove the
			// same delegate, or the handler keeps running after the view closes.
			Singleton<RoleMode>.Instance.dataUpdated += UpdateInfoHander;
		}

		/// <summary>
		/// 取消注册数据更新器
		/// </summary>
		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= UpdateInfoHander;
		}

		/// <summary>
		/// 更改
		/// </summary>
		/// <param name="code"></param>
		private void UpdateInfoHander(object sender, int code)
		{
			// Both checks are independent ifs, so one code can refresh text and slots if both
			// constants share a value.
			if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR || //人物属性
			    code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO) //人物升级
			{
				ShowText();
			}
			if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP) //装备信息
			{
				UpdateEquipInfo();
			}
		}

		/// <summary>
		/// 打开VIP界面
		/// </summary>
		/// <param name="go"></param>
		private void OpenVIPView(GameObject go)
		{
			// Closes both possible host screens before opening the VIP view, so it opens with
			// neither host behind it.
			Singleton<AlchemyView>.Instance.CloseView();
			Singleton<RoleView>.Instance.CloseView();
			Singleton<VIPView>.Instance.OpenView();
		}
		/// <summary>
		/// 按下情人按钮
		/// </summary>
		private void onLovePress(GameObject go, bool state)
		{
			// NGUI sends true on press and false on release, so the tip is visible only while the
			// button is held.
			loveTips.SetActive(state);
			if (state)
			{
				// Moves the tip onto the TopUI layer so it draws above the other layers.
				NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
				updateLoveTips();
			}
		}
		/// <summary>
		/// 跟新情人面板
		/// </summary>
		private void updateLoveTips()
		{
			// Having a partner is judged only by a non-empty loveName; affection stays 0 when
			// there is no partner or the friend list has no entry for loveId.
			bool isHaveLove = !string.IsNullOrEmpty(MeVo.instance.loveName);
            string str = LanguageManager.GetWord("EquipList_1100");
			uint intimate = 0;
			if (isHaveLove)
			{
				str = ColorUtils.GetColorText("[B258F7]", MeVo.instance.loveName) + LanguageManager.GetWord("EquipList_1200");
				PCustomDataType.PRelationInfo pRelationInfo = Singleton<FriendMode>.Instance.GetFriendInfo(MeVo.instance.loveId);
				if (pRelationInfo != null)
				{
					intimate = pRelationInfo.intimate;
				}
			}
			txtLoverName.text = str;
			Dictionary<uint, object> listDic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();

			SysIntimateTargetVo curObj = null;
			str = string.Empty;
			int[] vec = null;
			// Each target's att string is parsed into an attribute id (vec[0]) and a value
			// (vec[1]). Reached targets are listed in green, and the rest in grey with their
			// required affection. curObj ends as the last reached target in enumeration order; for
			// example, with targets at 10, 50 and 100 and affection 60, it ends as the 50 entry.
			foreach (SysIntimateTargetVo listVo in listDic.Values)
			{
				vec = StringUtils.GetStringToInt(listVo.att);
				if (intimate >= listVo.intimate)
				{
					curObj = listVo;
					str += ColorUtils.GetColorText("[03cc04]", string.Format(LanguageManager.GetWord("EquipList_1300"), VoUtils.GetRoleAttr(vec[0]), vec[1])); //属性
				}
				else
				{
                    str += ColorUtils.GetColorText("[a3a3a3]", string.Format(LanguageManager.GetWord("EquipList_1400"), VoUtils.GetRoleAttr(vec[0]), vec[1], listVo.intimate)); //属性
				}
			}

			txtLoveAttrList.text = str;

			txtIntimate.text = string.Format(LanguageManager.GetWord("EquipList_1500"),
				ColorUtils.GetColorText("[03cc04]", intimate.ToString())); //当前魅力

			// With no target reached, only the plain summary word is shown; otherwise the att_sum
			// of the last reached target gives the total.
			if (curObj == null)
			{
				str = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("EquipList_1600")); //属性总结：
			}
			else
			{
				vec = StringUtils.GetStringToInt(curObj.att_sum);
				str = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("EquipList_1700")), VoUtils.GetRoleAttr(vec[0]), vec[1]); //属性总结
			}
			//计算属性总和
			txtLoveAttrTotal.text = str;
		}

		/// <summary>
		/// 按下鲜花按钮
		/// </summary>
		private void onFlowerPress(GameObject go, bool state)
		{
			flowerTips.SetActive(state);
			if (state)
			{
				// Charm is read from FlowerMode on each press, so the tip always shows the current
				// value.
				this.showFlowerTips(Singleton<FlowerMode>.Instance.MyCharm);
			}
		}

		/// <summary>
		/// 显示鲜花弹窗
		/// </summary>
		private void showFlowerTips(uint curCharm)
		{
			NGUITools.SetLayer(flowerTips, LayerMask.NameToLayer("TopUI"));

			Dictionary<uint, object> listDic = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
			SysFlowerTargetVo curObj = null;
			string str = string.Empty;
			int[] vec = null;
			// Same rule as the love tip. For example, with charm 60 and targets at 10, 50 and 100,
			// the first two lines are green, the third is grey and shows 100, and curObj is the 50
			// target.
			foreach (SysFlowerTargetVo listVo in listDic.Values)
			{
				if (curCharm >= listVo.charm)
				{
					curObj = listVo;
				}
				vec = StringUtils.GetStringToInt(listVo.att);

				if (curCharm >= listVo.charm)
				{
					str += string.Format("[03cc04]{0}[-]", (string.Format(LanguageManager.GetWord("EquipList_100"), VoUtils.GetRoleAttr(vec[0]), vec[1]))); //属性
				}
				else
				{
					str += string.Format("[a3a3a3]{0}[-]", (string.Format(LanguageManager.GetWord("EquipList_200"), VoUtils.GetRoleAttr(vec[0]), vec[1], listVo.charm))); //属性
				}

			}

			txtFlowerAttrList.text = str;

			// The charm value goes straight into an NGUI color tag; [-] closes the color.
			txtFlowerCharm.text = LanguageManager.GetWord("EquipList_300") +
			                      string.Format("[03cc04]{0}[-]", (curCharm)); //当前爱心数量


			if (curObj == null)
			{
				str = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("EquipList_400")); //属性总结：
			}
			else
			{
				vec = StringUtils.GetStringToInt(curObj.att_sum);
				str = string.Format("[FED600]{0}[-]", (string.Format(LanguageManager.GetWord("EquipList_500"), VoUtils.GetRoleAttr(vec[0]), vec[1]))); //属性总结
			}

			txtFlowerAttrTotal.text = str;
		}

		/// <summary>
		/// Called on open and on attribute or level-up updates. For example, exp 300 of expFull
		/// 1200 sets the slider to 0.25 and the label to 300/1200.
		/// </summary>
		public void ShowText()
		{
			// vip
			this.labVip.text = MeVo.instance.vip.ToString();
			// 战力
			zhanLi.text = MeVo.instance.FightPoint.ToString();
			// 角色名
			this.lab_rname.text = "Lv." + MeVo.instance.Level + " " + MeVo.instance.Name;
			// 经验
			sld_jy.value = ((float)MeVo.instance.exp) / ((float)MeVo.instance.expFull);
			lab_jy.text = MeVo.instance.exp + "/" + MeVo.instance.expFull;
		}

		/// <summary>
		/// 显示玩家模型渲染
		/// </summary>
		/// <param name="go"></param>
		public void LoadRoleCallBack(GameObject go)
		{
			// Runs once per RoleDisplay.CreateRole and spins the model's first child at speed 3.
			if (RoleModel == null || RoleModel.GoBase == null)
			{
				return;
			}
			modelSpin.target = RoleModel.GoBase.transform.GetChild(0);
			modelSpin.speed = 3f;

            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
			{
				// Scales by 0.8 on each load; a reused model goes through SetModelPosition instead
				// and is not scaled again.
				RoleModel.GoBase.transform.localScale *= 0.8f;
			}
			SetModelPosition();
		}

        /// <summary>
        /// 设置 人物模型
        /// </summary>
        public void SetModelPosition()
        {
            // Does nothing until both the base and cloth objects exist, so calling it before
            // loading finishes is ignored.
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                //左偏一点
                RoleModel.GoBase.transform.localPosition = new Vector3(-5f, -104f, 0f);
                // Turns the model 180 degrees about the vertical axis.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
                // The collider on the cloth object is disabled so the model does not take clicks
                // meant for the panel.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
		/// 打开界面
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			//会同时触发onPress,所以需要点击背景。
			btn_flower.onPress = onFlowerPress;
			btn_love.onPress = onLovePress;

			// Reparenting uses the transform given to setParent. Each mode then sets its own
			// offset and sets depth to the host panel's depth plus one, so the list draws above
			// that host.
			transform.parent = parent;
			if (_openMode == OpenMode.AlchemyViewMode)
			{
				transform.localPosition = new Vector3(-350, -20, 0);
				gameObject.GetComponent<UIPanel>().depth = Singleton<AlchemyView>.Instance.gameObject.GetComponent<UIPanel>().
					depth + 1;
			}
			else if (_openMode == OpenMode.PolishMode)
			{
				transform.localPosition = new Vector3(-148, -16, 0);
				gameObject.GetComponent<UIPanel>().depth = Singleton<PolishView>.Instance.gameObject.GetComponent<UIPanel>().
					depth + 1;
			}
			else if (_openMode == OpenMode.RoleViewMode)
			{
				transform.localPosition = new Vector3(-410, -8, 0);
				gameObject.GetComponent<UIPanel>().depth = Singleton<RoleView>.Instance.gameObject.GetComponent<UIPanel>().
					depth + 1;
				transform.localScale = Vector3.one;
				// Only in RoleViewMode is the top-level button shown again; the other modes leave
				// it as Init left it, hidden.
				btn_topLevel.SetActive(GameConfig.isFuncOpen(126) && MeVo.instance.Level >= 80);
			}
			else if (_openMode == OpenMode.RefineMode)
			{
				transform.localPosition = new Vector3(-154, -16, 0);
				gameObject.GetComponent<UIPanel>().depth = Singleton<RefineView>.Instance.gameObject.GetComponent<UIPanel>().
					depth + 1;
			}
			roleBackground.SetActive(true);

			SetBtnFlowerActive();
			// Opening clears any previous selection and highlight before the slots are refilled.
			SetSelectItem(null);
			ShowText();
			UpdateEquipInfo();

			SetLove();

			// ReLoginTag forces the old model to be disposed, so the next step builds one for the
			// current character's job, weapon, fashion and wing.
			if (ReLoginTag)
			{
				DestroyRole();
				ReLoginTag = false;
			}

			// Model creation is asynchronous; placement of a new model happens in
			// LoadRoleCallBack, and an existing model is placed at once.
			if (null == RoleModel)
			{
				RoleModel = new RoleDisplay();
				RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar,
					MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar,
					LoadRoleCallBack);
			}
			else
			{
				SetModelPosition();
			}

			// In the FUNCTION_MODE.TW_CHECK mode the VIP button is hidden after everything else is
			// set up.
			if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				btn_vip.SetActive(false);
			}
		}

		private void SetLove()
		{
			bool isHaveLove = !string.IsNullOrEmpty(MeVo.instance.loveName);
			// Picks the filled or the empty heart sprite depending on whether loveName is set.
			btn_love.GetComponent<UISprite>().spriteName = isHaveLove ? "xinxing" : "xinxing_1";
		}

		//设置鲜花按钮
		public void SetBtnFlowerActive()
		{
			// Flower and love buttons exist only on the role screen; every crafting mode hides
			// them.
			btn_flower.SetActive(_openMode == OpenMode.RoleViewMode);
			btn_love.SetActive(_openMode == OpenMode.RoleViewMode);
		}

		/// <summary>
		/// 关闭界面前
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
            // The background holding the model is hidden before the base close runs. If RoleView
            // is still active, RolePropView is told to show its own equipment list again.
            roleBackground.SetActive(false);
			base.HandleBeforeCloseView();
			if (Singleton<RoleView>.Instance.gameObject != null && Singleton<RoleView>.Instance.gameObject.activeInHierarchy)
				Singleton<RolePropView>.Instance.showRolePropEquipList();
		}

		public override void CloseView()
		{
			base.CloseView();
		}

		/// <summary>
		/// 初始化初始列表
		/// </summary>
		private void InitDefalutEquipItem()
		{
			// Slot index i runs from 1, so slot n gets the language key Equip.Pos followed by n
			// (Equip.Pos1 to Equip.Pos10).
			int i = 1;
			UILabel curLabel;
			foreach (ItemContainer vo in this.equipList)
			{
				Singleton<ItemManager>.Instance.InitItem(vo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Equip);
				vo.FindInChild<UILabel>("pos").text = LanguageManager.GetWord("Equip.Pos" + i);
				curLabel = vo.FindInChild<UILabel>("stren");
				curLabel.text = string.Empty;
				// The text was just emptied, so the strengthen badge background is always hidden
				// here.
				NGUITools.SetActive(vo.FindInChild<UISprite>("stren/bg"), curLabel.text != string.Empty);
				vo.FindInChild<UISprite>("icon").alpha = 0f;
				vo.FindInChild<UISprite>("pzk").alpha = 0f;
				// Empty slots get the empty icon, hidden artwork and disabled input until
				// UpdateEquipInfo fills them.
				vo.isEnabled = false;
				vo.background.color = Color.white;
				vo.setTipsActive(false);
				vo.setGoods(0, 0, true);
				// Only the first six slots have a jiantou arrow. Its bobbing tween (10 units up,
				// 0.5 s, ping-pong loop) is created once and reused, then hidden; UpdateEquipInfo
				// decides when to show it.
				if (i < 7)
				{
					UISprite jian = NGUITools.FindInChild<UISprite>(vo.gameObject, "jiantou");
					TweenPosition jiantweenpos = jian.GetComponent<TweenPosition>();
					if (jiantweenpos == null)
					{
						jiantweenpos = TweenPosition.Begin(jian.gameObject, 0.5f, new Vector3(jian.transform.localPosition.x,
							jian.transform.localPosition.y + 10));
						jiantweenpos.method = UITweener.Method.PingPong;
						jiantweenpos.style = UITweener.Style.Loop;
					}
					NGUITools.SetActive(jian, false);
				}
				i++;
			}
		}

		/// <summary>
		/// Static, so subscribers stay attached across instances of this view and must unsubscribe
		/// themselves.
		/// </summary>
		public static event AlchemyEquipNotification AlchemyEquipSelected;

		private void GetLeftItemList()
		{
			// Clearing first keeps the list at exactly ten entries; list index i-1 matches slot
			// item i.
			equipList.Clear();

			for (int i = 1; i <= 10; i++)
			{
				// AddMissingComponent reuses an ItemContainer if the prefab already has one.
				ItemContainer vo = FindChild("Background/left/item" + i).AddMissingComponent<ItemContainer>();
				vo.onClick = onEquipClicked;
				vo.highLight = FindInChild<UISprite>("Background/left/item" + i + "/hightlight");
				equipList.Add(vo);
			}

			InitDefalutEquipItem();
		}

		/// <summary>
		/// 获得第一个装备。。。用于新手引导~~~
		/// </summary>
		/// <returns></returns>
		public ItemContainer GetFirstEquip()
		{
			// Returns the slot with position 1 whether or not it holds equipment.
			if (null != equipList && equipList.Count > 0)
			{
				return equipList[0];
			}
			return null;
		}

		public ItemContainer GetEquipByPos(int pos)
		{
			// pos is 1-based. For example, pos 3 returns equipList[2], and any pos above the slot
			// count, here 10, returns null.
			if (equipList.Count < pos)
			{
				return null;
			}
			return equipList[pos - 1];
		}

		private void onEquipClicked(GameObject go)
		{
			// In RoleViewMode the click opens tips for whatever GoodsInfo the slot holds. In the
			// three crafting modes, only equipment whose type is 1 (weapon) can be selected.
			ItemContainer vo = go.GetComponent<ItemContainer>();
			if (_openMode == OpenMode.RoleViewMode)
			{
				Singleton<EquipmentTipsView>.Instance.openViewByGoodsId(vo.GoodsInfo, PopupRule.Click);
			}
			else if (_openMode == OpenMode.AlchemyViewMode || _openMode == OpenMode.PolishMode || _openMode == OpenMode.RefineMode)
			{
				if (vo.EquipVo.type == 1) //武器
				{
					SetSelectItem(vo);
					if (null != AlchemyEquipSelected && null != vo)
					{
						// Highlighting happens first, then subscribers get the chosen container.
						AlchemyEquipSelected(vo);
					}
				}
				else
				{
					// The message text comes from the mode: crafting, polishing and refining each
					// have their own word, inserted into EquipList_600.
					string modeStr = string.Empty;
					switch (_openMode)
					{
						case OpenMode.AlchemyViewMode:
							modeStr = LanguageManager.GetWord("EquipList_700"); //炼制界面不能炼制此装备
							break;
						case OpenMode.PolishMode:
							modeStr = LanguageManager.GetWord("EquipList_800"); //淬炼系统不能淬炼此装备
							break;
						case OpenMode.RefineMode:
							modeStr = LanguageManager.GetWord("EquipList_1900"); //强化界面不能强化此装备
							break;
						default:
							break;
					}
					MessageManager.Show(string.Format(LanguageManager.GetWord("EquipList_600"),
						modeStr), MessageManager.ShowType.NORMAL);
				}
			}
		}

		public ItemContainer currentSelectedItem;

		/// <summary>
		/// Passing null clears every highlight; any other value highlights only the matching slot.
		/// </summary>
		public void SetSelectItem(ItemContainer selectItem)
		{
			currentSelectedItem = selectItem;
			foreach (ItemContainer vo in equipList)
			{
				if (vo == selectItem)
				{
					NGUITools.SetActive(vo.highLight, true);
				}
				else
				{
					NGUITools.SetActive(vo.highLight, false);
				}
			}
		}

		/// <summary>
		/// Adds the fightPoint of each equipped item's first equip record, counting only items
		/// whose position is below 7. For example, pos 2 with 500 and pos 8 with 300 gives 500.
		/// </summary>
		public double getEquipmentsTotalPower()
		{
			double power = 0f;

			List<PCustomDataType.PGoods> listpg = Singleton<RoleMode>.Instance.equipList;
			foreach (PCustomDataType.PGoods pg in listpg)
			{
				if (BaseDataMgr.instance.getEquipVo(pg.goodsId).pos < 7)
					power += pg.equip[0].fightPoint;
			}

			return power;
		}

		/// <summary>
		/// 更新装备属性
		/// </summary>
		private void UpdateEquipInfo()
		{
			// All slots are reset to empty first, then only slots holding equipment are filled. The
			// equipment's pos picks the slot, so pos 4 updates equipList[3], and goods with no
			// SysEquipVo are skipped.
			InitDefalutEquipItem();
			List<PCustomDataType.PGoods> listpg = Singleton<RoleMode>.Instance.equipList;
			foreach (PCustomDataType.PGoods pg in listpg)
			{
				var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
				if (vo == null)
				{
					continue;
				}
				var item = equipList[vo.pos - 1];
				item.setTipsActive(false);
				item.setGoods(pg.goodsId, pg.id, true);

				item.FindInChild<UILabel>("pos").text = string.Empty;
				Singleton<ItemManager>.Instance.InitItem(item, pg.goodsId, ItemType.Equip);
				var curLabel = item.FindInChild<UILabel>("stren");
				// A strengthen level above 0 shows as text like +5 with its badge; level 0 leaves
				// both hidden.
				curLabel.text = pg.equip[0].stren > 0 ? "+" + pg.equip[0].stren : string.Empty;
				NGUITools.SetActive(item.FindInChild<UISprite>("stren/bg"), curLabel.text != string.Empty);

				item.FindInChild<UISprite>("icon").alpha = 1f;
				item.FindInChild<UISprite>("pzk").alpha = 1f;

				item.FindInChild<UISprite>("icon").MakePixelPerfect();
				item.FindInChild<UISprite>("pzk").MakePixelPerfect();

				item.isEnabled = true;
				// The frame sprite comes from the first equip record's color.
				item.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(pg.equip[0].color);

				//更新炼制界面装备.图片
				Singleton<AlchemyView>.Instance.updateAlchemyEquip(pg.id);

                UISprite jian = NGUITools.FindInChild<UISprite>(item.gameObject, "jiantou");
                if (jian != null)
                {
					// Upgrade arrows show only in AlchemyViewMode, and only for items AlchemyMode
					// reports as able to be strengthened or upgraded.
					NGUITools.SetActive(jian, _openMode == OpenMode.AlchemyViewMode && Singleton<AlchemyMode>.Instance.checkEquipCanStrenOrUp(pg));
                }
			}

			// Listeners are told the slots are filled, with a null argument, after every refresh.
			if (null != EquipListLoadFinished)
			{
				EquipListLoadFinished(null);
			}
			// Reapplies the stored selection, because refilling the slots does not restore
			// highlights on its own.
			SetSelectItem(currentSelectedItem);
		}

		private bool _firstLoadEquipments = true;
		public static event UIWidgetContainer.VoidDelegate EquipListLoadFinished;
	}
}
