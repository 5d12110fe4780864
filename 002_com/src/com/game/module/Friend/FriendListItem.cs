/*
 * Builds one row of the social panel by cloning a shared template object, finding its labels,
 * sprites and buttons by child path, and wiring their clicks to handlers. The caller then fills
 * the row through one of three update overloads. Each overload stores its data record, shows the
 * buttons for that case, and writes the name, level, combat power, VIP rank and portrait. Click
 * handlers read whichever stored record is set and pass its role id to the friend controller or to
 * the chat, flower or profile views. templateGo must be assigned before any row is constructed.
 */
using UnityEngine;
using com.game.manager;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Friend
{

	class FriendListItem
	{
		/// <summary>
		/// Shared by every row and cloned in Init, so it must be set before the first constructor
		/// call or Instantiate has nothing to copy.
		/// </summary>
		public static GameObject templateGo;
		public GameObject gameObject;

		UILabel			txtName;	
		UILabel			txtLv;
		UILabel			txtFightPoint;
		UILabel			txtExtraInfo; // 额外信息

		Button			btnHead;
		UISprite		spHeadIcon;
        UISprite zhanlipic;
		Button			btnClose;
		Button			btnChat;
		Button			btnFight;
		Button			btnAccept;
		Button			btnRefuse;
		Button			btnAddToFriend;
        Button btnVip;
        Button btnFlower;
		/// <summary>
		/// Each update overload sets only its own record. If several are set, getRoleId prefers
		/// friendData, then nearData, then askInfoData.
		/// </summary>
		public PCustomDataType.PRelationNear	nearData;
		public PCustomDataType.PRelationInfo	friendData;
		public PCustomDataType.PRelationApply	askInfoData;

		/// <summary>
		/// Constructing a row immediately creates and wires its GameObject, so rows cannot exist
		/// without a scene object.
		/// </summary>
		public FriendListItem()
		{
            Init();
		} 

		void Init()
		{

			// gameObject is null only on the first call, so the cloning and child lookups happen
			// once per instance, while initLabel runs on every call.
			if(gameObject == null)
			{
				gameObject	= GameObject.Instantiate( templateGo ) as GameObject;
				gameObject.SetActive( true );

				txtName        = NGUITools.FindInChild<UILabel>( gameObject, "name" );
				txtLv          = NGUITools.FindInChild<UILabel>( gameObject, "head/lv" );
                txtFightPoint = NGUITools.FindInChild<UILabel>(gameObject, "zhanli/zhanliTxt");
                zhanlipic = NGUITools.FindInChild<UISprite>(gameObject, "zhanli/zhanliPic");
				txtExtraInfo   = NGUITools.FindInChild<UILabel>( gameObject, "extraInfo" );

				// head sprite
				spHeadIcon	= NGUITools.FindInChild<UISprite>( gameObject, "head/icon" );
				btnHead		= NGUITools.FindInChild<Button>( gameObject, "head" );

				btnClose	  = NGUITools.FindInChild<Button>( gameObject, "btn_close" );
				btnChat	  = NGUITools.FindInChild<Button>( gameObject, "btn_liaotian" );
                btnFlower = NGUITools.FindInChild<Button>(gameObject, "btn_flower");
				btnFight	  = NGUITools.FindInChild<Button>( gameObject, "btnMatch" );
				btnAccept  = NGUITools.FindInChild<Button>( gameObject, "btn_accept" );
				btnRefuse  = NGUITools.FindInChild<Button>( gameObject, "btn_refuse" );
                btnVip     = NGUITools.FindInChild<Button>(gameObject, "btn_vip");
				btnAddToFriend = NGUITools.FindInChild<Button>( gameObject, "btn_addToFriend" );

				// All action buttons start hidden. Each update overload turns on only its own
				// buttons and never hides the others, so a row filled by two overloads shows both
				// sets.
				btnClose.SetActive( false );
				btnChat.SetActive( false );
                btnFlower.SetActive(false);
				btnFight.SetActive( false );
				btnAccept.SetActive( false );
				btnRefuse.SetActive( false );
				btnAddToFriend.SetActive( false );
                NGUITools.SetActive(txtExtraInfo, false);

                // The VIP badge and the portrait share one handler, so either opens the player's
                // profile.
                btnVip.onClick = onHeadClick;
                btnHead.onClick = onHeadClick;
                btnChat.onClick = onChatClick;
                btnFlower.onClick = onFlowerClick;
                btnFight.onClick = onFightClick;
                btnAccept.onClick = onAcceptClick;
                btnRefuse.onClick = onRefuseClick;
                btnAddToFriend.onClick = onAddToFriendClick;

                // In TW_CHECK mode the VIP badge is hidden, which leaves the portrait as the only
                // way to open the profile.
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    btnVip.SetActive(false);
                }
            }

            initLabel();
		}

        void initLabel()
        {
            // The accept and refuse captions come from the language table under these keys rather
            // than from the prefab.
            btnAccept.label.text = LanguageManager.GetWord("FriendListItem_100");
            btnRefuse.label.text = LanguageManager.GetWord("FriendListItem_200");

        }

		/**
		 * 附近玩家
		 */
		public void update( PCustomDataType.PRelationNear data)
		{
            nearData = data;
			btnAddToFriend.SetActive( true );

			txtName.text		= data.name;
			txtLv.text 	    = data.lvl.ToString ();
			txtFightPoint.text = data.fightpoint.ToString ();
            btnVip.label.text = data.vip.ToString();

			UpdateHeadSprite( data.job );

			// Re-enables the add button, which onAddToFriendClick disables after sending a
			// request, so a row filled again becomes clickable.
			NGUITools.SetButtonEnabled( btnAddToFriend, true ); // 设置button enable
		}
        
		/**
		 * 朋友列表
		 */
		public void update( PCustomDataType.PRelationInfo data)
		{
            friendData = data;
			btnChat.SetActive( true );
            btnFlower.SetActive(true);

			txtName.text		= data.name;
			txtLv.text 	    = data.lvl.ToString ();
			txtFightPoint.text = data.fightpoint.ToString ();
            btnVip.label.text = data.vip.ToString();

            UpdateHeadSprite(data.job);
			// An isOnline of 0 marks the friend offline. Both the portrait and the combat power
			// icon turn gray, and the name and power text drop to alpha 100/255 (about 0.39). Any
			// other value restores full colour and opacity, so a refreshed row recovers.
			NGUITools.SetSpriteGray( spHeadIcon, data.isOnline == 0 ); // 头像置灰
            NGUITools.SetSpriteGray(zhanlipic, data.isOnline == 0);
            txtName.color = data.isOnline  == 0 ? new Color(1, 1, 1, 100f / 255f) : new Color(1, 1, 1, 1);
            txtFightPoint.color = data.isOnline == 0 ? new Color(1, 1, 1, 100f / 255f) : new Color(1, 1, 1, 1); 
		}

		/**
		 * 好友申请
		 */
		public void update( PCustomDataType.PRelationApply data)
		{
            askInfoData = data;
			btnAccept.SetActive( true );
			btnRefuse.SetActive( true );

			txtName.text        = data.name;
			txtLv.text 	   = data.lvl.ToString ();
			txtFightPoint.text = data.fightpoint.ToString();
            btnVip.label.text = data.vip.ToString();

            UpdateHeadSprite(data.job);
		}

        void UpdateHeadSprite( byte job )
		{
			// The portrait always uses the CommonIcon atlas; only the sprite name depends on the
			// job.
			spHeadIcon.atlas	= AtlasManager.Instance.GetAtlas( "CommonIcon" );
			spHeadIcon.spriteName	= RoleMode.Instance.GetPlayerHeadSpriteName( job );
		}
			
		void onAddToFriendClick(GameObject go)
		{
			if( nearData == null )
			{
				return;
			}

            FriendControl.Instance.SendFriendAskInfo(nearData.roleId);
			// Disabling the button after sending keeps the same request from being sent twice from
			// this row.
			NGUITools.SetButtonEnabled( btnAddToFriend, false );
		}

        void onAcceptClick(GameObject go)
        {
            if( askInfoData == null )
            {
                return;
            }

            // Passing true accepts the request and the refuse handler passes false; neither
            // handler changes the row itself.
            FriendControl.Instance.ReplyFriendAskInfo(askInfoData.roleId, true);
        }

		void onRefuseClick(GameObject go)
		{
			if( askInfoData == null )
			{
				return;
			}

            FriendControl.Instance.ReplyFriendAskInfo(askInfoData.roleId, false);
		}

		void onChatClick(GameObject go)
		{
			if( friendData == null )
			{
				return;
			}
            
            ChatView.Instance.OpenPrivateChatView(friendData.name,friendData.roleId);
		}

        void onFlowerClick(GameObject go)
        {
            if (friendData == null)
            {
                return;
            }
            // friendData is known to be non-null here, so getRoleId returns friendData.roleId. An
            // id of 0 opens nothing.
            ulong roleId = getRoleId();
            if (roleId > 0)
            {
                FlowerView.Instance.OpenView(roleId);
            }
        }

		void onFightClick(GameObject go)
		{
		}

		void onHeadClick(GameObject go)
		{
            // A row with no stored record yields 0, so clicking its portrait does nothing.
            ulong roleId = getRoleId();
            if (roleId > 0)
            {
                OtherInfoView.Instance.OpenView(roleId);
            }
		}

        ulong getRoleId()
        {
            // 0 means no player, and every caller opens a view only for a positive id.
            ulong roleId = 0;
            if (friendData != null)
            {
                roleId = friendData.roleId;
            }
            else if (nearData != null)
            {
                roleId = nearData.roleId;
            }
            else if (askInfoData != null)
            {
                roleId = askInfoData.roleId;
            }
            return roleId;

        }


	}
}
