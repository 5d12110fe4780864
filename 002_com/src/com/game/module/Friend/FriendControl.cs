/*
 * Keeps FriendMode's friend, apply, nearby and search lists in step with server relation messages,
 * and sends relation requests. Each handler reads its message, changes the matching list, then
 * raises that list's update code so views can redraw. Handlers for changes to a single friend edit
 * the stored PRelationInfo in place and raise UPDATE_FRIEND_INFO instead. Requests are written
 * with proto_util and sent through AppNet.gameNet with 7 and a command number.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Friend
{
    public class FriendControl : BaseControl<FriendControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("1793", Fun_7_1);
            AppNet.main.addCMD("1795", Fun_7_3);
            AppNet.main.addCMD("1797", Fun_7_5);
            AppNet.main.addCMD("1799", Fun_7_7);
            AppNet.main.addCMD("1800", Fun_7_8);
            AppNet.main.addCMD("1801", Fun_7_9);
            AppNet.main.addCMD("1804", Fun_7_12);
            AppNet.main.addCMD("1805", Fun_7_13);
            AppNet.main.addCMD("1806", Fun_7_14);
            AppNet.main.addCMD("1810", Fun_7_18);
            AppNet.main.addCMD("1811", Fun_7_19);
            AppNet.main.addCMD("1813", Fun_7_21);
        }

        public void OpenView(FriendViewType type)
        {
            Singleton<FriendView>.Instance.OpenView(type);
        }

        /// <summary>
        /// The body holds only the target role id, written as a ulong.
        /// </summary>
        public void SendFriendAskInfo(ulong roleId)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeULong(msdata, roleId);
            AppNet.gameNet.send(msdata, 7, 2);
        }

        public void ReplyFriendAskInfo(ulong roleId, bool agree)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeULong(msdata, roleId);
            // The body holds the role id, followed by the agree flag as a bool.
            proto_util.writeBool(msdata, agree);
            AppNet.gameNet.send(msdata, 7, 4);
            FriendMode mode = Singleton<FriendMode>.Instance;
            // The request is dropped from the local apply list right after sending, without
            // waiting for a reply.
            mode.askList.RemoveAll(a => a.roleId == roleId);
            mode.DataUpdate(mode.UPDATE_ASK);
        }

        public void SendDeleteFriendInfo(ulong roleId)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeULong(msdata, roleId);
            AppNet.gameNet.send(msdata, 7, 7);
        }

        public void SendRequestForAskListInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 7, 3);
        }

        public void SendRequestForNearByInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 7, 18);
        }

        public void SendRequestForSearchRole(string name)
        {
            MemoryStream msdata = new MemoryStream();
            proto_util.writeString(msdata, name);
            AppNet.gameNet.send(msdata, 7, 19);
        }

        private void Fun_7_1(INetData data)
        {
            RelationInfoMsg_7_1 msg = new RelationInfoMsg_7_1();
            msg.read(data.GetMemoryStream());
            FriendMode mode = Singleton<FriendMode>.Instance;
            // The full list from the server replaces the stored one.
            mode.friendsList = msg.friends;
            mode.DataUpdate(mode.UPDATE_FRIENDS);
        }

        private void Fun_7_3(INetData data)
        {
            RelationPushAcceptMsg_7_3 msg = new RelationPushAcceptMsg_7_3();
            msg.read(data.GetMemoryStream());
            FriendMode mode = Singleton<FriendMode>.Instance;
            // Any earlier request from the same role is removed first, so each role appears once
            // and the newest request comes last.
            mode.askList.RemoveAll(a => a.roleId == msg.applyInfo.roleId);
            mode.askList.Add(msg.applyInfo);
            mode.DataUpdate(mode.UPDATE_ASK);
        }

        private void Fun_7_5(INetData data)
        {
            RelationPushAnswerMsg_7_5 msg = new RelationPushAnswerMsg_7_5();
            msg.read(data.GetMemoryStream());
            // Only an answer of 1 refetches the whole friend list with an empty-body request, and
            // other answers do nothing.
            if (msg.answer == 1)
            {
                AppNet.gameNet.send(new MemoryStream(), 7, 1);
            }
        }

        private void Fun_7_7(INetData data)
        {
            RelationMoveMsg_7_7 msg = new RelationMoveMsg_7_7();
            msg.read(data.GetMemoryStream());
            // On failure the error is shown and the list is left unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            RemoveFriend(msg.roleId);
        }

        private void Fun_7_8(INetData data)
        {
            RelationPushDelMsg_7_8 msg = new RelationPushDelMsg_7_8();
            msg.read(data.GetMemoryStream());
            // This message carries no code to check, so the role is removed directly.
            RemoveFriend(msg.roleId);
        }

        private void RemoveFriend(ulong roleId)
        {
            FriendMode mode = Singleton<FriendMode>.Instance;
            // Every entry with this role id is removed. A role that is not in the list still
            // causes an update, with no change.
            mode.friendsList.RemoveAll(f => f.roleId == roleId);
            mode.DataUpdate(mode.UPDATE_FRIENDS);
        }

        private void Fun_7_9(INetData data)
        {
            RelationPushOnlineMsg_7_9 msg = new RelationPushOnlineMsg_7_9();
            msg.read(data.GetMemoryStream());
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(msg.roleId);
            // Changes for roles not in the friend list are ignored and raise no update.
            if (info != null)
            {
                info.isOnline = msg.isOnline;
                FriendInfoUpdated();
            }
        }

        private void Fun_7_12(INetData data)
        {
            RelationFriendsLvlMsg_7_12 msg = new RelationFriendsLvlMsg_7_12();
            msg.read(data.GetMemoryStream());
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(msg.roleId);
            if (info != null)
            {
                // Level changes follow the same rule, so only a stored friend is changed.
                info.lvl = msg.lvl;
                FriendInfoUpdated();
            }
        }

        private void Fun_7_13(INetData data)
        {
            RelationIsFriendsMaxMsg_7_13 msg = new RelationIsFriendsMaxMsg_7_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // This reply only reports an error code, and nothing is stored.
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_7_14(INetData data)
        {
            RelationUpdateIntimateMsg_7_14 msg = new RelationUpdateIntimateMsg_7_14();
            msg.read(data.GetMemoryStream());
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(msg.roleId);
            if (info != null)
            {
                info.intimate = msg.intimate;
                FriendInfoUpdated();
            }
        }

        private void FriendInfoUpdated()
        {
            FriendMode mode = Singleton<FriendMode>.Instance;
            // Field changes raise UPDATE_FRIEND_INFO, while changes to list membership raise
            // UPDATE_FRIENDS.
            mode.DataUpdate(mode.UPDATE_FRIEND_INFO);
        }

        private void Fun_7_18(INetData data)
        {
            RelationNearMsg_7_18 msg = new RelationNearMsg_7_18();
            msg.read(data.GetMemoryStream());
            FriendMode mode = Singleton<FriendMode>.Instance;
            // The nearby list is replaced as a whole.
            mode.nearByList = msg.near;
            mode.DataUpdate(mode.UPDATE_NEAR);
        }

        private void Fun_7_19(INetData data)
        {
            RelationSearchFriendMsg_7_19 msg = new RelationSearchFriendMsg_7_19();
            msg.read(data.GetMemoryStream());
            // A failed search keeps the previous results.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            FriendMode mode = Singleton<FriendMode>.Instance;
            mode.searchResultList = msg.list;
            mode.DataUpdate(mode.UPDATE_SEARCH);
        }

        private void Fun_7_21(INetData data)
        {
            RelationUpdateFriendMsg_7_21 msg = new RelationUpdateFriendMsg_7_21();
            msg.read(data.GetMemoryStream());
            FriendMode mode = Singleton<FriendMode>.Instance;
            // This replaces or adds the friend. Any old record for the role is removed and the new
            // one appended, so a changed friend moves to the end of the list.
            mode.friendsList.RemoveAll(f => f.roleId == msg.friend.roleId);
            mode.friendsList.Add(msg.friend);
            mode.DataUpdate(mode.UPDATE_FRIENDS);
        }
    }
}
