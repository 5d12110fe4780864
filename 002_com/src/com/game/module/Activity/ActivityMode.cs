/*
 * Keeps the client-side state for login, online-time, level, fight-point, notice, Facebook share
 * and invite, account-binding and invite-code rewards. Each Apply, Get or Query method writes a
 * request for module 29 or 89 and sends it. Each Update method takes a server reply, stores its
 * fields, recomputes tip flags where needed and then calls DataUpdate with one of the byte codes
 * so listeners know what changed. Facebook invite names live in LocalVarManager as "#@$"-joined
 * strings under month-numbered keys: a pending list that is uploaded to the server, and a history
 * list that filters the invitable friends read from a local JSON file. Several readers need an
 * earlier Update or load call, e.g. checkZhanliTips needs ZhanliGiftList and GetInviteFriends
 * needs FacebookInviteFriends.
 */
using System.IO;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.module.SystemData;
using com.game.utils;
using com.game.consts;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.Public.Message;

namespace Com.Game.Module.Activity
{
    public class ActivityMode : BaseMode<ActivityMode>
    {
        /// <summary>
        /// Byte codes passed to DataUpdate to tag which part of the state just changed; the Update
        /// methods below each send exactly one of them.
        /// </summary>
        public const byte UPDATE_AWARD_INFO = 1;
        public const byte UPDATE_GET_AWARD = 2;

        //连续登陆
        public byte Day { get; private set; }

        /// <summary>
        /// Login reward entries from the last status reply; UpdateDayInfo compares its count with
        /// Day for the tip and with LoginDays for the end flag.
        /// </summary>
        public List<byte> Status { get; private set; }
        public bool DlRewardIsOpen { get; set; }

        public const byte ONLINE_GIFT_INFO = 3;
        public const byte ONLINE_GIFT_AWAR = 4;

        public const byte LEVEL_GIFT_INFO = 5;
        public const byte LEVEL_GIFT_AWAR = 6;

        public const byte GONGGAO_INFO = 7;

        public const byte ZHANLI_GIFT_INFO = 8;
        public const byte ZHANLI_GIFT_AWAR = 9;

        //facebook确认分享
        public const byte UPDATE_FACEBOOK_SHARE = 10;

        //绑定奖励
        public const byte BIND_AWARDS = 13;

        // facebook邀请好友 
        public const byte UPDATE_FACEBOOK_INVITE = 14;
        // facebook邀请好友奖励
        public const byte UPDATE_FACEBOOK_INVITE_AWARD = 15;

        // 账号绑定SDK奖励领取情况
        public const byte UPDATE_SDK_BIND_REWARD_STATE = 16;

        public const byte UPDATE_INVITATIONCODE = 14;
        public const byte UPDATE_CODETARGETS = 15;

        /// <summary>
        /// Backing value for OnlineGiftTime; the getter rebuilds it from OnlineEndTime on each
        /// read, so it is only a cache.
        /// </summary>
        private float _onlineGiftTime = 0f;

        /// <summary>
        /// Measured on the Time.realtimeSinceStartup clock, so the countdown keeps running while no
        /// new server reply arrives.
        /// </summary>
        public float OnlineEndTime = 0f;               //在线时间结束时刻

        public bool isTestMode = false;
        public bool isTestModeSee = false;
        public bool isWeiXinSee = false;
        public bool IsFbShareReward = false;
        public BindAcountAwardType BindAccountRewardState = BindAcountAwardType.None;



        /// <summary>
        /// Number of pages of ten friends currently shown; GetInviteFriends returns every friend up
        /// to the end of this page.
        /// </summary>
        public int FbInviteCurPage = 1;
        public ushort InviteNum = 0;
        /// <summary>
        /// Filled from the invite info reply; UpdateGetFbInviteReward searches it by id, so it must
        /// be set before a claim reply is handled.
        /// </summary>
        public List<PCustomDataType.PFbInviteGoods> FbInviteRewards;
        /// <summary>
        /// Rebuilt by FacebookInviteFriends and shrunk by AddInviteUsers; null until the friend
        /// file has been read once.
        /// </summary>
        public List<InviteFriend> InvitableFbfriends;

