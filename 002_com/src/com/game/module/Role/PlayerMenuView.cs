/*
 * Pop-up menu of actions on another player: view details, private chat, add as friend and send
 * flowers. OpenView stores the target id and name, and each button handler passes them on to the
 * view or request it starts. Most handlers then close the menu. Opening it for the local player's
 * own id is ignored.
 */
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.Public.Message;
using UnityEngine;
using Com.Game.Module.Friend;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.module.Flower;

namespace Com.Game.Module.Role
{
	/// <summary>
	/// 查看其他玩家菜单界面
	/// </summary>
	internal class PlayerMenuView : BaseView<PlayerMenuView> 
	{
		private UISprite bg;
		private Button btnClose;
		private Button btnSeeInfo;
		private Button btnChat;
		private Button btnFlower;
		private Button btnFriend;

        /// <summary>
        /// Both keep their last values after the menu closes and are replaced only by the next
        /// OpenView call.
        /// </summary>
        private ulong playerId = 0;
        private string playerName = string.Empty;

        public override string url
        {
            get { return "UI/Role/PlayerMenuView.assetbundle"; }
        }

		public override ViewLayer layerType {
			get {return ViewLayer.TopUILabyer;}
		}

		public override ViewType viewType {
			get {return ViewType.CityView;}
		}

        public override bool IsFullUI
        {
            get { return false; }
        }

		public override bool isDestroy {
			get {
				return true;
			}
		}

        public override bool IsAdaptive
        {
            get
            {
                return true; 
            }
        }

		protected override void Init ()
		{
			bg = NGUITools.FindInChild<UISprite>(gameObject, "diban");

			btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
			btnClose.onClick = onCloseClick;

			btnChat = NGUITools.FindInChild<Button>(gameObject, "btn_siliao");
			btnSeeInfo = NGUITools.FindInChild<Button>(gameObject, "btn_xiangxi");
			btnFriend = NGUITools.FindInChild<Button>(gameObject, "btn_add");
			btnFlower = NGUITools.FindInChild<Button>(gameObject, "btn_flower");
			
			btnChat.onClick = onPriavateChatClick;
			btnSeeInfo.onClick = onSeeInfoClick;
			btnFriend.onClick = onAddFriendClick;
			btnFlower.onClick = onFlowerClick;
		}
		protected override void HandleAfterOpenView ()
		{

		}
		protected override void HandleBeforeCloseView ()
		{

		}

        public void OpenView(ulong _playerId,string _name)
        {
             // Returns before storing anything or opening, so the menu never opens on the local
             // player.
             if (_playerId == MeVo.instance.Id)
                return;
             
            playerId = _playerId;
            playerName = _name;

            base.OpenView();
        }

		private void onSeeInfoClick(GameObject go)
		{
			Singleton<OtherInfoView>.Instance.OpenView(playerId);
            CloseView();
		}

        private void onPriavateChatClick(GameObject go)
        {
			Singleton<ChatView>.Instance.OpenPrivateChatView(playerName,playerId);
			CloseView();
        }

        private void onAddFriendClick(GameObject go)
        {
			// An existing friend gets a message and the menu stays open; otherwise a friend
			// request is sent and the menu closes.
			if(Singleton<FriendMode>.Instance.findFriend(playerId) != null)
			{
				MessageManager.Show(LanguageManager.GetWord("PlayerMenuView_100"), MessageManager.ShowType.NORMAL);
				return;
			}else
			{
				Singleton<FriendControl>.Instance.SendFriendAskInfo(playerId);
                CloseView();
			}
        }

		private void onFlowerClick(GameObject go)
		{
			Singleton<FlowerView>.Instance.OpenView(playerId);
			CloseView();
		}

		private void onCloseClick(GameObject go)
		{
			CloseView();
		}
	}
}
