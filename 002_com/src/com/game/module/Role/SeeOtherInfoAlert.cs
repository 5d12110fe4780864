/*
 * Small alert showing another player's name, level, fight point, VIP value and job head icon, with
 * buttons to see full info or start a private chat. OpenView stores the PlayerVo and
 * HandleAfterOpenView copies its fields into the widgets. HandleBeforeCloseView sets it back to
 * null, so the button handlers depend on the view being open.
 */
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Role
{
	/// <summary>
	/// 玩家信息界面
	/// </summary>
	internal class SeeOtherInfoAlert : BaseView<SeeOtherInfoAlert> 
	{
		private UILabel txtName;	//玩家名称
		private UILabel txtLv;	//玩家等级
		private UILabel txtFightPoint;	//玩家战斗力
		private UISprite spHeadIcon;	//玩家职业

		private Button btnClose;	//关闭按钮
		private Button btnSeeInfo;	//查看玩家信息按钮
		private Button btnChat;	//私聊按钮
		private Button btnVip;	//vip按钮

		protected override void Init ()
		{
			txtName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
			txtLv = NGUITools.FindInChild<UILabel>(gameObject, "window/head/lv");
			txtFightPoint =  NGUITools.FindInChild<UILabel>(gameObject, "window/zhanli/zhanliTxt");
			spHeadIcon = NGUITools.FindInChild<UISprite>(gameObject, "window/head/icon");

			btnClose = NGUITools.FindInChild<Button>(gameObject,"window/btn_close");
			btnVip = NGUITools.FindInChild<Button>(gameObject,"window/btn_vip");
			btnChat = NGUITools.FindInChild<Button>(gameObject,"window/btn_chat");
			btnSeeInfo = NGUITools.FindInChild<Button>(gameObject,"window/btn_seeInfo");

			btnChat.onClick = onPriavateChatClick;
			btnSeeInfo.onClick = onSeeInfoClick;
			btnClose.onClick = onCloseClick;
		}
		protected override void HandleAfterOpenView ()
		{
			txtName.text = playerVo.Name;
			txtLv.text = playerVo.Level.ToString();
			txtFightPoint.text = playerVo.fightPoint.ToString();
			// The VIP value is shown as the text of the VIP button's label.
			btnVip.label.text = playerVo.vip.ToString();
			spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			// The head icon comes from the CommonIcon atlas, with the sprite name chosen by
			// RoleMode from the player's job.
			spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);
		}
		protected override void HandleBeforeCloseView ()
		{
			playerVo = null;
		}

		private void onSeeInfoClick(GameObject go)
		{
			Singleton<OtherInfoView>.Instance.OpenView(playerVo.Id);
			CloseView();
		}

		private void onPriavateChatClick(GameObject go)
		{
			Singleton<ChatView>.Instance.OpenPrivateChatView(playerVo.Name, playerVo.Id);
			CloseView();
		}

		private void onCloseClick(GameObject go)
		{
			CloseView();
		}

		public override string url {
			get { return "UI/Role/OtherInfoAlertView.assetbundle";}
		}
		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}
		
		public override ViewType viewType {
			get {
				return ViewType.CityView;
			}
		}
		
		public override bool IsFullUI {
			get { return false; }
		}
		
		public override bool isDestroy {
			get {
				return true;
			}
		}

		private PlayerVo playerVo;
		public void OpenView(PlayerVo playerVo)
		{
			// Stored before base.OpenView is called; HandleAfterOpenView and the button handlers
			// read this field.
			this.playerVo = playerVo;
			base.OpenView();
		}

	}
}