        /// <summary>
        /// Each request method follows this pattern: write the payload with the Module_29 or
        /// Module_89 writer for one command into a fresh MemoryStream, then send it with the same
        /// module and command numbers. Nothing local changes here; the Update methods, whose
        /// message types carry the same numbers, apply the reply.
        /// </summary>
        public void ApplyDayInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_0(stream);
            AppNet.gameNet.send(stream, 29, 0);
        }

        public void ApplyQQInviteInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_39(stream);
            AppNet.gameNet.send(stream, 29, 39);
        }

        public void ApplyAward(byte day)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_1(stream, day);
            AppNet.gameNet.send(stream, 29, 1);
        }

        public void ApplyOnlineGiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_5(stream);
            AppNet.gameNet.send(stream, 29, 5);
        }

        /// <summary>
        /// The reply handler UpdateGetOnlineGift appends the returned type to OnlineGiftList, so
        /// type is the gift number, not a list index.
        /// </summary>
        public void ApplyGetOnlineGift(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_6(stream, type);
            AppNet.gameNet.send(stream, 29, 6);
        }

        public void QueryTestMode()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_20(stream);
            AppNet.gameNet.send(stream, 29, 20);
        }

        public void ApplyLevelGiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_7(stream);
            AppNet.gameNet.send(stream, 29, 7);
        }

        public void ApplyGetLevelGift(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_8(stream, type);
            AppNet.gameNet.send(stream, 29, 8);
        }

        public void ApplyZhanliGiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_41(stream);
            AppNet.gameNet.send(stream, 29, 41);
        }

        /// <summary>
        /// Takes a uint where the other gift claims take a byte, matching the uint entries of
        /// ZhanliGiftList.
        /// </summary>
        public void ApplyGetZhanliGift(uint type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_42(stream, type);
            AppNet.gameNet.send(stream, 29, 42);
        }

        #region SDK绑定账号奖励

        // 领取sdk绑定账号奖励
        public void ApplySDKBindAcountAward(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_47(stream, id);
            AppNet.gameNet.send(stream, 29, 47);
        }

        #endregion


        #region 邀请码

        public void GetInviteCodeReward(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_89.write_89_3(stream, id);
            AppNet.gameNet.send(stream, 89, 3);
        }

        public void SetInviteCode(string inviteCode)
        {
            MemoryStream stream = new MemoryStream();
            Module_89.write_89_4(stream, inviteCode);
            AppNet.gameNet.send(stream, 89, 4);

        }

        #endregion


        #region facebook邀请玩家

        #region 申请fb邀请信息

        /// <summary>
        /// 申请fb邀请信息
        /// </summary>
        public void ApplyFbInviteInfo()
        {
            //目前1036暂时只开启台湾。因201512台湾fb邀请直接使用美服fb邀请。
            if (!GameConst.IsIdPlayTw())
            {
                // Returns without sending unless both the region check and the invite switch pass.
                return;
            }
            if (!GameConfig.IS_OpenFbInvite)
                return;

            MemoryStream stream = new MemoryStream();
            Module_29.write_29_45(stream);
            AppNet.gameNet.send(stream, 29, 45);
            // The waiting view opens only after the request has been sent; when either gate fails,
            // nothing opens.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }

        #endregion

        #region 领取fb邀请奖励

        /// <summary>
        /// 领取fb邀请奖励
        /// </summary>        
        public void GetFbInviteReward(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_46(stream, id);
            AppNet.gameNet.send(stream, 29, 46);
        }

        #endregion

        #region 发送邀请过的玩家名单

        /// <summary>
        /// 发送邀请过的玩家名单
        /// </summary>
        public void SendInviteUsers(List<string> fbUsers)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_44(stream, fbUsers);
            AppNet.gameNet.send(stream, 29, 44);
        }

        #endregion

        #endregion


        /// <summary>
        /// 记录今天facebook分享
        /// </summary>
        public void SetFbShareDate()
        {
            // Both date helpers subtract the same 7200 from the server timestamp before
            // formatting, so for a given moment the set and the check always pick the same day.
            // For example, 3600 seconds after a formatted midnight still yields the previous day.
            string curDate = TimeUtil.GetTimeYyyymmdd((uint)(ServerTime.Instance.Timestamp - 7200));
            LocalVarManager.SetString("facebook_share_last_day", curDate);
        }

        /// <summary>
        /// 检测今天是否可以分享
        /// </summary>
        /// <returns></returns>
        public bool CheckTodayFbShare()
        {
            string curDate = TimeUtil.GetTimeYyyymmdd((uint)(ServerTime.Instance.Timestamp - 7200));
            // Returns true when a share has already been recorded for the current day; if nothing
            // was ever stored, the empty default never matches a formatted date, so it returns
            // false.
            return curDate == LocalVarManager.GetString("facebook_share_last_day", string.Empty);
        }

        /// <summary>
        /// 检测并上传邀请历史
        /// </summary>
        public void CheckAndSendInviteUsers()
        {
            if (!GameConfig.IS_OpenFbInvite)
                return;
            System.DateTime curDateTime = TimeUtil.GetServerDateTime();
            // Month runs from 1 to 12 and comes from the server DateTime, so each calendar month
            // reads and writes its own key, e.g. facebook_invite_user_list_3 in March.
            string key = "facebook_invite_user_list_" + curDateTime.Month;
            string invite_users = LocalVarManager.GetString(key, string.Empty);
            // RemoveEmptyEntries makes an empty stored string split into zero names instead of one
            // empty name.
            string[] arr = invite_users.Split(new string[] { "#@$" }, System.StringSplitOptions.RemoveEmptyEntries);
            // Sends nothing when the pending list is empty.
            if (arr.Length > 0)
            {
                List<string> tempFriend = new List<string>(arr);
                SendInviteUsers(tempFriend);
                Debug.LogWarning("CheckAndSendInviteUsers:" + invite_users);
            }
        }

        /// <summary>
        /// 如果服务器断开则删除本地玩家名子
        /// </summary>
        public void RemoveInviteUsers(List<string> remove_users)
        {
            System.DateTime curDateTime = TimeUtil.GetServerDateTime();
            string key = "facebook_invite_user_list_" + curDateTime.Month;
            string invite_users = LocalVarManager.GetString(key, string.Empty);
            string[] arr = invite_users.Split(new string[] { "#@$" }, System.StringSplitOptions.RemoveEmptyEntries);
            string result = string.Empty;
            if (arr.Length > 0)
            {
                List<string> tempFriend = new List<string>(arr);
                for (int k = 0; k < remove_users.Count; k++)
                {
                    // List.Remove drops only the first equal name and ignores names that are not
                    // stored.
                    tempFriend.Remove(remove_users[k]);
                }
                // When every name has been removed, the stored value becomes the empty string.
                if (tempFriend.Count > 0)
                    result = string.Join("#@$", tempFriend.ToArray());
            }
            Debug.LogWarning("RemoveInviteUsers:" + invite_users + "," + result);
            LocalVarManager.SetString(key, result);
        }

        /// <summary>
        /// 清空本月的邀请名单
        /// </summary>
        public void ClearInviteUsers()
        {
            System.DateTime curDateTime = TimeUtil.GetServerDateTime();
            string key = "facebook_invite_user_list_" + curDateTime.Month;
            // Clears only the pending list; the history key read by FacebookInviteFriends is left
            // as it is, so those friends stay filtered out this month.
            LocalVarManager.SetString(key, string.Empty);
        }

        /// <summary>
        /// 记录哪些玩家已经邀请过了
        /// </summary>
        public void AddInviteUsers()
        {
            System.DateTime curDateTime = TimeUtil.GetServerDateTime();
            string key = "facebook_invite_user_list_" + curDateTime.Month;
            string key2 = "facebook_has_invite_user_list_" + curDateTime.Month;
            string invite_users = LocalVarManager.GetString(key, string.Empty);
            string has_invite_users = LocalVarManager.GetString(key2, string.Empty);
            // Reads the new names from TempInviteUsers, which must already hold a "#@$"-joined
            // list of the friends just invited.
            string[] arr = Singleton<ActivityMode>.Instance.TempInviteUsers.Split(new string[] { "#@$" }, System.StringSplitOptions.RemoveEmptyEntries);
            string[] arr2 = invite_users.Split(new string[] { "#@$" }, System.StringSplitOptions.RemoveEmptyEntries);
            string[] arr3 = has_invite_users.Split(new string[] { "#@$" }, System.StringSplitOptions.RemoveEmptyEntries);

            List<string> tempFriend = new List<string>(arr2);
            List<string> has_tempFriend = new List<string>(arr3);
            for (int k = 0; k < arr.Length; k++)
            {
                // Names are added to each list only when absent, so reinviting a friend does not
                // create duplicates.
                if (!tempFriend.Contains(arr[k]))
                {
                    tempFriend.Add(arr[k]);
                }
                if (!has_tempFriend.Contains(arr[k]))
                {
                    has_tempFriend.Add(arr[k]);
                }

                // Removes only the first friend whose display name matches; the loop breaks
                // because RemoveAt shifts later entries. InvitableFbfriends must not be null here.
                for (int k2 = 0; k2 < InvitableFbfriends.Count; k2++)
                {
                    if (InvitableFbfriends[k2].name == arr[k])
                    {
                        InvitableFbfriends.RemoveAt(k2);
                        break;
                    }

                }
            }
            string result = string.Join("#@$", tempFriend.ToArray());
            LocalVarManager.SetString(key, result);
            Debug.LogWarning("AddInviteUsers:" + invite_users + "," + result);
            string result2 = string.Join("#@$", has_tempFriend.ToArray());
            LocalVarManager.SetString(key2, result2);

            // Uploads the whole merged pending list, not only the names added in this call.
            SendInviteUsers(tempFriend);

            Singleton<FbFriendListView>.Instance.CloseView();
        }

        /// <summary>
        /// 把Facebook可邀请的好友读出来
        /// </summary>
        public void FacebookInviteFriends()
        {
            // Reads a JSON array of friend objects with "id" and "name" fields; ReadAllText throws
            // if the file does not exist, so the file must be written before this call.
            string json = System.IO.File.ReadAllText(Application.persistentDataPath + "/fb_invitable_friend_list.txt");
            System.DateTime curDateTime = TimeUtil.GetServerDateTime();
            string key2 = "facebook_has_invite_user_list_" + curDateTime.Month;
            string invite_users = LocalVarManager.GetString(key2, string.Empty);
            string[] arr = invite_users.Split(new string[] { "#@$" }, System.StringSplitOptions.RemoveEmptyEntries);
            List<string> tempFriend = new List<string>(arr);
            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(json);

            // If the JSON is not an array, InvitableFbfriends keeps its previous contents and no
            // view or message is shown.
            if (jsonData != null && jsonData.IsArray)
            {
                InvitableFbfriends = new List<InviteFriend>();
                for (int k = 0; k < jsonData.Count; k++)
                {
                    string userid = jsonData[k]["id"].ToString();
                    // Friends are matched against the history list by display name, not by id.
                    if (!tempFriend.Contains(jsonData[k]["name"].ToString()))
                    {
                        InviteFriend inviteFriend = new InviteFriend();
                        inviteFriend.userid = userid;
                        inviteFriend.name = jsonData[k]["name"].ToString();
                        InvitableFbfriends.Add(inviteFriend);
                    }
                }
                // Opens the friend list when at least one friend remains; otherwise shows a
                // localized notice instead.
                if (InvitableFbfriends.Count > 0)
                    Singleton<FbFriendListView>.Instance.OpenView();
                else
                    MessageManager.Show(LanguageManager.GetWord("ActivityMode_100"),MessageManager.ShowType.NORMAL);
            }
        }

        public void UpdateFbInviteInfo(GiftFbInviteGoodsInfoMsg_29_45 msg)
        {
            this.InviteNum = msg.hasInviteCount;
            this.FbInviteRewards = msg.inviteGoodsList;
            this.DataUpdate(ActivityMode.UPDATE_FACEBOOK_INVITE);
        }

        public int FbInviteTotalPage
        {
            get
            {
                // For example, 23 friends give CeilToInt(2.3) = 3 pages, and an empty list gives
                // 0.
                if (this.InvitableFbfriends == null)
                    return 0;
                else
                    return Mathf.CeilToInt(InvitableFbfriends.Count / 10f);
            }
        }

        public List<InviteFriend> GetInviteFriends
        {
            get
            {
                // The range always starts at 0, so pages add up rather than slide: with 23
                // friends, page 2 returns entries 0 to 19 and page 3 returns all 23.
                return this.InvitableFbfriends.GetRange(0, System.Math.Min(this.FbInviteCurPage * 10, this.InvitableFbfriends.Count));
            }
        }
        /// <summary>
        /// Names picked in the friend view, joined with "#@$"; AddInviteUsers splits this string
        /// and merges it into both stored lists.
        /// </summary>
        public string TempInviteUsers = string.Empty;

        public void UpdateGetFbInviteReward(ushort id)
        {
            // Marks only the first reward with a matching id, setting its state to 0; the update
            // event is raised even when no id matches.
            for (int k = 0; k < this.FbInviteRewards.Count; k++)
            {
                if (this.FbInviteRewards[k].id == id)
                {
                    FbInviteRewards[k].state = 0;
                    break;
                }
            }
            this.DataUpdate(ActivityMode.UPDATE_FACEBOOK_INVITE);
        }
        //更新是否领取Facebook分享奖励
        public void UpdateFbShareInfo(bool isReward)
        {
            this.IsFbShareReward = isReward;
            this.DataUpdate(ActivityMode.UPDATE_FACEBOOK_SHARE);
        }



        public float OnlineGiftTime
        {
            get
            {
                // Example: setting 300 when realtimeSinceStartup is 100 stores an end of 400; a
                // read at 250 returns 150, and a read at 450 returns 0 instead of a negative
                // number.
                if (OnlineEndTime < Time.realtimeSinceStartup)
                {
                    return 0f;
                }
                _onlineGiftTime = OnlineEndTime - Time.realtimeSinceStartup;
                return _onlineGiftTime;
            }
            set
            {
                _onlineGiftTime = value;
                OnlineEndTime = _onlineGiftTime + Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// One-based numbers of the online gifts already claimed; CheckOnlineGiftTips looks up i +
        /// 1 in it.
        /// </summary>
        public List<byte> OnlineGiftList { get; private set; }
        public byte OnlineGiftType { get; private set; }

        /// <summary>
        /// Entries already claimed; checkLevelTips only compares its count with the number of
        /// thresholds reached.
        /// </summary>
        public List<byte> LevelGiftList { get; private set; }
        public byte LevelGiftType { get; private set; }

        public List<uint> ZhanliGiftList { get; private set; }
        public uint ZhanliGiftType { get; private set; }

        public bool ZhanliTips { get; set; }
        public bool LoginTips { get; set; }
        public bool LevelTips { get; set; }

        public bool ZhanIsEnd { get; set; }
        public bool LoginIsEnd { get; set; }
        public bool LeveIsEnd { get; set; }

        /// <summary>
        /// Recomputed from scratch by CheckOnlineGiftTips whenever the online gift list or type
        /// changes.
        /// </summary>
        public bool ShowOnlineGiftTips;
        public bool ShowGongGaoTips { get; set; }
        public bool isGongGao = false;


        public PCustomDataType.PWeixinGift WeixinGift { get; set; }


        public void UpdateDayInfo(GiftLoginGiftStatusMsg_29_0 msg)
        {
            this.Day = msg.day;
            this.Status = msg.status;
            // Example: Day = 3 with two Status entries sets LoginTips, since one day's reward has
            // no entry yet.
            this.LoginTips = Status.Count < Day;
            // LoginDays is the size of the configured login gift list, so the end flag is set once
            // there are as many status entries as configured rewards.
            this.LoginIsEnd = Status.Count >= this.LoginDays;
            this.DlRewardIsOpen = msg.isOpen;
            this.DataUpdate(ActivityMode.UPDATE_AWARD_INFO);
        }

        public void UpdateAward(GiftGetLoginGiftMsg_29_1 msg)
        {
            // Overwrites only Day; Status and the tip flags keep their values until the next
            // UpdateDayInfo.
            this.Day = msg.day;
            this.DataUpdate(ActivityMode.UPDATE_GET_AWARD);
        }

        public void ApplyGetGongGao(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_40(stream, type);
            AppNet.gameNet.send(stream, 29, 40);
        }

        /// <summary>
        /// Both notice messages are public fields assigned from outside this class: gongGaoMsg is
        /// searched by order, while activityNoticeMode is walked in sequence by GetActivityNotice.
        /// </summary>
        public GiftActivityNoticeMsg_29_40 gongGaoMsg;

        public GiftActivityNoticeMsg_29_40 activityNoticeMode;

        public PCustomDataType.PActivityNotice GetGongGaoInfo(ushort type)
        {
            if (gongGaoMsg != null)
            {
                for (int i = 0; i < gongGaoMsg.info.Count; i++)
                {
                    // Returns the first entry whose order equals type; null when no message is
                    // stored or nothing matches.
                    if (type == gongGaoMsg.info[i].order)
                    {
                        return gongGaoMsg.info[i];
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Cursor into activityNoticeMode.info; only GetActivityNotice advances it, and nothing in
        /// this class resets it.
        /// </summary>
        int activityNum = 0;

        public PCustomDataType.PActivityNotice GetActivityNotice()
        {
            // Every call clears the force-show flag on ActivityControl, even when no notice
            // message is stored.
            Singleton<ActivityControl>.Instance.isForceShow = false;
            PCustomDataType.PActivityNotice pInfo = null;
            if (activityNoticeMode != null)
            {

                // Example with three notices: successive calls return info[0], info[1], info[2],
                // then null; ShowGongGaoTips stays true after the first two calls and becomes
                // false after the third.
                if (activityNum < activityNoticeMode.info.Count)
                    pInfo = activityNoticeMode.info[activityNum];
                else
                    pInfo = null;

                activityNum++;
            }
            if (activityNoticeMode != null && activityNum < activityNoticeMode.info.Count)
                ShowGongGaoTips = true;
            else
                ShowGongGaoTips = false;

            return pInfo;
        }




        public void CheckOnlineGiftTips()
        {
            ShowOnlineGiftTips = false;
            // Only the count of the configured online gift list is used; the loop walks indices,
            // not the gift entries themselves.
            List<SysGiftVo> giftList = BaseDataMgr.instance.GetGiftListByID(1000004);
            for (int i = 0; i < giftList.Count; i++)
            {
                // A tip is shown if any gift numbered below OnlineGiftType + 1 is unclaimed.
                // Example: type 3 with claimed {1, 3} checks gift 2 at i = 1, finds it missing and
                // sets the tip. OnlineGiftList must not be null.
                if (i < this.OnlineGiftType && this.OnlineGiftList.IndexOf((byte)(i + 1)) == -1)
                {
                    ShowOnlineGiftTips = true;
                    break;
                }
            }
        }

        public void UpdateOnlineGift(GiftOnlineGiftMsg_29_5 msg)
        {
            // The remaining time goes through the OnlineGiftTime setter, which turns it into an
            // end moment; the tip check runs before DataUpdate so listeners see the new flag.
            this.OnlineGiftTime = msg.remainTime;
            this.OnlineGiftList = msg.list;
            this.OnlineGiftType = msg.type;
            CheckOnlineGiftTips();
            this.DataUpdate(ActivityMode.ONLINE_GIFT_INFO);
        }

        public void UpdateGetOnlineGift(GiftGetOnlineGiftMsg_29_6 msg)
        {
            // Appends without a duplicate check and makes the claimed gift the current type.
            this.OnlineGiftList.Add(msg.type);
            this.OnlineGiftType = msg.type;
            CheckOnlineGiftTips();
            this.DataUpdate(ActivityMode.ONLINE_GIFT_AWAR);
        }



        public void checkLevelTips()
        {
            // Returns without changing the flags until the level gift list has arrived.
            if (LevelGiftList == null)
            {
                return;
            }
            int count = 0;
            List<SysGiftVo> giftlist = BaseDataMgr.instance.GetGiftListByID(1000003);
            foreach (SysGiftVo vo in giftlist)
            {
                // type holds the level threshold of each gift; count is how many thresholds the
                // player has reached.
                if (vo.type <= MeVo.instance.Level)
                {
                    count += 1;
                }
            }
            LeveIsEnd = giftlist.Count == LevelGiftList.Count;
            // Example: thresholds 10, 20 and 30 at level 25 give count 2; with one entry claimed,
            // LevelTips is true and LeveIsEnd is false.
            LevelTips = count > LevelGiftList.Count;
        }



        /// <summary>
        /// Same counting as checkLevelTips, using fight points instead of level, but with no null
        /// guard, so ZhanliGiftList must first be set by UpdateZhanliGiftInfo.
        /// </summary>
        public void checkZhanliTips()
        {
            int count = 0;
            List<SysGiftVo> giftlist = BaseDataMgr.instance.GetGiftListByID(1000005);
            foreach (SysGiftVo vo in giftlist)
            {
                if (vo.type <= MeVo.instance.FightPoint)
                {
                    count += 1;
                }
            }
            ZhanIsEnd = giftlist.Count == ZhanliGiftList.Count;
            ZhanliTips = count > ZhanliGiftList.Count;
        }

        public void UpdateLevelGiftInfo(GiftLevelGiftMsg_29_7 msg)
        {
            this.LevelGiftList = msg.typeList;
            checkLevelTips();
            this.DataUpdate(ActivityMode.LEVEL_GIFT_INFO);
        }

        public void UpdateZhanliGiftInfo(GiftFightpointGiftMsg_29_41 msg)
        {
            this.ZhanliGiftList = msg.list;
            checkZhanliTips();
            this.DataUpdate(ActivityMode.ZHANLI_GIFT_INFO);
        }


        public void UpdateGetLevelGift(GiftGetLevelGiftMsg_29_8 msg)
        {
            this.LevelGiftType = msg.type;
            // Adds the claimed type only when absent; the tip flags are not recomputed here.
            if (LevelGiftList != null && LevelGiftList.IndexOf(LevelGiftType) == -1)
            {
                LevelGiftList.Add(LevelGiftType);
            }
            this.DataUpdate(ActivityMode.LEVEL_GIFT_AWAR);
        }

        public void UpdateGetZhanliGift(GiftGetFightpointGiftMsg_29_42 msg)
        {
            this.ZhanliGiftType = msg.type;
            if (ZhanliGiftList != null && ZhanliGiftList.IndexOf(ZhanliGiftType) == -1)
            {
                ZhanliGiftList.Add(ZhanliGiftType);
            }
            this.DataUpdate(ActivityMode.ZHANLI_GIFT_AWAR);
        }

        public void UpdateWeixin(GiftWeixinGiftMsg_29_17 msg)
        {
            WeixinGift = msg.info;
        }

        internal void UpdateSDKBindRewardState(byte state)
        {
            // Casts the raw byte straight to the enum, so a value with no named member is stored
            // unchanged.
            this.BindAccountRewardState = (BindAcountAwardType)state;
            this.DataUpdate(ActivityMode.BIND_AWARDS);
        }

        public List<PCustomDataType.PInviteCodeTarget> CodeTargets { get; private set; }    //邀请码目标奖励
        public InviteCodeInfoMsg_89_1 ICode { get; private set; }               //个人邀请码信息

        public void UpdateInviteCodeGetReward(uint targetId)
        {
            // Find needs CodeTargets to have been set by UpdateInviteCodeTarget; if no target
            // matches, neither the state nor any listener changes.
            PCustomDataType.PInviteCodeTarget targetInfo = CodeTargets.Find(o => o.targetId == targetId);
            if (targetInfo != null)
            {
                targetInfo.state = 2;
                this.DataUpdate(ActivityMode.UPDATE_CODETARGETS);
            }
        }

        public void UpdateInviteCodeTarget(List<PCustomDataType.PInviteCodeTarget> list)
        {
            this.CodeTargets = list;
            this.DataUpdate(ActivityMode.UPDATE_CODETARGETS);
        }


        public void UpdateInvitationCode(InviteCodeInfoMsg_89_1 msg)
        {
            this.ICode = msg;
            this.DataUpdate(ActivityMode.UPDATE_INVITATIONCODE);
        }

        /// <summary>
        /// Evaluated once when the instance is built, from the count of a configured gift list;
        /// later data changes do not update it.
        /// </summary>
        public readonly int LoginDays = BaseDataMgr.instance.GetGiftListByID(1000120).Count;
    }

    /// <summary>
    /// One invitable friend from the JSON file; name is the field used for filtering, removal and
    /// the stored lists.
    /// </summary>
    public class InviteFriend
    {
        public string userid;
        public string name;
    }
}
