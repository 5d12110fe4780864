/*
 * Shows another player's stats in a panel: base attribute values, guild name, a level name from
 * SysLevelVo, and five-element attack, defense and damage-bonus lines. It also has buttons to add
 * or delete that player as a friend and to send flowers, plus a block-list checkbox. All data
 * comes from entry 0 of RoleMode's otherAttr list. updatePanel runs after each open, fills the
 * labels, and records the current friend and block state in isFriend and isBlock. Those two fields
 * decide what the friend button does and whether closing sends a block or unblock request. Damage
 * ratios are divided by 100 and shown as percentages, so a stored 1500 appears as +15%.
 */
using System;
using Com.Game.Module.Chat;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Friend;
using com.game.Public.Confirm;

namespace Com.Game.Module.Role
{
	/// <summary>
	/// 查看其他玩家属性
	/// </summary>
	internal class OtherPropertyView : BaseView<OtherPropertyView> 
	{

		public float fX = 727f;
		public float fY = 389f;
		
		private UILabel lab_sm;
		private UILabel lab_gj;
		private UILabel lab_fy;
		private UILabel lab_mz;
		private UILabel lab_sb;
		private UILabel lab_bj;
		private UILabel lab_rx;
		private UILabel lab_js;
		private UILabel lab_pf;
		private UILabel lab_sh;
		private UILabel lab_fml;
		
		//静态文本
		private UILabel lab_smtag;
		private UILabel lab_gjtag;
		private UILabel lab_fytag;
		private UILabel lab_mztag;
		private UILabel lab_sbtag;
		private UILabel lab_bjtag;
		private UILabel lab_rxtag;
		private UILabel lab_fmltag;
		
		//五行信息
		private UILabel lab_five_att;
		private UILabel lab_five_def;
		private UILabel lab_five_eff;
		
		
		private Button btnGD;
		private Button btnAddOrDelete;
		private Button btnFlower;
		
		private UIToggle togBlock;
		//是否加入黑名单
		private bool isBlock = false;
		private UILabel lblStateLevel;
		
		/// <summary>
		/// Set by updateRelation from the local friend list. onAddOrDeleteClick reads it to choose
		/// between sending a friend request and asking to delete.
		/// </summary>
		public bool isFriend = false;
		
		private static ClickCallback ags;
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}
		
		public override ViewType viewType {
			get {
				return ViewType.CityView;
			}
		}
		
