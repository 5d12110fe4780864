/*
 * Holds the client-side state of the marriage and wedding feature and reacts to server data. Each
 * On/Update method stores what it receives, sometimes sorting or merging it, then raises
 * DataUpdate with one of the UPDATE_ codes so subscribed views can redraw; MarryOrderRoomView, for
 * example, listens for UPDATE_ORDERROOM. The spouse ids MarryIdA and MarryIdB are set only by
 * MarryWeddingState. The wedding button, title badges, story lineup and IsMarryPlayer all compare
 * against those ids, so a state message has to arrive first. Guest and apply lists start as null,
 * are requested by GetMarryInviteData, and partial updates are dropped until a full list exists.
 * MarryStart, SetAllPlayer and UseFireworks drive the in-map ceremony from fixed coordinate
 * tables.
 */
using Com.Game.Module.Story;
using com.game.Public.Confirm;
using Com.Game.Module.Friend;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using System;
using System.Collections.Generic;
using com.game.module.effect;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.utils;

namespace com.game.module.marry
{
    public class MarryMode : BaseMode<MarryMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which part of the state changed;
        /// UPDATE_INVITENUM covers both counts and limits, and UPDATE_INVITEDATA covers both the
        /// guest dictionary and the apply list.
        /// </summary>
        public const int UPDATE_ORDERROOM = 1;
        public const int UPDATE_MARRY_STATE = 2;
        public const int UPDATE_PRAYINFO = 3;
        public const int UPDATE_WEDDINGS = 4;
        public const int UPDATE_INVITEDATA = 5;
        public const int UPDATE_INVITENUM = 6;
        public const int UPDATE_FIREWORKSINFO = 7;
        public const int UPDATE_CANDYPRICEINFO = 8;
        public const int UPDATE_SPRINKLETIME = 9;

        /// <summary>
        /// 准备
        /// </summary>
		public const int WeddingState_Ready = 1;
        /// <summary>
        /// 开始
        /// </summary>
		public const int WeddingState_Start = 2;
        /// <summary>
        /// 进行中
        /// </summary>
        public const int WeddingState_Starting = 3;
        /// <summary>
        /// 结束
        /// </summary>
		public const int WeddingState_End = 4;

        /// <summary>
        /// Details of the last pushed request, kept by OnPushRequest until ShowReplyRequestView
        /// hands them to MarryProposeView.
        /// </summary>
        private byte requestType = 0;
        private ulong roleId = 0;
        private string name = null;

        /// <summary>
        /// 房间列表
        /// </summary>
        public List<PCustomDataType.PMarryRoom> MarryRoomList
        {
            get;
            private set;
        }

		/// <summary>
		/// Ids of the two spouses of the current wedding, copied from aId and bId in
		/// MarryWeddingState and 0 until then.
		/// </summary>
		public ulong MarryIdA
        {
            get;
            private set;
        }

		public ulong MarryIdB
        {
            get;
            private set;
        }

        /// <summary>
        /// Last wedding state message; MarryWeddingState has already shifted its countdown to an
        /// absolute Time.realtimeSinceStartup value.
        /// </summary>
        public MarryWeddingStateMsg_61_29 MarryWeddingStateMsg
        {
            get;
            private set;
        }

        /// <summary>
        /// 我自己是否送过祝福
        /// </summary>
		public bool IsPray
        {
            get;
            private set;
        }

        /// <summary>
        /// 祝福列表
        /// </summary>
		public List<PCustomDataType.PMarryPray> MarryPrayList
        {
            get;
            private set;
        }

		/// <summary>
		/// Null until OnApplyList stores it; UpdateApplyList only appends roleIds not yet present.
		/// </summary>
		public List<PCustomDataType.PMarryPray> MarryApplyList
        {
            get;
            private set;
        }

        /// <summary>
        /// 宾客表，用数据结构Dictionary，是因为要修改数据和刷新显示
        /// </summary>
        public Dictionary<ulong, PCustomDataType.PMarryGuest> MarryGuests
        {
            get;
            private set;
        }

