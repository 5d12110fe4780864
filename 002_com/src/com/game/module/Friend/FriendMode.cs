/*
 * Holds the friend screens' lists of relation records (friends, applications, nearby players,
 * search results) and finds an entry in any of them by role id. The update codes are public values
 * for other code to raise and compare; nothing in this class raises them.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Friend
{
    public class FriendMode : BaseMode<FriendMode>
    {
        public readonly int UPDATE_FRIENDS = 1;
        public readonly int UPDATE_NEAR = 3;
        public readonly int UPDATE_ASK = 4;
        public readonly int UPDATE_SEARCH = 6;
        public readonly int UPDATE_FRIEND_INFO = 10;

        public List<PRelationInfo> friendsList = new List<PRelationInfo>();
        public List<PRelationApply> askList = new List<PRelationApply>();
        public List<PRelationNear> nearByList = new List<PRelationNear>();
        public List<PRelationNear> searchResultList = new List<PRelationNear>();

        public override bool ShowTips
        {
            // Tips show while at least one application is waiting; an empty askList hides them.
            get { return askList.Count > 0; }
        }

        public PRelationInfo findFriend(ulong roleId)
        {
            // List.Find walks the list in order and returns the first entry with this id, or the
            // type's default when none has it.
            return friendsList.Find(f => f.roleId == roleId);
        }

        public PRelationInfo GetFriendInfo(ulong roleId)
        {
            return findFriend(roleId);
        }

        public PRelationNear findNearByList(ulong roleId)
        {
            return nearByList.Find(n => n.roleId == roleId);
        }

        public PRelationApply findApplyList(ulong roleId)
        {
            return askList.Find(a => a.roleId == roleId);
        }

        public PRelationNear findSearchResult(ulong roleId)
        {
            return searchResultList.Find(n => n.roleId == roleId);
        }
    }
}