		public override bool isDestroy {
			get {
				return true;
			}
		}
		/// <summary>
		/// Looks up the labels and buttons under the "right" node, fills the fixed caption labels
		/// once and wires the click handlers. The stat values are written later by updatePanel, not
		/// here.
		/// </summary>
		protected override void Init ()
		{
			GetDynamicComponent();
			GetStaticComponent();
			LoadStaticComponentContent();
			
			btnGD = FindInChild<Button>("right/btn_gd");
			btnGD.SetActive(false);
			
			btnAddOrDelete = FindInChild<Button>("right/btn_ly");
			btnAddOrDelete.onClick = onAddOrDeleteClick;
			btnAddOrDelete.SetActive(true);
			
			btnFlower = FindInChild<Button>("right/btn_flower");
			btnFlower.onClick = OnFlowerClick;
			btnFlower.SetActive(true);
			
			togBlock = FindInChild<UIToggle>("right/chkBlock");
			togBlock.SetActive(true);
			// startsActive only sets the toggle's initial state; the real checked value is written
			// by updateBlockState on every panel update.
			togBlock.startsActive = false;
			
			gameObject.SetActive(false);
			
			//三个五行
			lab_five_att = FindInChild<UILabel>("right/five_att");
			lab_five_def = FindInChild<UILabel>("right/five_def");
			lab_five_eff = FindInChild<UILabel>("right/five_eff");
			
			//属性说明
			FindInChild<Button>("right/showDescViewBtn").onClick = Singleton<RoleControl>.Instance.OpenDescView;
			//查看五行
			FindInChild<Button>("right/showFiveViewBtn").onClick = Singleton<RoleControl>.Instance.OpenFivePropView;
		}
		private void GetDynamicComponent ()
		{
			lab_sm = FindInChild<UILabel>("right/sm");
			lab_gj = FindInChild<UILabel>("right/gj");
			lab_fy = FindInChild<UILabel>("right/fy");
			lab_mz = FindInChild<UILabel>("right/mz");
			lab_sb = FindInChild<UILabel>("right/sb");
			lab_bj = FindInChild<UILabel>("right/bj");
			lab_rx = FindInChild<UILabel>("right/rx");
			lab_js = FindInChild<UILabel>("right/js");
			lab_pf = FindInChild<UILabel>("right/pf");
			lab_sh = FindInChild<UILabel>("right/sh");
			lab_fml = FindInChild<UILabel>("right/fml");
			lblStateLevel = FindInChild<UILabel>("right/state_level_info");
		}
		private void GetStaticComponent ()
		{
			lab_smtag = FindInChild<UILabel>("right/labsm");
			lab_gjtag = FindInChild<UILabel>("right/labgj");
			lab_fytag = FindInChild<UILabel>("right/labfy");
			lab_mztag = FindInChild<UILabel>("right/labmz");
			lab_sbtag = FindInChild<UILabel>("right/labsb");
			lab_bjtag = FindInChild<UILabel>("right/labbj");
			lab_rxtag = FindInChild<UILabel>("right/labrx");
			lab_fmltag = FindInChild<UILabel>("right/labfml");
		}
		private void LoadStaticComponentContent ()
		{
			// Captions never change, so they are set once at Init instead of on every update.
			lab_smtag.text = LanguageManager.GetWord("RolePropView.shengming");
			lab_gjtag.text = LanguageManager.GetWord("RolePropView.gongji");
			lab_fytag.text = LanguageManager.GetWord("RolePropView.fangyu");
			lab_mztag.text = LanguageManager.GetWord("RolePropView.mingzhong");
			lab_sbtag.text = LanguageManager.GetWord("RolePropView.shanbi");
			lab_bjtag.text = LanguageManager.GetWord("RolePropView.baoji");
			lab_rxtag.text = LanguageManager.GetWord("RolePropView.renxing");
			lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");

		}
		protected override void HandleAfterOpenView ()
		{
			updatePanel();
		}
		protected override void HandleBeforeCloseView ()
		{
			// isBlock holds the state shown when the panel last updated. If the box was unchecked
			// then and is checked now, a block request is sent with the player's id and name.
			// Going from checked to unchecked sends an unblock request, and an unchanged value
			// sends nothing.
			if(togBlock.value != isBlock)
			{	//点击后状态跟之前的不一样的话
				if(togBlock.value)	//加入黑名单
					Singleton<ChatMode>.Instance.SendBlockPlayer(Singleton<RoleMode>.Instance.otherAttr[0].id,Singleton<RoleMode>.Instance.otherAttr[0].name,false);
				else	//解除黑名单
					Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(Singleton<RoleMode>.Instance.otherAttr[0].id,false);
			}
		}

		public void updatePanel()
		{
			// Does nothing while the view is closed or before otherAttr is set, so it can be
			// called whenever new data arrives. ShowProperty, updateStateLevelInfo and
			// updateBlockState read otherAttr[0] directly, so the list must hold at least one
			// entry by this point.
			if(!IsOpened || Singleton<RoleMode>.Instance.otherAttr == null)	return;
			
			//显示属性
			ShowProperty();
			//查看关系
			updateRelation();
			//渲染大圣殿等级信息
			updateStateLevelInfo();
			//更新黑名单状态
			updateBlockState();
		}