        public MarryShowLogAndCurrentWeddingsMsg_61_11 MarryShowLogAndCurrentWeddingsMsg
        {
            get;
            private set;
        }
        public MarryCandyPriceInfoMsg_61_35 MarryCandyPriceInfoMsg
        {
            get;
            private set;
        }
        public MarryFireworksInfoMsg_61_37 MarryFireworksInfoMsg
        {
            get;
            private set;
        }
        /// <summary>
        /// Room the player has booked; 0 means none, which ClearRoom restores and
        /// MarryOrderRoomView requires before it allows booking.
        /// </summary>
        public ushort MyRoomId
        {
            get;
            private set;
        }

        /// <summary>
        /// True for Ready, Start and Starting, false for End, any other value or no message yet;
        /// OnMarryWeddingClick and the UpdateActBtn call in MarryWeddingState test the same three
        /// states.
        /// </summary>
        public bool ShowWeddingBtn
        {
            get
            {
                if (MarryWeddingStateMsg == null)
                {
                    return false;
                }
                if (MarryWeddingStateMsg.state == WeddingState_Ready || MarryWeddingStateMsg.state == WeddingState_Start
                    || (MarryWeddingStateMsg.state == WeddingState_Starting))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Couple members get the invite view and everyone else the prayer view; nothing opens
        /// without a message or outside the three active states.
        /// </summary>
        public void OnMarryWeddingClick()
        {
            if (MarryWeddingStateMsg == null)
            {
                return;
            }

            if (MarryWeddingStateMsg.state != WeddingState_Ready &&
                MarryWeddingStateMsg.state != WeddingState_Start &&
                MarryWeddingStateMsg.state != WeddingState_Starting)
            {
                return;
            }

            if (MeVo.instance.Id == MarryIdA || MeVo.instance.Id == MarryIdB)
            {
                Singleton<MarryInviteView>.Instance.OpenView();
            }
            else
            {
                Singleton<MarryPrayView>.Instance.OpenView();
            }
        }

        public void MarryWeddingState(MarryWeddingStateMsg_61_29 msg)
        {
            MarryWeddingStateMsg = msg;
            // Turns the countdown into a deadline on the realtime clock by adding the current
            // time, changing the stored message itself; e.g. countdown 60 received at 100 s
            // becomes 160.
            MarryWeddingStateMsg.countdown += (uint)Time.realtimeSinceStartup;
            MarryIdA = msg.aId;
            MarryIdB = msg.bId;
            Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(115, (msg.state == WeddingState_Ready || msg.state == WeddingState_Start
                || (msg.state == WeddingState_Starting)));

            // When the ceremony is starting or under way and the player is not on the marry map, a
            // couple member is prompted with the partner's name (bName for A, aName for B) and an
            // invited guest gets a generic prompt; confirming either changes scene to 41000, and
            // other players get no prompt.
            if (msg.state == WeddingState_Start || msg.state == WeddingState_Starting)
            {
                if (!AppMap.Instance.mapParser.IsMarryMap)
                {
                    if (MeVo.instance.Id == msg.aId || MeVo.instance.Id == msg.bId)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_100"), string.Format("[1094df]{0}[-]", (MeVo.instance.Id == msg.aId ? msg.bName : msg.aName))), "SELECT_ONE",
                            delegate
                            {
                                Singleton<MapMode>.Instance.changeScene(41000u, false, 0, 0);
                            }, LanguageManager.GetWord("MarryMode_200"), null, LanguageManager.GetWord("MarryMode_300"));
                    }
                    else if (msg.haveInvited)
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("MarryMode_400"), "SELECT_ONE",
                            delegate
                            {
                                Singleton<MapMode>.Instance.changeScene(41000u, false, 0, 0);
                            }, LanguageManager.GetWord("MarryMode_500"), null, LanguageManager.GetWord("MarryMode_600"));
                    }
                }
            }

            // Raised even when no prompt is shown, so views refresh for every state including End.
            DataUpdate(UPDATE_MARRY_STATE);
        }

        /// <summary>
        /// For type 1 only a refusal shows a message; for any other type an agreement shows a
        /// message and returns, while a refusal offers a paid option priced from SysPriceVo 4508
        /// whose confirm calls CallDivorce(true).
        /// </summary>
        public void MarryPushAnwser(byte type, ulong roleId, string name, bool isAgree)
        {
            if (type == 1)
            {
                if (!isAgree)
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryMode_700"));
                }
            }
            else
            {
                if (isAgree)
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryMode_800"));
                    return;
                }
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4508);
                // Only the first number parsed from the diam string is shown as the price.
                int[] cost = StringUtils.GetArrayStringToInt(vo.diam);
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_900"), string.Format("[FED600]{0}[-]", cost[0] + LanguageManager.GetWord("MarryMode_1000"))), "SELECT_ONE",
                    delegate
                    {
                        Singleton<MarryControl>.Instance.CallDivorce(true);
                    }, LanguageManager.GetWord("MarryMode_1100"), null, LanguageManager.GetWord("MarryMode_1200"));
                //	通知离婚
            }
        }

        /// <summary>
        /// 更新婚礼房间列表
        /// </summary>
		public void UpdateMarryRoomList(List<PCustomDataType.PMarryRoom> list)
        {
            MarryRoomList = list;
            // The incoming list is stored and sorted in place by ascending roomId, so rows and the
            // default selection in MarryOrderRoomView follow room order.
            MarryRoomList.Sort(delegate(PCustomDataType.PMarryRoom l, PCustomDataType.PMarryRoom r)
            {
                return l.roomId.CompareTo(r.roomId);
            });
            DataUpdate(UPDATE_ORDERROOM);
        }

        public void UpdateMyRoom(ushort id)
        {
            // Reuses UPDATE_ORDERROOM so the room view redraws and marks the new room as the
            // player's own.
            MyRoomId = id;
            DataUpdate(UPDATE_ORDERROOM);
        }

        /// <summary>
        /// 更新祝福信息
        /// </summary>
		public void UpdatePrayInfo(bool isPray, List<PCustomDataType.PMarryPray> list)
        {
            IsPray = isPray;
            MarryPrayList = list;
            // Sorting list also sorts MarryPrayList because both refer to the same object; r is
            // compared to l, so the newest time comes first.
            list.Sort(delegate(PCustomDataType.PMarryPray l, PCustomDataType.PMarryPray r)
            {
                return r.time.CompareTo(l.time);
            });
            DataUpdate(UPDATE_PRAYINFO);
        }

        public void OnMarryShowLogAndCurrentWeddingsMsg(MarryShowLogAndCurrentWeddingsMsg_61_11 msg)
        {
            MarryShowLogAndCurrentWeddingsMsg = msg;
            DataUpdate(UPDATE_WEDDINGS);
        }

        public void OnPushRequest(byte type, string name, ulong id)
        {
            requestType = type;
            this.name = name;
            roleId = id;
            // The flag lets ShowReplyRequestView open the reply view at most once per pushed
            // request; a second push before that overwrites the stored details.
            IsShowRequestTips = true;
        }

        public void ShowReplyRequestView()
        {
            if (IsShowRequestTips)
            {
                IsShowRequestTips = false;
                Singleton<MarryProposeView>.Instance.OpenView(2, name, roleId, requestType);
            }
        }

        public bool IsShowRequestTips
        {
            get;
            private set;
        }

        /// <summary>
        /// Raises no DataUpdate, so open views keep what they drew until the next room update.
        /// </summary>
        public void ClearRoom()
        {
            MyRoomId = 0;
            MarryRoomList = null;
        }

        /// <summary>
        /// 类型对应显示的类型
        /// </summary>
		public string GetMarryPrayString(byte type)
        {
            // Returns an NGUI colour prefix plus localized text for types 1 to 3, with no closing
            // [-], and null for any other type.
            if (type == 1)
            {
                return "[1094df]" + LanguageManager.GetWord("MarryMode_1300");
            }
            else if (type == 2)
            {
                return "[B258F7]" + LanguageManager.GetWord("MarryMode_1400");
            }
            else if (type == 3)
            {
                return "[FED600]" + LanguageManager.GetWord("MarryMode_1500");
            }
            return null;
        }

        /// <summary>
        /// (第一次打开宾客列表界面)向服务器请求数据
        /// </summary>
		public void GetMarryInviteData()
        {
            // Each list is requested only while still null, so reopening the guest view reuses
            // what is cached.
            if (MarryGuests == null)
            {
                Singleton<MarryControl>.Instance.GetGuestList();
            }

            if (MarryApplyList == null)
            {
                Singleton<MarryControl>.Instance.GetApplyList();
            }
        }

        /// <summary>
        /// Stores all four counters at once; InviteLimit is changed only by the UpdateInviteLimit
        /// overloads.
        /// </summary>
        public void OnInviteNum(byte inviteNum, byte enterNum, byte loveInviteNum, byte loveEnterNum)
        {
            InviteNum = inviteNum;
            EnterNum = enterNum;
            LoveInviteNum = loveInviteNum;
            LoveEnterNum = loveEnterNum;
            DataUpdate(UPDATE_INVITENUM);
        }

        public byte InviteLimit
        {
            get;
            private set;
        }

        public byte InviteNum
        {
            get;
            private set;
        }

        public byte EnterNum
        {
            get;
            private set;
        }

        public byte LoveInviteNum
        {
            get;
            private set;
        }

        public byte LoveEnterNum
        {
            get;
            private set;
        }

        /// <summary>
        /// 更新邀请上限
        /// </summary>
		public void UpdateInviteLimit(byte inviteNum, byte inviteLimit)
        {
            // This overload also overwrites InviteNum, while the single-argument overload changes
            // only the limit.
            InviteNum = inviteNum;
            InviteLimit = inviteLimit;
            DataUpdate(UPDATE_INVITENUM);
        }

        public void OnMarryInviteData(List<PCustomDataType.PMarryGuest> list)
        {
            // Replaces the whole dictionary keyed by roleId; a roleId repeated in list keeps its
            // last entry.
            MarryGuests = new Dictionary<ulong, PCustomDataType.PMarryGuest>();
            foreach (PCustomDataType.PMarryGuest guest in list)
            {
                MarryGuests[guest.roleId] = guest;
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        public void OnApplyList(List<PCustomDataType.PMarryPray> list)
        {
            MarryApplyList = list;
            DataUpdate(UPDATE_INVITEDATA);
        }

        public void UpdateInviteData(List<PCustomDataType.PMarryGuest> list)
        {
            // Partial updates are ignored until a full list has arrived, since there is no
            // dictionary to merge into; otherwise each guest is added or replaced by roleId.
            if (MarryGuests == null)
            {
                return;
            }
            foreach (PCustomDataType.PMarryGuest guest in list)
            {
                MarryGuests[guest.roleId] = guest;
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        /// <summary>
        /// 更新上限
        /// </summary>
		public void UpdateInviteLimit(byte inviteLimit)
        {
            InviteLimit = inviteLimit;
            DataUpdate(UPDATE_INVITENUM);
        }

        public void UpdateApplyList(List<PCustomDataType.PMarryPray> list)
        {
            // Same null rule as UpdateInviteData, but the merge only appends: an applicant whose
            // roleId is already present is left unchanged rather than replaced. Each check scans
            // the growing list, so a roleId repeated in the incoming list is added once.
            if (MarryApplyList == null)
            {
                return;
            }
            foreach (PCustomDataType.PMarryPray mp in list)
            {
                bool b = false;
                foreach (PCustomDataType.PMarryPray p in MarryApplyList)
                {
                    if (p.roleId == mp.roleId)
                    {
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    MarryApplyList.Add(mp);
                }
            }
            DataUpdate(UPDATE_INVITEDATA);
        }

        /// <summary>
        /// 撒礼花时间
        /// </summary>
		public void UpdateSprinkleTime()
        {
            DataUpdate(UPDATE_SPRINKLETIME);
        }

        /// <summary>
        /// 	请开始仪式
        /// </summary>
		public void RitualReady()
        {
            // Asks for confirmation before calling StartWeddingRitual; cancelling sends nothing.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMode_1600"), "OK_CANCEL",
                delegate
            {
                Singleton<MarryControl>.Instance.StartWeddingRitual();
            }, NGUIText.Alignment.Automatic);
        }

        public void UpdateFireworksInfo(MarryFireworksInfoMsg_61_37 msg)
        {
            MarryFireworksInfoMsg = msg;
            DataUpdate(UPDATE_FIREWORKSINFO);
        }

        public void UpdateMarryCandyPriceInfo(MarryCandyPriceInfoMsg_61_35 msg)
        {
            MarryCandyPriceInfoMsg = msg;
            DataUpdate(UPDATE_CANDYPRICEINFO);
        }

        public void AddMarryTitle()
        {
            // Titles are added only on the marry map, and a spouse not currently displayed is
            // skipped.
            if (!AppMap.Instance.mapParser.IsMarryMap)
            {
                return;
            }
            PlayerDisplay vb = AppMap.Instance.GetPlayer((Singleton<MarryMode>.Instance.MarryIdB).ToString());
            PlayerDisplay va = AppMap.Instance.GetPlayer((Singleton<MarryMode>.Instance.MarryIdA).ToString());
            if (va != null)
            {
                // The IndexOf check keeps title 30005 from being added twice, and UpdateTitleInfo
                // refreshes the display only when the title was actually added.
                if (va.GetMeVoByType<PlayerVo>().titleList.IndexOf(30005) == -1)
                {
                    va.GetMeVoByType<PlayerVo>().titleList.Add(30005);
                    va.GetMeVoByType<PlayerVo>().UpdateTitleInfo();
                }
            }
            if (vb != null)
            {
                if (vb.GetMeVoByType<PlayerVo>().titleList.IndexOf(30005) == -1)
                {
                    vb.GetMeVoByType<PlayerVo>().titleList.Add(30005);
                    vb.GetMeVoByType<PlayerVo>().UpdateTitleInfo();
                }
            }
        }

        public void RemoveMarryTitle()
        {
            // Unlike AddMarryTitle this runs on any map; List.Remove does nothing when the title
            // is absent, but UpdateTitleInfo is still called.
            PlayerDisplay vb = AppMap.Instance.GetPlayer((Singleton<MarryMode>.Instance.MarryIdB).ToString());
            PlayerDisplay va = AppMap.Instance.GetPlayer((Singleton<MarryMode>.Instance.MarryIdA).ToString());
            if (va != null)
            {
                va.GetMeVoByType<PlayerVo>().titleList.Remove(30005);
                va.GetMeVoByType<PlayerVo>().UpdateTitleInfo();
            }
            if (vb != null)
            {
                vb.GetMeVoByType<PlayerVo>().titleList.Remove(30005);
                vb.GetMeVoByType<PlayerVo>().UpdateTitleInfo();
            }
        }

        /// <summary>
        /// Standing cells for guests during the ceremony story, 20 rows of x,y: pairs spread
        /// outward from columns 17 and 21 on row 45, then repeat on row 44; SetAllPlayer hands them
        /// out in order.
        /// </summary>
        private int[,] playerPoint = new int[,]
        {
            {17,45},
            {21,45},
            {16,45},
            {22,45},
            {15,45},
            {23,45},
            {14,45},
            {24,45},
            {13,45},
            {25,45},
            {17,44},
            {21,44},
            {16,44},
            {22,44},
            {15,44},
            {23,44},
            {14,44},
            {24,44},
            {13,44},
            {25,44}
        };


        /// <summary>
        /// 婚礼开始
        /// </summary>
		public void MarryStart()
        {
            // The flag is set first so IsOnMarryStroy and IsMarryPlayer hold while the story runs;
            // the callback passed to StoryControl clears it and reopens the main view.
            onMarryStory = true;
            SetAllPlayer(false);
            // Story roles A and B are bound to the spouse ids, which MarryWeddingState must
            // already have set.
            Singleton<StoryMode>.Instance.SetSpecialRole("A", MarryIdA);
            Singleton<StoryMode>.Instance.SetSpecialRole("B", MarryIdB);
            ViewManager.CloseAllView();
            Singleton<main.MainView>.Instance.CloseView();
            Singleton<StoryControl>.Instance.MarryStart(delegate()
                {
                    onMarryStory = false;
                    Singleton<main.MainView>.Instance.OpenView();
                });
        }

        private void SetAllPlayer(bool bVisible)
        {
            // i counts only non-couple players, so the couple never uses up a slot.
            int i = 0;
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                if (player.GetVo().Id == MarryIdA || player.GetVo().Id == MarryIdB)
                {
                    continue;
                }

                player.GetMeVoByType<PlayerVo>().Controller.StopWalk(true);
                // With 20 slots, the 21st guest wraps to slot 0 and shares it; e.g. slot 0 is cell
                // (17,45), placed at (17.5 * 0.62225395, 45.5 * 0.62225395), about (10.89, 28.31).
                int p = i % playerPoint.GetLength(0);
                player.Pos((playerPoint[p, 0] + 0.5f) * 0.62225395f, (playerPoint[p, 1] + 0.5f) * 0.62225395f);
                // Guests are turned to a y rotation of 180 degrees; a player without a Controller
                // keeps its facing.
                if (player.Controller != null)
                {
                    Vector3 rotateVec3 = Vector3.zero;
                    rotateVec3.y = 180f;
                    player.Controller.transform.eulerAngles = rotateVec3;
                }
                i++;
            }

            
        }

        /// <summary>
        /// True only for the two spouse ids, and only while the wedding story runs on the marry
        /// map.
        /// </summary>
        public bool IsMarryPlayer(ulong id)
        {
            if (IsOnMarryStroy)
            {
                if (id == MarryIdA || id == MarryIdB)
                {
                    return true;
                }
            }
            return false;
            
        }

        private bool onMarryStory = false;

        public bool IsOnMarryStroy
        {
            get
            {
                // With no parsed map the player counts as not being in the story.
                if (AppMap.Instance.mapParser == null)
                {
                    return false;
                }
                return AppMap.Instance.mapParser.IsMarryMap && onMarryStory;
            }
        }

        public void UseFireworks()
        {
            // Each row of firePoints schedules effect 20054 after its delay, using the same cell
            // scaling as SetAllPlayer with the second coordinate on the z axis; e.g. {24,30,0.2}
            // fires 0.2 s later at about (15.25, 0, 18.98).
            for (int i = 0; i < firePoints.GetLength(0); i++)
            {
                // x and y are declared inside the loop so each timer closure captures its own
                // row's values rather than the last row's.
                float x = (firePoints[i, 0] + 0.5f) * 0.62225395f;
                float y = (firePoints[i, 1] + 0.5f) * 0.62225395f;
                float dt = firePoints[i, 2];

                vp_Timer.In(dt, delegate()
                    {
                        EffectMgr.Instance.CreateMainEffect("20054", new Vector3(x, 0, y));
                    });
            }
        }

        /// <summary>
        /// Ten bursts as x, y and delay in seconds: one at 0, pairs every 0.2 s up to 0.8, then a
        /// last one at 1.
        /// </summary>
        private float[,] firePoints = new float[,]
        {
            {22, 29, 0},

            {24, 30, 0.2f},
            {19, 30, 0.2f},

            {27, 29, 0.4f},
            {17, 29, 0.4f},

            {27, 26, 0.6f},
            {17, 26, 0.6f},

            {25, 23, 0.8f},
            {19, 23, 0.8f},
            
            {22, 21, 1},
        };
    }
}
