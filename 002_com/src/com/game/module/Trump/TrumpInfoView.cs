/*
 * A Unity NGUI panel for one trump: it shows level and exp, soul-stone progress, five equipment
 * slots, and skill and property sub-panels that swap in with tweens. Init finds the widgets, wires
 * the buttons and builds the child views. OpenView looks up the trump and fills everything through
 * SetTrumpInfo. Buttons send evolve, quality-up, embed and chat-show requests through TrumpControl
 * or open other views. Results come back through DataUpdated, which listens to TrumpMode and
 * GoodsMode, reloads the shared currentTrump, and then refreshes widgets or opens result views
 * according to a numeric code.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.vo;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using com.u3d.bases.display.character;
using com.game;
using com.game.module.ChangeName;
using com.game.module.effect;
using com.game.utils;

namespace Com.Game.Module.Trump
{
	
	class TrumpInfoView : BaseView<TrumpInfoView>
	{
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}
		
		private UILabel lvLabel;
		
		private UIToggle skill;
		
		private UIToggle property;

		/// <summary>
		/// The toggle whose sub-panel is showing, or null before the first OpenView; OnStateChange
		/// compares against it so that clicking the tab already shown does not replay its tween.
		/// </summary>
		private UIToggle current;
		
		public TrumpSkillView skillView;
		
		public TrumpPropertyView propertyView;

		/// <summary>
		/// One-shot hook: SkillPlayEnd calls it after the skill panel's forward tween ends, then
		/// clears it.
		/// </summary>
		public EventDelegate.Callback TweenPlayEndCallback;
		
		/// <summary>
		/// Holds the five slot objects, named "1" to "5"; list index i is slot position i+1, and
		/// OnEquipClick reads the position back from the object name.
		/// </summary>
		private List<GameObject> equipObjs;
		
		public TrumpVo currentTrump;
		
		private GameObject petTips;
		
		private GameObject equipTip;
		
		private GameObject light;
		
		private GameObject chose;
		
		private uint choseItemId;
		
		/// <summary>
		/// One-shot hook that runs at the end of OpenView and is then cleared, so it fires on one
		/// opening only.
		/// </summary>
		public EventDelegate.Callback GuideAfterOpenPetInfoView = null;

		public Button GuideEquipButton;
		
		public Button btn_expItem ;

		public Button btn_show;

		public Button btn_cn;

		private Button btnEvolve;
		private Button btnUpgrade;
		
		private GameObject effectGo;

		public TrumpInfoView()
		{

		}
		
		protected override void Init()
		{
			lvLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/level");
			btn_expItem = NGUITools.FindInChild<Button>(gameObject,"info/btn_expItem");
			btn_expItem.onClick = onBtnExpItemClick;
			btn_show = NGUITools.FindInChild<Button>(gameObject,"info/btn_show");
			btn_show.onClick = ShowToChat;

			btn_cn = NGUITools.FindInChild<Button>(gameObject, "info/btn_cn");
			btn_cn.onClick = ChangeName;
			
			skill = NGUITools.FindInChild<UIToggle>(gameObject, "info/function/btn_skill");
			skill.onStateChange = OnStateChange;
			
			property = NGUITools.FindInChild<UIToggle>(gameObject, "info/function/btn_property");
			property.onStateChange = OnStateChange;
			
			// Child views already assigned are reused, but initView still binds them to this
			// panel's children.
			if (skillView == null)
			{
				skillView = new TrumpSkillView();
			}
			
			skillView.initView(NGUITools.FindChild(gameObject,"skill"));
			
			if (propertyView == null)
			{
				propertyView = new TrumpPropertyView();
			}
			
			// The property view also takes a tips object from the parent TrumpView, so that view's
			// instance must already have its gameObject.
			propertyView.initView(NGUITools.FindChild(gameObject, "property"),
				NGUITools.FindChild(Singleton<TrumpView>.Instance.gameObject,"tips/zizhiTips"));
			
			equipObjs = new List<GameObject>();

			// Builds exactly five slots; GetGuideEquip and GuideEquipButton index into this list
			// and rely on that count.
			for (int i = 0; i <= 4; i++)
			{
				GameObject obj = NGUITools.FindChild(gameObject,"info/equips/"+ (i+1));
				obj.GetComponent<Button>().onClick = OnEquipClick;
				NGUITools.FindInChild<UISprite>(obj, "tipicn").atlas = AtlasManager.Instance.GetAtlas("common");
				equipObjs.Add(obj);
			}
			
			GuideEquipButton = equipObjs[0].GetComponent<Button>();
			
			currentTrump = null;

			btnEvolve = NGUITools.FindInChild<Button>(gameObject,"info/function/evolve");
			btnEvolve.onClick = OnEvolveClick;

			btnUpgrade = NGUITools.FindInChild<Button>(gameObject, "info/function/upgrade");
			btnUpgrade.onClick = OnUpgradeClick;
			
			petTips = NGUITools.FindChild(Singleton<TrumpView>.Instance.gameObject,"tips/labeltips");

			NGUITools.FindInChild<Button>(gameObject, "info/stone/add").onClick = OnAddStoneClick;
			
			// Each button background gets an effect child named "30053"; SetTrumpEquips finds it
			// by that path to switch it on or off.
			loadEffect(this.FindInChild<Transform>("info/function/evolve/background").gameObject);
			loadEffect(this.FindInChild<Transform>("info/function/upgrade/background").gameObject);
		}

		/// <summary>
		/// The cost is the first integer in the diam string of price entry 4202; the rename view
		/// opens only when the diamond check returns true.
		/// </summary>
		private void ChangeName(GameObject go)
		{
			int cost = StringUtils.GetStringToInt(BaseDataMgr.instance.GetSysPriceVos(4202).diam)[0];
			if (GoodsConst.isDiamEnough(cost, () =>
			{
				CloseView();
				Singleton<TrumpView>.Instance.CloseView();
				
			}))
			{
				Singleton<ChangeNameControl>.Instance.OpenChangePetNameView((uint)currentTrump.Id, cost);
			}
		}

		/// <summary>
		/// Loads effect "30053" asynchronously and attaches one instance under parent; the callback
		/// does nothing if the parent is gone or the load returned null.
		/// </summary>
		private void loadEffect(GameObject parent)
		{
			string url = UrlUtils.GetUIEffectUrl("30053");
			AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
			{
				if (parent == null)
					return;
				if (obj1 != null)
				{
					// Any earlier copy under the same parent is destroyed first, so repeated loads
					// leave a single instance.
					effectGo = NGUITools.FindChild(parent, "30053");
					if (effectGo != null)
					{
						GameObject.Destroy(effectGo);
						effectGo = null;
					}

					GameObject effectObj = UnityEngine.Object.Instantiate(obj1) as GameObject;
					CommonEffectControler.DoGameObject(effectObj, url);
					// A parent on the "NGUI" layer puts the effect on "Viewport"; any other layer
					// puts it on "TopUI".
					switch (LayerMask.LayerToName(parent.layer))
					{
						case "NGUI":
							NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("Viewport"));
							break;
						default:
							NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
							break;
					}

					effectObj.SetActive(false);
					effectObj.name = "30053";
					// The prefab scale is captured before reparenting and written back after, so
					// the effect keeps its own scale under the new parent.
					Vector3 player_scale = effectObj.transform.localScale;
					effectObj.transform.parent = parent.transform;
					effectObj.transform.localPosition = Vector3.zero;
					effectObj.transform.localScale = player_scale;
					effectObj.transform.localEulerAngles = Vector3.zero;
					effectObj.SetActive(true);
				}
			}, null, true, true);
		}
		
		/// <summary>
		/// The trump is found by trumpId; the skill view receives it before SetTrumpInfo, which
		/// asks that view to draw its skills.
		/// </summary>
		public void OpenView(uint trumpId) 
		{
			base.OpenView();

			currentTrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);

			skillView.currentTrumpVo = currentTrump;

			SetTrumpInfo();

			// Only on the first opening is the skill tab selected, which runs OnStateChange
			// through the toggle; later openings keep the last tab.
			if (current == null)
			{
				skill.value = true;
			}
			
			if (GuideAfterOpenPetInfoView != null)
			{
				GuideAfterOpenPetInfoView();
				GuideAfterOpenPetInfoView = null;
			}

			// The rename button appears only when function 130 is open and the trump's system data
			// has control set.
			btn_cn.SetActive(GameConfig.isFuncOpen(130) && currentTrump.SysTrump.control);
		}
		
		/// <summary>
		/// Both models feed DataUpdated, which tells them apart by sender; CancelUpdateHandler must
		/// remove the same pair.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
			
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
			
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
		}

		private void OnAddStoneClick(GameObject obj)
		{
			if (currentTrump != null)
			{
				Singleton<TrumpSourceView>.Instance.show(currentTrump.trumpId);
			}
		}

		
		private void SkillPlayEnd()
		{
			if (TweenPlayEndCallback != null)
			{
				
				TweenPlayEndCallback();
				
				TweenPlayEndCallback = null;
			}
		}
		
		/// <summary>
		/// Both tabs share this handler; UIToggle.current tells which one fired, and a toggle
		/// turning off (state false) is ignored.
		/// </summary>
		void OnStateChange(bool state)
		{
			if (state && UIToggle.current == skill && current != skill)
			{
				// The old panel is reversed before current changes, because PlayReverse reads
				// current to pick the panel.
				PlayReverse();
				current = skill;

				// Hooks SkillPlayEnd to the end of the skill tween so that TweenPlayEndCallback
				// runs once the panel has finished sliding in.
				EventDelegate.Add(skillView.tweenPlay.OnEnd,SkillPlayEnd);
				
				skillView.PlayForward();
				
			}
			else if (state && UIToggle.current == property && current != property)
			{
				PlayReverse();
				current = property;
				propertyView.PlayForward();
			}
		}
		
		private void OnEquipClick(GameObject obj)
		{
			// The slot position (1 to 5) comes from the clicked object's name; the item id stays 0
			// when no trump is loaded.
			int pos = int.Parse(obj.name);
			uint itemId = 0;
			if(currentTrump != null)
			{
				itemId = (uint)TrumpLogic.GetNeedEquip(currentTrump.pTrump, pos);
			}
			
			Singleton<TrumpEquipView>.Instance.OpenView(itemId, pos,currentTrump.trumpId);
		}
		
		/// <summary>
		/// Reverses whichever panel is current; with current null nothing plays.
		/// </summary>
		void PlayReverse()
		{
			if (current == property)
			{
				propertyView.PlayReverse();
			}
			if (current == skill)
			{
				skillView.PlayReverse();
			}
		}

		/// <summary>
		/// The tip label lives on TrumpView; its text is set before its tween starts.
		/// </summary>
		public void PlayPetTips(string text)
		{
			petTips.SetActive(true);

			petTips.GetComponent<UILabel>().text = text;

			petTips.GetComponent<TweenPlay>().PlayForward();
		}

		private void SetTrumpInfo()
		{
			PTrump trump = currentTrump.pTrump;

			SysTrumpVo petVo = currentTrump.SysTrump;
			
			if (currentTrump != null)
			{
				// The level row supplies the exp needed at the current level; for example exp 30
				// of 120 gives a slider at 0.25 and the label "30/120".
				SysTrumpGropUp upVo = BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(trump.level);

				float UpExp = upVo.exp;
				
				lvLabel.text = LanguageManager.GetWord("TrumpInfoView_100") + trump.level;

				NGUITools.FindInChild<UISlider>(gameObject, "info/expbar").value = (float) trump.exp/UpExp; 
			
				NGUITools.FindInChild<UILabel>(gameObject,"info/expbar/label").text = trump.exp+"/"+UpExp;

				// AddMissingComponent reuses the ItemContainer on later refreshes instead of
				// adding another.
				ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/stone/item")).initContainer();
				
				item.setGoods((uint)petVo.soul_id, 0, true);

				item.updateGoodsSprite();

				int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)petVo.soul_id);

				float needCount = 0;
				
				// Below max star the bar shows stones owned against stones needed for the next
				// star, e.g. 3 of 10 gives 0.3 and "3/10"; at max star the bar is full and shows
				// fixed text.
				if (trump.star < TrumpLogic.MaxStar)
				{
					
					needCount = TrumpLogic.GetNeedStone(petVo.id, trump.star, true);

					NGUITools.FindInChild<UISlider>(gameObject, "info/stone/num").value = (float) count /needCount; 
				
					NGUITools.FindInChild<UILabel>(gameObject,"info/stone/num/label").text = count+"/"+needCount;

				}
				else
				{
					NGUITools.FindInChild<UISlider>(gameObject, "info/stone/num").value = 1; 
				
					NGUITools.FindInChild<UILabel>(gameObject,"info/stone/num/label").text = LanguageManager.GetWord("TrumpInfoView_200");
				}

				skillView.SetPetSkill(currentTrump);

				SetTrumpEquips(currentTrump.pTrump);
				
				propertyView.SetPetProperty(currentTrump);
			}
		}

		/// <summary>
		/// Sets each slot's icon and label from its CheckEquip state, then the button effects and
		/// the upgrade button's text.
		/// </summary>
		private void SetTrumpEquips(PTrump trump )
		{
			// Counts slots in the HAVE state; at least one switches the upgrade button's label.
			int canUp = 0;

			for (int i = 0;i < equipObjs.Count; i++)
			{
				int type = TrumpLogic.CheckEquip(trump, i + 1);

				int itemId = TrumpLogic.GetNeedEquip(trump, i + 1);
				
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemId);
				
				UILabel lab = NGUITools.FindInChild<UILabel>(equipObjs[i], "label");
				
				UISprite sprite = NGUITools.FindInChild<UISprite>(equipObjs[i], "tipicn");
				
				// States up to LESS_LV_COUNT are unequipped states drawn with an empty icon and a
				// text label; any larger value shows the required item's icon. This relies on the
				// enum's ordering.
				if (type <= (int) TrumpLogic.EquipState.LESS_LV_COUNT)
				{
					// The label is re-activated here because an earlier refresh may have hidden it
					// when the slot was filled.
					NGUITools.FindChild(equipObjs[i],"label").SetActive(true);
					
					Singleton<ItemManager>.Instance.InitItem(equipObjs[i], Singleton<ItemManager>.Instance.EMPTY_ICON,
						ItemType.BaseGoods, null);
					
					// Spacing resets to 0 on each pass; only the UNLOCK state uses 6.
					lab.spacingY = 0;
					
					if (type == (int) TrumpLogic.EquipState.UNLOCK)
					{
						lab.text = LanguageManager.GetWord("TrumpInfoView_300");
						
						lab.color = ColorConst.FONT_MILKWHITE;
						
						lab.spacingY = 6; 
						
						NGUITools.SetActive(sprite,false);
					}
					else if (type == (int) TrumpLogic.EquipState.HAVE)
					{
						lab.text = LanguageManager.GetWord("TrumpInfoView_400");
						
						lab.color = ColorConst.FONT_GREEN;
						
						NGUITools.SetActive(sprite,true);
						
						// Green plus icons mark HAVE and LESS_COUNT; yellow ones mark the two
						// LESS_LV states.
						sprite.spriteName = "jiahao_g";
						
						canUp ++;
					}
					else if (type == (int) TrumpLogic.EquipState.LESS_LV_HAVE)
					{	
						lab.text = LanguageManager.GetWord("TrumpInfoView_500");
						
						lab.color = ColorConst.FONT_MILKWHITE;
						
						NGUITools.SetActive(sprite,true);
						
						sprite.spriteName = "jiahao_y";
					}
					else if (type == (int) TrumpLogic.EquipState.LESS_COUNT)
					{
						lab.text = LanguageManager.GetWord("TrumpInfoView_600");
						
						lab.color = ColorConst.FONT_GREEN;
						
						NGUITools.SetActive(sprite,true);
						
						sprite.spriteName = "jiahao_g";
					}
					else if (type == (int) TrumpLogic.EquipState.LESS_LV_COUNT)
					{
						lab.text = LanguageManager.GetWord("TrumpInfoView_700");
						
						lab.color = ColorConst.FONT_MILKWHITE;
						
						NGUITools.SetActive(sprite,true);
						
						sprite.spriteName = "jiahao_y";
					}
				}
				else
				{
					NGUITools.SetActive(lab,false);
					NGUITools.SetActive(sprite,false);
				
					Singleton<ItemManager>.Instance.InitItem(equipObjs[i], (uint)itemId,
						ItemType.BaseGoods, null);
				}
			}
			
			// The "30053" effects glow only while TrumpLogic says an upgrade or evolve is
			// possible.
			NGUITools.FindChild(gameObject,"info/function/upgrade/background/30053").SetActive(TrumpLogic.CanUpgrade(currentTrump.pTrump));
							
			NGUITools.FindChild(gameObject,"info/function/evolve/background/30053").SetActive(TrumpLogic.CanEvolve(currentTrump.pTrump));
			
			// OnUpgradeClick picks its branch by comparing this label's text.
			btnUpgrade.label.text = canUp >= 1 ? LanguageManager.GetWord("TrumpInfoView_800") : LanguageManager.GetWord("TrumpInfoView_900");
		}

		/// <summary>
		/// For TrumpMode events currentTrump is first re-fetched by Id, then the code picks the
		/// reaction: 3 redraws and shows attribute deltas, 4 and 5 open the star-up or quality-up
		/// result view with the pre-change trump, 6 redraws skills only while the skill tab is
		/// shown, 7 closes the equip view and moves equipTip, 10 shows a tip, and 9 refreshes skill
		/// points.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (sender == Singleton<TrumpMode>.Instance)
			{
				currentTrump = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrump.Id);

				skillView.currentTrumpVo = currentTrump;

				if (code == 3)
				{
					SetTrumpInfo();

					ShowUpdatedTrumpAttTips( Singleton<TrumpOperationView>.Instance.lab_Name);
				}
				else if (code == 4)
				{
					Singleton<TrumpUpView>.Instance.OpenView(TrumpUpType.upStar, Singleton<TrumpMode>.Instance.trumpVoOld);
				}
				else if (code == 5)
				{
					Singleton<TrumpUpView>.Instance.OpenView(TrumpUpType.upQuality, Singleton<TrumpMode>.Instance.trumpVoOld);
				}
				else if (code == 6 && current == skill)
				{
					skillView.SetPetSkill(currentTrump);
				}

				else if (code == 7)
				{
					Singleton<TrumpEquipView>.Instance.CloseView();

					uint[] result = Singleton<TrumpMode>.Instance.WearedEquip; 

					if (equipTip != null)
					{
						// WearedEquip[0] is a 1-based slot position, hence the minus one when
						// indexing equipObjs.
						equipTip.transform.localPosition = equipObjs[(int) result[0] - 1].transform.localPosition;

						equipTip.SetActive(true);
					}

					SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(result[1]);
				}

				else if (code == 10)
				{
					PlayPetTips(LanguageManager.GetWord("TrumpInfoView_1000"));
				}
				else if (code == 9)
				{
					skillView.SetPetSkillPointInfo();
				}

			}
			else if (sender == Singleton<GoodsMode>.Instance)
			{
				// Goods changes redraw the panel only for pet-goods updates and only while a trump
				// is loaded.
				if (code == Singleton<GoodsMode>.Instance.UPDATE_PET_GOODS && currentTrump != null)
				{
					SetTrumpInfo();
				}
			}
		}

		/// <summary>
		/// Shows one floating tip per attribute with the change between the stored pre-change trump
		/// and its fresh copy, only when that trump is the one shown.
		/// </summary>
		private void ShowUpdatedTrumpAttTips(UILabel name)
		{
			TrumpVo oldTrump = Singleton<TrumpMode>.Instance.trumpVoOld;

			if (currentTrump == null || oldTrump.trumpId != currentTrump.trumpId)
				return;

			TrumpVo newTrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(oldTrump.trumpId);

			// The name label's world position is turned into this panel's local space, then
			// shifted right by the label width plus 25 and down 60; a label at (100, 50) with
			// width 80 puts the tips at (205, -10).
			Vector2 tipPos = (Vector2)gameObject.transform.InverseTransformPoint(name.transform.position);

			tipPos.x += name.width + 25;
			
			tipPos.y -= 60;

			// Each delta is cast to int, which drops any fraction; zero and negative deltas are
			// passed on as they are.
			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.HP, (int)(newTrump.Hp - oldTrump.Hp), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.HIT, (int)(newTrump.Hit - oldTrump.Hit), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.FLEX, (int)(newTrump.Flex - oldTrump.Flex), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DODGE, (int)(newTrump.Dodge - oldTrump.Dodge), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DEF_WOOD, (int)(newTrump.DefWood - oldTrump.DefWood), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DEF_WATER, (int)(newTrump.DefWater - oldTrump.DefWater), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DEF_GOLD, (int)(newTrump.DefGold - oldTrump.DefGold), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DEF_FIRE, (int)(newTrump.DefFire - oldTrump.DefFire), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DEF_EARTH, (int)(newTrump.DefEarth - oldTrump.DefEarth), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.DEF, (int)(newTrump.Def - oldTrump.Def), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.CRIT, (int)(newTrump.Crit - oldTrump.Crit), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.ATT_WOOD, (int)(newTrump.AttWood - oldTrump.AttWood), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.ATT_WATER, (int)(newTrump.AttWater - oldTrump.AttWater), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.ATT_GOLD, (int)(newTrump.AttGold - oldTrump.AttGold), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.ATT_FIRE, (int)(newTrump.AttFire - oldTrump.AttFire), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.ATT_EARTH, (int)(newTrump.AttEarth - oldTrump.AttEarth), tipPos);

			Singleton<AttributeTipsView>.Instance.ShowAttributeTips(AttributeTipsView.AttributType.ATT, (int)(newTrump.Att - oldTrump.Att), tipPos);
		}
		
		/// <summary>
		/// When evolving is possible, sends the star-up request with location and Id, and shows the
		/// waiting view tied to the button; otherwise one of two messages, chosen by whether the
		/// star is already at max.
		/// </summary>
		private void OnEvolveClick(GameObject obj)
		{
			if (TrumpLogic.CanEvolve(currentTrump.pTrump))
			{
				Singleton<TrumpControl>.Instance.SendUpStarTrump(currentTrump.pTrump.location, TrumpVo.long2int(currentTrump.Id));

				Singleton<WaitingView>.Instance.DelayOpenView(btnEvolve);
			}
			else 
			{
				if (currentTrump.pTrump.star == TrumpLogic.MaxStar)
				{
					MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1100"));
				}
				else 
				{
					MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1200"));	
				}
			}
		}
		
		/// <summary>
		/// The label text decides the mode: one mode sends a separate embed request for every slot
		/// in the HAVE state, with slot byte i+1; the other sends a quality-up request or explains
		/// why it cannot.
		/// </summary>
		private void OnUpgradeClick(GameObject obj)
		{
			if (btnUpgrade.label.text == LanguageManager.GetWord("TrumpInfoView_1300"))
			{
				PTrump trump = currentTrump.pTrump;

				for (int i = 0; i < equipObjs.Count; ++i)
				{
					int type = TrumpLogic.CheckEquip(trump, i + 1);

					if (type == (int)TrumpLogic.EquipState.HAVE)
					{
						int itemId = TrumpLogic.GetNeedEquip(trump, i + 1);
					
						Singleton<TrumpControl>.Instance.SendEmbedItem(trump.location, trump.id, (byte)(i + 1));
					}
				}
			}
			else
			{
				if (TrumpLogic.CanUpgrade(currentTrump.pTrump))
				{
					Singleton<TrumpControl>.Instance.SendUpQuality(currentTrump.pTrump.location, TrumpVo.long2int(currentTrump.Id));
		
					Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
				}
				else
				{
					if (currentTrump.pTrump.quality == TrumpLogic.MaxQuality)
					{
						MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1400"));
					}
					else 
					{
						MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_1500"));
					}
				}
			}
		}

		/// <summary>
		/// The base teardown runs first, then the shared trump reference and both child views are
		/// cleared.
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
			currentTrump = null;
			skillView.clear();
			propertyView.clear();
		}

		private void onBtnExpItemClick(GameObject go)
		{
			TrumpExpView.Instance.Show(currentTrump.trumpId,TrumpExpViewOpenType.BY_TRUMPID);
		}
		
		/// <summary>
		/// Returns the button of the first of the five slots whose label matches word
		/// TrumpInfoView_1600, or null if none does.
		/// </summary>
		public Button GetGuideEquip()
		{
			for (int i = 0; i <= 4; i++)
			{
				GameObject obj = equipObjs[i];

				UILabel lab = NGUITools.FindInChild<UILabel>(obj, "label");
				
				if (lab != null && lab.text == LanguageManager.GetWord("TrumpInfoView_1600"))
				{
					return obj.GetComponent<Button>();
				}
			}
			return null;
		}
		
		public void ShowToChat(GameObject go)
		{
			// Throttle: at most one show per 5 seconds, measured from TrumpControl.prevSendTime.
			if(Time.time-TrumpControl.Instance.prevSendTime > 5)
			{
				// Players in a guild choose between world and guild chat in a two-button alert;
				// others send straight to world.
				if (MeVo.instance.guildId > 0)
				{ 
					ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), 
						LanguageManager.GetWord("TrumpInfoView_1800"), 
						() =>
						{
							sendToWorld() ;
							
						},
						LanguageManager.GetWord("TrumpInfoView_1900"), 
						() =>
						{
							sendToGuild();
							
						}, 
						LanguageManager.GetWord("TrumpInfoView_1800"));
					
				}
			
				else
					sendToWorld();
				
			}
			else
				MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_2100"));
		}
		
		private void sendToGuild()
		{
			// Channel 3 here and channel 1 in sendToWorld; Convert.ToUInt32 throws
			// OverflowException if Id is negative or above the uint range.
			Singleton<TrumpControl>.Instance.SendShowToChat(3,Convert.ToUInt32(currentTrump.Id));
		}
		
		private void sendToWorld()
		{
			Singleton<TrumpControl>.Instance.SendShowToChat(1,Convert.ToUInt32(currentTrump.Id));
		} 
	}

}