		/// <summary>
		/// 查看关系
		/// </summary>
		private void updateRelation()
		{
			// With no entries the friend button is hidden and isFriend keeps its previous value.
			if(Singleton<RoleMode>.Instance.otherAttr == null || Singleton<RoleMode>.Instance.otherAttr.Count <= 0)
			{
				btnAddOrDelete.SetActive(false);
				return;
			}
			
			btnAddOrDelete.SetActive(true);
			// A null from findFriend means the player is not in the local friend list, so the
			// button offers to add; otherwise it offers to delete.
			if(Singleton<FriendMode>.Instance.findFriend(Singleton<RoleMode>.Instance.otherAttr[0].id) == null)
			{
				//添加好友
				isFriend = false;
				btnAddOrDelete.label.text = LanguageManager.GetWord("OtherPropertyView_100");
			}else
			{
				//删除好友
				isFriend = true;
				btnAddOrDelete.label.text = LanguageManager.GetWord("OtherPropertyView_200");
			}
		}
		/// <summary>
		/// 渲染大圣殿等级信息
		/// </summary>
		private void updateStateLevelInfo()
		{
			// stateLevel is used as the id of a SysLevelVo row; when no row matches, the label
			// keeps whatever text it had before.
			uint stateLevel = Singleton<RoleMode>.Instance.otherAttr[0].stateLevel;
			SysLevelVo sysData = BaseDataMgr.instance.GetDataById<SysLevelVo>(stateLevel);
			if(sysData != null)	lblStateLevel.text = sysData.lvl_name + LanguageManager.GetWord("OtherPropertyView_300");
		}
		/// <summary>
		/// 显示黑名单状态
		/// </summary>
		private void updateBlockState()
		{
			ulong id = Singleton<RoleMode>.Instance.otherAttr[0].id;
			// A match in the chat block list counts as blocked. The same result goes into both the
			// checkbox and isBlock, so HandleBeforeCloseView starts from "no change".
			togBlock.value = isBlock = (Singleton<ChatMode>.Instance.FindBlockListById(id) == null) ? false : true;
		}
		/// <summary>
		/// 显示信息
		/// </summary>
		private void ShowProperty()
        {
			//是否有工会
			if(Singleton<RoleMode>.Instance.otherAttr[0].guildId == 0)	lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
			else	lab_fml.text = Singleton<RoleMode>.Instance.otherAttr[0].guildName.ToString();
			
			//普通属性
			lab_sm.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.hpFull.ToString();
			lab_gj.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.att.ToString();
			lab_fy.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.def.ToString();
			lab_mz.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.hit.ToString();
			lab_sb.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.dodge.ToString();
			lab_bj.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.crit.ToString();
			lab_rx.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.flex.ToString();
			
			// These three labels get no captions in LoadStaticComponentContent; only their values
			// are written here.
			lab_js.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.hurtRe.ToString();
			lab_pf.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.defRe.ToString();
			lab_sh.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.hurt.ToString();
			
			//五行攻击
			lab_five_att.text = LanguageManager.GetWord("OtherPropertyView_400") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.attGold
					+LanguageManager.GetWord("OtherPropertyView_500") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.attWood
					+LanguageManager.GetWord("OtherPropertyView_600") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.attWater
					+LanguageManager.GetWord("OtherPropertyView_700") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.attFire
					+LanguageManager.GetWord("OtherPropertyView_800") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.attEarth;
			
			//五行防御
			lab_five_def.text = LanguageManager.GetWord("OtherPropertyView_900") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.defGold
					+LanguageManager.GetWord("OtherPropertyView_1000") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.defWood
					+LanguageManager.GetWord("OtherPropertyView_1100") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.defWater
					+LanguageManager.GetWord("OtherPropertyView_1200") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.defFire
					+LanguageManager.GetWord("OtherPropertyView_1300") + "[1094df]"+Singleton<RoleMode>.Instance.otherAttr[0].attr.defEarth;
			
			//五行效果
			lab_five_eff.text = LanguageManager.GetWord("OtherPropertyView_1400")+"[FFde00]+"+Singleton<RoleMode>.Instance.otherAttr[0].attr.hurtRatioGold/100 + "%"
					+LanguageManager.GetWord("OtherPropertyView_1500")+"[FFde00]+"+Singleton<RoleMode>.Instance.otherAttr[0].attr.hurtRatioWood /100+ "%"
					+LanguageManager.GetWord("OtherPropertyView_1600")+"[FFde00]+"+Singleton<RoleMode>.Instance.otherAttr[0].attr.hurtRatioWater /100+ "%"
					+LanguageManager.GetWord("OtherPropertyView_1700")+"[FFde00]+"+Singleton<RoleMode>.Instance.otherAttr[0].attr.hurtRatioFire /100+ "%"
					+LanguageManager.GetWord("OtherPropertyView_1800")+"[FFde00]+"+Singleton<RoleMode>.Instance.otherAttr[0].attr.hurtRatioEarth/100 + "%";
        }

		/// <summary>
		/// 添加删除按钮响应
		/// </summary>
		/// <param name="go">Go.</param>
		private void onAddOrDeleteClick(GameObject go)
		{
			// Uses isFriend as last set by updateRelation. A non-friend gets a friend request at
			// once, while a friend is deleted only after the confirm dialog.
			if(!isFriend)
			{
				Singleton<FriendControl>.Instance.SendFriendAskInfo(Singleton<RoleMode>.Instance.otherAttr[0].id);
			}else
			{
				// The lambda reads otherAttr[0].id when the player confirms, not when the button
				// is clicked, and it closes OtherInfoView after sending the delete.
				ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"),Singleton<RoleMode>.Instance.otherAttr[0].name),"SELECT_ONE",()=>{
					Singleton<FriendControl>.Instance.SendDeleteFriendInfo(Singleton<RoleMode>.Instance.otherAttr[0].id);
					Singleton<OtherInfoView>.Instance.CloseView();
				},String.Empty,null,String.Empty);
			}
		}

		/// <summary>
		/// 赠送鲜花响应
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnFlowerClick(GameObject go)
		{
			// Closes the equipment panel and then every other view before opening the flower view.
			// The player's id is read from otherAttr after those closes.
			Singleton<OtherInfoView>.Instance.CloseView();  //关闭装备面板
			ViewManager.CloseAllView(false,null);
			Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(Singleton<RoleMode>.Instance.otherAttr[0].id);
		}

	}
}
