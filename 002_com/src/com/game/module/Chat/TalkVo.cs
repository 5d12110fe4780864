/*
 * Builds one contact record for the chat and friend screens from friend, friend-application,
 * stranger and nearby-role protocol data, from a received chat message, and from a chat basic-info
 * reply. The first three constructors fix dataType by the kind of input. The other three classify
 * the role by looking it up through FriendMode: the friend list first, then the application list,
 * otherwise temporary. Intimacy is taken only from a friend record, so non-friends always get
 * zero.
 */
using Com.Game.Module.Chat;
using Proto;
using com.game.module.test;
using Com.Game.Module.Friend;

namespace Com.Game.Module.Chat
{
    public class TalkVo
    {
        public string name = string.Empty;
        public ulong roleId;
        /// <summary>
        /// Filled through casts to byte, which in the default unchecked context keep only the low 8
        /// bits; for example, 300 becomes 44.
        /// </summary>
        public byte job;
        public byte lvl;
        public bool isOnline;
        public byte vip;
        public uint intimate;
        public uint fightpoint;
        //数据类型  1=好友  2=好友申请中  3=临时聊天对象
        public byte dataType;

        public TalkVo(PCustomDataType.PRelationInfo data)
        {
            this.dataType = 1;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = (byte)data.job;
            this.lvl = (byte)data.lvl;
            // The protocol sends online status as a number; any nonzero value counts as online.
            this.isOnline = data.isOnline != 0 ? true : false;
            this.vip = (byte)data.vip;
            this.intimate = data.intimate;
            this.fightpoint = data.fightpoint;
        }

        public TalkVo(PCustomDataType.PRelationApply data)
        {
            this.dataType = 2;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = (byte)data.job;
            this.lvl = (byte)data.lvl;
            // A pending application carries no online flag or intimacy, so it is shown as online
            // with zero intimacy.
            this.isOnline = true;
            this.vip = (byte)data.vip;
            this.intimate = 0;
            this.fightpoint = data.fightpoint;
        }

        public TalkVo(PCustomDataType.PStranger data)
        {
            this.dataType = 3;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = (byte)data.job;
            this.lvl = (byte)data.lvl;
            this.isOnline = data.isOnline;
            this.vip = (byte)data.vip;
            this.intimate = 0;
            this.fightpoint = data.fightPoint;
        }

        public TalkVo(ChatVo data)
        {
            // The friend record is kept so it can also supply intimacy and fight point below. A
            // role found in both lists is classed as a friend, since that check runs first.
            PCustomDataType.PRelationInfo temp1 = Singleton<FriendMode>.Instance.findFriend(data.senderId);
            if (temp1 != null)
            {
                this.dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.senderId) != null)
            {
                this.dataType = 2;
            }
            else
            {
                this.dataType = 3;
            }
            this.roleId = data.senderId;
            this.name = data.senderName;
            this.job = data.senderJob;
            this.lvl = data.senderLvl;
            // A chat message carries no online flag, so the sender is always marked online.
            this.isOnline = true;
            this.vip = data.senderVip;
            this.intimate = (uint)(temp1 == null ? 0 : temp1.intimate);
            // The message has no fight point, so non-friends get zero and friends get the value
            // from their friend record.
            this.fightpoint = (uint)(temp1 == null ? 0 : temp1.fightpoint);
        }

        public TalkVo(PCustomDataType.PRelationNear data)
        {
            PCustomDataType.PRelationInfo temp1 = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (temp1 != null)
            {
                this.dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                this.dataType = 2;
            }
            else
            {
                this.dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = (byte)data.job;
            this.lvl = (byte)data.lvl;
            this.isOnline = true;
            this.vip = (byte)data.vip;
            // Unlike the chat-message constructor, fight point here comes from the nearby-role
            // data itself; only intimacy depends on the friend lookup.
            this.intimate = (uint)(temp1 == null ? 0 : temp1.intimate);
            this.fightpoint = data.fightpoint;
        }

        public TalkVo(ChatBasicInfoReqMsg_10_10 data)
        {
            PCustomDataType.PRelationInfo temp1 = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (temp1 != null)
            {
                this.dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                this.dataType = 2;
            }
            else
            {
                this.dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.roleName;
            this.job = data.roleJob;
            this.lvl = data.roleLvl;
            this.isOnline = data.isOnline;
            this.vip = data.roleVip;
            this.intimate = (uint)(temp1 == null ? 0 : temp1.intimate);
            this.fightpoint = data.fightPoint;
        }
    }
}
