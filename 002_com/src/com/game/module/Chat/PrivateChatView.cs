/*
 * Runs a two-pane private chat window. The left pane lists friends, pending friend requests with
 * strangers, or search results in pooled grid rows. The right pane shows the selected contact's
 * details and message history. Opening the view records the target role id, and the chosen tab's
 * toggle then rebuilds the list and selects a row. Clicking a row builds curTalkVo from whichever
 * model list holds that id and redraws the right pane. Update events from PrivateChatMode and
 * FriendMode either rebuild the list or append one message. Friend rows past the first six stay
 * hidden until a scroll drag lets Update reveal them.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Com.Game.Module.Friend;
using com.game.Public.UICommon;
using com.game.sound;
using com.game.Public.Rules;
using Com.Game.Module.Waiting;
using com.game.vo;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Singleton view built once by Init. curTalkVo, isSearching and the active tab together decide
    /// what both panes show.
    /// </summary>
    class PrivateChatView : BaseView<PrivateChatView>
    {
        /// <summary>
        /// Chat bubble objects laid out since the last full redraw, indexed by msgIndex. It is
        /// cleared when ShowMsgs destroys the panel's children.
        /// </summary>
        public List<GameObject> msgList = new List<GameObject>();
        /// <summary>
        /// Pooled left-pane rows. Row i sits at grid slot i, and each row's name holds the
        /// contact's roleId as a decimal string, which onFriendItemClick and updateFriendInfo parse
        /// back.
        /// </summary>
        private List<GameObject> friendGoList;
        /// <summary>
        /// Hidden row that VisibleFriendItem clones whenever the pool is too short.
        /// </summary>
        private GameObject friendGridTemplete;

        /// <summary>
        /// Highlight object that setSelectUI moves under the selected row.
        /// </summary>
        private GameObject selectGo;

        private UIScrollView friendScrollView;
        private UIGrid friendGrid;

        private UIToggle togMyFriend;
        private UIToggle togStranger;

        private UIInput iptSearch;
        private UILabel txtNone;

        private Button btnSearch;
        private Button btnBack;

        private GameObject friendTips;
        private GameObject strangerTips;
        private GameObject noneGo;

        private UIPanel MsgPannel;
        private GameObject rightGo;
        private GameObject msgTemplateLeft;
        private GameObject msgTemplateRight;
        private GameObject timeTemplate;
        private UIScrollView chatScrollView;

        /// <summary>
        /// Horizontal bubble offset. Other people's messages sit at this x and the player's own sit
        /// at its mirror, e.g. -196 and 196.
        /// </summary>
        private float nextPosX = -196;
        /// <summary>
        /// Y of the first entry after a full redraw of the chat pane.
        /// </summary>
        private float startPosY = 140;

        private UISprite headIcon;
        private UILabel txtLv;
        private UILabel txtName;
        private UILabel txtIntimate;

        private Button btnFriendAdd;
        private Button btnFriendDelete;
        private Button btnFlower;
        private Button btnHead;
        private Button btnIntimate;

        private Button btn_send;
        public UIInput msgInput;
        private Button btn_biaoqing;
        private Button btn_sound;
        private Button btn_keyboard;
        private Button btn_record;

        /// <summary>
        /// When true, the left list shows FriendMode.searchResultList whatever the tab, and the
        /// right pane is hidden.
        /// </summary>
        private bool isSearching = false;

        /// <summary>
        /// Set by any drag on the friend list. It makes Update reveal the friend rows that
        /// updateFriendList left hidden.
        /// </summary>
        private Boolean beginInit = false;
        /// <summary>
        /// Time of the last reveal step, so that Update reveals rows at most once every 0.3
        /// seconds.
        /// </summary>
        private float _beginTime;
        /// <summary>
        /// Next hidden friend row to reveal. updateFriendList sets it to min(friend count, 6).
        /// </summary>
        private int _beginIndex;

        /// <summary>
        /// Server timestamp before which a new search is refused. onBtnSearchClick sets it to now
        /// plus 3.
        /// </summary>
        private int timeTemp;
        /// <summary>
        /// Contact shown in the right pane. It is null while the pane is hidden after a close or a
        /// delete.
        /// </summary>
        private TalkVo curTalkVo;
        /// <summary>
        /// Y for the next chat entry. It moves down by each entry's height and up by any overflow
        /// shift.
        /// </summary>
        private float nextPosY;
        /// <summary>
        /// Summed height of all time labels and bubbles laid out, compared with the panel's clip
        /// height.
        /// </summary>
        private float magTotalHeight;

        /// <summary>
        /// Count of records laid out since the last full redraw.
        /// </summary>
        private int msgIndex;

        /// <summary>
        /// Time written on the last time label. 0 forces a label before the next message.
        /// </summary>
        private int lastTime;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        #region 界面

        /// <summary>
        /// Looks up every widget once, hides the templates and wires the handlers. Templates must
        /// be hidden here because clones start from their state and are switched on explicitly.
        /// </summary>
        protected override void Init()
        {
            friendGoList = new List<GameObject>();
            selectGo = FindChild("left/select");
            selectGo.SetActive(false);
            friendGridTemplete = FindChild("left/ScrollView/Grid/1");
            friendGridTemplete.SetActive(false);
            friendScrollView = FindInChild<UIScrollView>("left/ScrollView");
            // Any drag starts the progressive reveal of friend rows handled in Update.
            friendScrollView.onDragProcess = delegate (Vector3 delta)
            {
                beginInit = true;
            };
            friendGrid = FindInChild<UIGrid>("left/ScrollView/Grid");

            togMyFriend = FindInChild<UIToggle>("left/btn_my_friend");
            togStranger = FindInChild<UIToggle>("left/btn_stranger");
            // Both tabs share one handler, which tells them apart through UIToggle.current.
            togMyFriend.onStateChange = onFriendTogChange;
            togStranger.onStateChange = onFriendTogChange;

            iptSearch = FindInChild<UIInput>("left/txt_found");
            iptSearch.characterLimit = 7;
            iptSearch.defaultText = LanguageManager.GetWord("PrivateChatView_100");
            // Runs LimitSpecialChar on every edit, so emptying the search box drops out of search
            // mode.
            iptSearch.onChange.Add(new EventDelegate(LimitSpecialChar));

            btnSearch = FindInChild<Button>("left/btn_search");
            btnSearch.onClick = onBtnSearchClick;
            btnBack = FindInChild<Button>("left/btn_back");
            btnBack.onClick = onBtnBackClick;

            friendTips = NGUITools.FindChild(togMyFriend.gameObject, "hhhd");
            friendTips.SetActive(false);
            strangerTips = NGUITools.FindChild(togStranger.gameObject, "hhhd");
            strangerTips.SetActive(false);

            noneGo = FindChild("left/none");
            noneGo.SetActive(false);
            txtNone = FindInChild<UILabel>("left/none/label");

            rightGo = FindChild("right");
            rightGo.SetActive(false);
            MsgPannel = FindInChild<UIPanel>("right/TXT");
            chatScrollView = FindInChild<UIScrollView>("right/TXT");

            headIcon = FindInChild<UISprite>("right/head/icon");
            txtName = FindInChild<UILabel>("right/name");
            txtLv = FindInChild<UILabel>("right/head/lv");
            txtIntimate = FindInChild<UILabel>("right/intimate");

            btnIntimate = FindInChild<Button>("right/btnIntimate");
            btnFlower = FindInChild<Button>("right/btn_flower");
            btnFriendDelete = FindInChild<Button>("right/btn_friend_delete");
            btnFriendAdd = FindInChild<Button>("right/btn_friend_add");
            // Opens the rules window with the intimacy title key and rule id 113.
            btnIntimate.onClick = delegate (GameObject go1) 
            {
                RulesView.instance.ShowWindow(LanguageManager.GetWord("PrivateChatView_200"), 113);
            };

            btnHead = FindInChild<Button>("right/head");

            btnFlower.onClick = onBtnFlowerClick;
            btnFriendDelete.onClick = onBtnFriendDeleteClick;
            btnFriendAdd.onClick = onBtnFriendAddClick;
            btnHead.onClick = onBtnHeadClick;

            btn_send = FindInChild<Button>("right/bottom/btn_send");
            btn_send.onClick = SendMsgOnClick;

            btn_biaoqing = FindInChild<Button>("right/bottom/btn_biaoqing");
            // Emotion and voice input are forwarded to ChatView's own handlers and its sound hint
            // widgets.
            btn_biaoqing.onClick = Singleton<ChatView>.Instance.EmotionFuncOnClick;
            msgInput = FindInChild<UIInput>("right/bottom/inp_msg");
            msgInput.characterLimit = 30;

            btn_sound = FindInChild<Button>("right/bottom/btn_sound");
            btn_sound.onPress = delegate (GameObject obj, bool state)
            {
                Singleton<ChatView>.Instance.RecordOnPress(obj, state, Singleton<ChatView>.Instance.soundBeginView, Singleton<ChatView>.Instance.soundBeginLabel);
            };
            btn_sound.onDrag = delegate (GameObject obj, Vector2 dis)
            {
                Singleton<ChatView>.Instance.RecordOnDrag(obj, dis, Singleton<ChatView>.Instance.soundBeginLabel);
            };
            btn_sound.SetActive(true);

            btn_keyboard = FindInChild<Button>("right/bottom/btn_keyboard");
            btn_record = FindInChild<Button>("right/bottom/btn_sound_press");
            btn_record.gameObject.SetActive(false);
            btn_keyboard.gameObject.SetActive(false);
            // Restores text input and the sound button, then hides itself and the hold-to-record
            // button. Both start hidden here.
            btn_keyboard.onClick = delegate (GameObject go)
            {
                msgInput.gameObject.SetActive(true);
                btn_sound.gameObject.SetActive(true);
                btn_keyboard.gameObject.SetActive(false);
                btn_record.gameObject.SetActive(false);
            };

            msgTemplateLeft = FindChild("right/zy");
            msgTemplateRight = FindChild("right/zy2");
            timeTemplate = FindChild("right/time");

            msgTemplateLeft.SetActive(false);
            msgTemplateRight.SetActive(false);
            timeTemplate.SetActive(false);

            // Both bubble templates use the CommonIcon atlas. The right one, used for the player's
            // own messages, gets the player's head now, while the left one's head is set per
            // contact in showRightViewRoleInfo before bubbles are cloned.
            UIAtlas aa = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(msgTemplateLeft, "head/icon").atlas = aa;
            NGUITools.FindInChild<UISprite>(msgTemplateRight, "head/icon").atlas = aa;
            NGUITools.FindInChild<UISprite>(msgTemplateRight, "head/icon").spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
        }

        #endregion

        #region 开关界面、切换好友与陌生人

        /// <summary>
        /// Wraps the chat record, remembers its roleId so autoSelectFirstOne picks that row, and
        /// adds dataType 3 contacts to the stranger list so they appear under the stranger tab.
        /// </summary>
        public void OpenView(ChatVo chatVo)
        {
            TalkVo vo = new TalkVo(chatVo);
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = vo.roleId;
            if (vo.dataType == 3)
                Singleton<PrivateChatMode>.Instance.AddStranger(vo);
            curTalkVo = vo;
            base.OpenView();
        }

        /// <summary>
        /// Same as the ChatVo overload, but built from a chat info protocol message.
        /// </summary>
        public void OpenView(Proto.ChatBasicInfoReqMsg_10_10 data)
        {
            TalkVo vo = new TalkVo(data);
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = vo.roleId;
            if (vo.dataType == 3)
                Singleton<PrivateChatMode>.Instance.AddStranger(vo);
            curTalkVo = vo;
            base.OpenView();
        }

        /// <summary>
        /// Leaves search mode and turns on the tab matching curTalkVo: stranger for dataType 3,
        /// friend otherwise or with no contact. If that tab is already on, assigning value would
        /// change nothing, so needRefresh rebuilds and selects here. Otherwise the toggle switch
        /// goes through onFriendTogChange.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            setIsSearching();

            bool needRefresh = false;

            if (curTalkVo != null)
            {
                if (curTalkVo.dataType == 3)
                {
                    togStranger.startsActive = true;

                    if (togStranger.value)
                        needRefresh = true;
                    else
                        togStranger.value = true;
                }
                else
                {
                    togMyFriend.startsActive = true;
                    if (togMyFriend.value)
                        needRefresh = true;
                    else
                        togMyFriend.value = true;
                }
            }
            else
            {
                togMyFriend.startsActive = true;

                if (togMyFriend.value)
                    needRefresh = true;
                else
                    togMyFriend.value = true;
            }

            if (needRefresh)
            {
                updateFriendList();
                autoSelectFirstOne();
            }
        }

        /// <summary>
        /// Clears the remembered role id and the contact so the next open starts fresh.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = 0;

            curTalkVo = null;
        }

        /// <summary>
        /// Both models report to the same DataUpdated, which tells them apart by sender.
        /// CancelUpdateHandler removes exactly these two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated += DataUpdated;
            Singleton<FriendMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<FriendMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Routes model events by sender and code. Each branch either appends one message, rebuilds
        /// the list, refreshes rows in place, or closes the right pane.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PrivateChatMode>.Instance)
            {
                if (code == Singleton<PrivateChatMode>.Instance.UPDATE_PRIVATE_CHAT_MSG)
                {
                    // A new message for the open contact appends only its newest record. A message
                    // for anyone else rebuilds the list, which refreshes each row's hhhd unread
                    // mark.
                    if (curTalkVo != null && curTalkVo.roleId == Singleton<PrivateChatMode>.Instance.PrivChatEventRoleId)
                    {
                        ShowMsgs(true);
                    }
                    else
                    {
                        updateFriendList();
                    }
                }
                else if (code == Singleton<PrivateChatMode>.Instance.UPDATA_STANGER)
                {
                    // Stranger list changes only matter on the stranger tab. If the open stranger
                    // is now found among friends, the right pane is closed; otherwise a row is
                    // auto-selected.
                    if (togStranger.value)
                    {
                        updateFriendList();
                        if (curTalkVo != null && curTalkVo.dataType == 3 && Singleton<FriendMode>.Instance.findFriend(curTalkVo.roleId) != null)
                        {
                            curTalkVo = null;
                            rightGo.SetActive(false);
                        }
                        else
                        {
                            autoSelectFirstOne();
                        }
                    }
                }
            }
            else if (sender == Singleton<FriendMode>.Instance)
            {
                // FriendMode code 1 rebuilds the list.
                if (code == 1)
                {
                    updateFriendList();                   
                }
                else if (code == 10)
                {
                    // Code 10 refreshes the visible friend rows in place, only on the friend tab
                    // outside search.
                    if (!isSearching && togMyFriend.value)
                        updateFriendInfo();
                }
                else if (code == 6)
                {
                    // Code 6 switches to search mode and lists searchResultList.
                    setIsSearching(true);
                    updateFriendList();

                }
                else if (code == 4)
                {
                    // Code 4 drops the selection, hides the right pane and rebuilds.
                    curTalkVo = null;
                    rightGo.SetActive(false);
                    updateFriendList();
                    
                }
            }
        }
        #endregion

        /// <summary>
        /// The default false leaves search mode and clears the search text. True hides the right
        /// pane. The back and search buttons and the highlight always show the opposite states.
        /// </summary>
        private void setIsSearching(bool value = false)
        {
            isSearching = value;
            btnBack.SetActive(isSearching);
            btnSearch.SetActive(!isSearching);
            selectGo.SetActive(!isSearching);
            if (isSearching)
            {
                rightGo.SetActive(false);
            }
            else
            {
                iptSearch.value = String.Empty;
            }
        }

        /// <summary>
        /// Unread hhhd marks on both tabs follow PrivateChatMode's flags every frame.
        /// </summary>
        public override void Update()
        {
            strangerTips.SetActive(Singleton<PrivateChatMode>.Instance.haveUnReadStrangerdMsg);
            friendTips.SetActive(Singleton<PrivateChatMode>.Instance.haveUnReadFriendMsg);

            if (beginInit)
            {
                // Revealing only runs on the friend tab outside search; anything else cancels it.
                if (isSearching || !togMyFriend.value)
                {
                    beginInit = false;
                    return;
                }
                // Each 0.3 second step reveals up to two rows. With 10 friends, rows 0-5 are
                // already shown and _beginIndex is 6. After a drag, steps reveal 6 and 7, then 8
                // and 9, and the next step sees count 10 <= 10 and stops.
                if (Time.time - _beginTime > 0.3f)
                {
                    _beginTime = Time.time;
                    var list = Singleton<FriendMode>.Instance.friendsList;
                    if (list == null)
                    {
                        beginInit = false;
                        return;
                    }
                    // Capping at both lengths keeps _beginIndex inside the friend list and the row
                    // pool.
                    int count = Mathf.Min(list.Count, friendGoList.Count);
                    if (count <= _beginIndex)
                    {
                        beginInit = false;
                        return;
                    }
                    friendGoList[_beginIndex++].gameObject.SetActive(true);

                    if (count <= _beginIndex)
                    {
                        beginInit = false;
                        return;
                    }
                    friendGoList[_beginIndex++].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Re-renders each visible row from current FriendMode data, using the roleId parsed from
        /// the row name. If the row is the open contact, curTalkVo and the right header are rebuilt
        /// too. Rows whose id is no longer a friend are left as they are.
        /// </summary>
        private void updateFriendInfo()
        {
            for (int i = 0; i < friendGoList.Count; i++)
            {
                if (friendGoList[i].activeSelf)
                {
                    var info = Singleton<FriendMode>.Instance.findFriend(UInt64.Parse(friendGoList[i].name));
                    if (info != null)
                    {
                        if (curTalkVo != null && info.roleId == curTalkVo.roleId)
                        {
                            curTalkVo = new TalkVo(info);
                            showRightViewRoleInfo();
                        }
                        VisibleFriendItem(new TalkVo(info), i, true);
                    }
                }
            }
        }

        /// <summary>
        /// Hides every pooled row, then fills rows 0, 1, 2… from the source chosen by search mode
        /// and tab, shows the empty hint when nothing was listed, and finally re-lays the grid.
        /// </summary>
        public void updateFriendList()
        {
            noneGo.SetActive(false);

            clearFriendList();

            int index = 0;

            if (!isSearching)
            {
                if (togMyFriend.value)
                {
                    var list = Singleton<FriendMode>.Instance.friendsList;
                    if (list == null) return;
                    // Sorts FriendMode's own friendsList in place with FriendSortFunc, so the
                    // model's order changes as well.
                    list.Sort(Singleton<PrivateChatMode>.Instance.FriendSortFunc);
                    int count = list.Count;
                    // Only the first six friends are shown now; the rest are filled but hidden
                    // until Update reveals them. With 3 friends, all 3 show and _beginIndex is 3.
                    int shouldBeginCount = Mathf.Min(count, 6);
                    int lastBeginIndex = shouldBeginCount;
                    _beginIndex = lastBeginIndex;
                    for (index = 0; index < count; index++)
                    {
                        VisibleFriendItem(new TalkVo(list[index]), index, index < lastBeginIndex);
                    }
                    noneGo.SetActive(list.Count <= 0);
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_300");
                }
                else
                {
                    // Running row index shared by both loops, so strangers follow applicants
                    // without gaps. Its final value is the row count for the empty hint.
                    int yushu = 0;
                    for (index = 0; index < Singleton<FriendMode>.Instance.askList.Count; index++)
                    {
                        VisibleFriendItem(new TalkVo(Singleton<FriendMode>.Instance.askList[index]), yushu++, true);
                    }
                    for (index = 0; index < Singleton<PrivateChatMode>.Instance.StrangerList.Count; index++)
                    {
                        // Strangers who are also in the apply list are skipped, because their
                        // applicant row already shows them.
                        if (Singleton<FriendMode>.Instance.findApplyList(Singleton<PrivateChatMode>.Instance.StrangerList[index].roleId) != null)
                            continue;
                        VisibleFriendItem(new TalkVo(Singleton<PrivateChatMode>.Instance.StrangerList[index]), yushu++, true);
                    }
                    noneGo.SetActive(yushu <= 0);
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_400");
                }
            }
            else
            {
                // Search results are listed whatever tab is on.
                List<PCustomDataType.PRelationNear> resultList = Singleton<FriendMode>.Instance.searchResultList;
                for (int i = 0; i < resultList.Count; i++)
                {
                    VisibleFriendItem(new TalkVo(resultList[i]), i, true);
                }
                noneGo.SetActive(resultList.Count <= 0);
                txtNone.text = LanguageManager.GetWord("PrivateChatView_500");
            }

            // Scroll position and grid layout are reset after rows change visibility.
            friendScrollView.ResetPosition();
            friendGrid.Reposition();
        }

        /// <summary>
        /// Reuses the pooled row at index or clones a new one. New rows are placed at -index ×
        /// cellHeight and get the click handler. The roleId goes into the row name, and the row's
        /// content is drawn in white when online or gray with the gray atlas when offline.
        /// </summary>
        private void VisibleFriendItem(TalkVo data, int index, bool active)
        {
            GameObject go;
            if (index >= friendGoList.Count)
            {
                go = NGUITools.AddChild(friendGrid.gameObject, friendGridTemplete);
                friendGoList.Add(go);
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, friendGrid.cellHeight * -index, go.transform.localPosition.z);
                go.GetComponent<UIWidgetContainer>().onClick = onFriendItemClick;
            }
            else
            {
                go = friendGoList[index];
            }
            go.name = data.roleId.ToString();
            go.gameObject.SetActive(active);

            NGUITools.FindChild(go, "hhhd").SetActive(Singleton<PrivateChatMode>.Instance.checkMsgUnRead(data.roleId));

            UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel desc = NGUITools.FindInChild<UILabel>(go, "desc");
            UILabel lvl = NGUITools.FindInChild<UILabel>(go, "head/lv");
            UISprite icon = NGUITools.FindInChild<UISprite>(go, "head/icon");
            bool isOnline = data.isOnline;
            // NGUI color tags: FFFFFF for online, a3a3a3 for offline, closed by [-].
            name.text = UIUtils.GetVipString(data.vip, !isOnline) + " " + string.Format(isOnline ? "[FFFFFF]{0}[-]" : "[a3a3a3]{0}[-]", data.name);
            lvl.text = string.Format(isOnline ? "[FFFFFF]{0}[-]" : "[a3a3a3]{0}[-]", data.lvl);
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas(isOnline ? "CommonIcon" : "CommonIcon_Gray");
            icon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
            // dataType 1 and 3 rows show a fight point line, green or gray, outside search and a
            // fixed text in search. dataType 2 rows show a fixed green text, and any other type is
            // blank.
            switch (data.dataType)
            {
                case 1:
                    if (isSearching)
                    {
                        desc.text = LanguageManager.GetWord("PrivateChatView_600");
                    }
                    else
                    {
                        var unitFormat = isOnline ?
                            string.Format("[03cc04]{0}[-]", string.Format(LanguageManager.GetWord("PrivateChatView_700"), data.fightpoint)) :
                            string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("PrivateChatView_700"), data.fightpoint));
                        desc.text = unitFormat;
                    }
                    break;
                case 2:
                    desc.text = String.Format("[03cc04]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));
                    break;
                case 3:
                    if (isSearching)
                    {
                        desc.text = LanguageManager.GetWord("PrivateChatView_900");
                    }
                    else
                    {
						var unitFormat = isOnline ?
                            string.Format("[03cc04]{0}[-]", string.Format(LanguageManager.GetWord("PrivateChatView_1000"), data.fightpoint)) :
                            string.Format("[a3a3a3]{0}[-]", string.Format(LanguageManager.GetWord("PrivateChatView_1000"), data.fightpoint));
                        desc.text = unitFormat;
					}
                    break;
                default:
                    desc.text = String.Empty;
                    break;
            }

            // Puts the highlight on this row when it is the open contact.
            if (curTalkVo != null && data.roleId == curTalkVo.roleId)
                setSelectUI(go);
        }

        /// <summary>
        /// Hides rows without destroying them so VisibleFriendItem can reuse them.
        /// </summary>
        private void clearFriendList()
        {
            foreach (var go in friendGoList)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Parses the roleId from the row name. On the friend tab it looks in friends, then search
        /// results, and returns if neither has it. On the stranger tab it looks in the apply list,
        /// strangers, then search results. It then opens the right pane, and in search mode it adds
        /// the contact to the stranger list.
        /// </summary>
        private void onFriendItemClick(GameObject go)
        {
            ulong roledId = UInt64.Parse(go.name);

            if (togMyFriend.value)
            {
                var value1 = Singleton<FriendMode>.Instance.findFriend(roledId);
                if (value1 != null)
                {
                    curTalkVo = new TalkVo(value1);
                }
                else if (Singleton<FriendMode>.Instance.findSearchResult(roledId) != null)
                {
                    curTalkVo = new TalkVo(Singleton<FriendMode>.Instance.findSearchResult(roledId));
                }
                else
                {
                    return;
                }
            }
            else
            {
                var value1 = Singleton<FriendMode>.Instance.findApplyList(roledId);
                if (value1 != null)
                {
                    curTalkVo = new TalkVo(value1);
                }
                else
                {
                    var value2 = Singleton<PrivateChatMode>.Instance.findStranger(roledId);
                    if (value2 != null)
                    {
                        curTalkVo = new TalkVo(value2);
                    }
                    else
                    {
                        curTalkVo = new TalkVo(Singleton<FriendMode>.Instance.findSearchResult(roledId));
                    }
                }
            }

            // Passes the contact's name and id to ChatView.SetPrivateChatObject.
            Singleton<ChatView>.Instance.SetPrivateChatObject(curTalkVo.name, curTalkVo.roleId, true);

            // Clicking a row clears its unread mark right away.
            NGUITools.FindChild(go, "hhhd").SetActive(false);

            setSelectUI(go);

            showRightView();
            if (isSearching)
            {
                Singleton<PrivateChatMode>.Instance.AddStranger(curTalkVo);
            }
        }

        /// <summary>
        /// Reparents the highlight and resets its local position and scale so it sits exactly on
        /// the row.
        /// </summary>
        private void setSelectUI(GameObject parent)
        {
            selectGo.SetActive(true);
            selectGo.transform.parent = parent.transform;
            selectGo.transform.localPosition = Vector3.zero;
            selectGo.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Ignores the off event that the previous tab raises. The stranger tab asks the server for
        /// stranger info and shows the waiting view, and the list is rebuilt when the stranger
        /// update event reaches DataUpdated. The friend tab rebuilds at once.
        /// </summary>
        private void onFriendTogChange(bool state)
        {
            if (!state)
                return;
            setIsSearching();
            if (UIToggle.current == togStranger)
            {
                Singleton<ChatMode>.Instance.SendStrangerInfo();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                updateFriendList();
                autoSelectFirstOne();
            }
        }

        /// <summary>
        /// Hides the right pane, then clicks the visible row matching PrivChatOpenViewRoleId, or
        /// else the first row if it is visible. An empty list leaves the pane hidden.
        /// </summary>
        private void autoSelectFirstOne()
        {
            rightGo.SetActive(false);
            GameObject opened = friendGoList.Find(go => go.activeSelf && go.name == Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId.ToString());
            if (opened != null)
                onFriendItemClick(opened);
            else if (friendGoList.Count > 0 && friendGoList[0].activeSelf)
                onFriendItemClick(friendGoList[0]);
        }

        /// <summary>
        /// Empty input is ignored and input under 2 characters shows a message. A 3-second
        /// server-time cooldown applies: a search at 1000 sets timeTemp to 1003, and a retry at
        /// 1001 shows the remaining 2.
        /// </summary>
        private void onBtnSearchClick(GameObject go)
        {
            string content = iptSearch.value;
            if (StringUtils.isEmpty(content))
            {
                return;
            }
			if (content.Length < 2) {
				MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"), MessageManager.ShowType.NORMAL);
				return;
			}
            if (timeTemp > 0 && timeTemp - ServerTime.Instance.Timestamp > 0)
            {
                MessageManager.Show(String.Format(LanguageManager.GetWord("FriendRecommendListView_500"), timeTemp - ServerTime.Instance.Timestamp), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<FriendControl>.Instance.SendRequestForSearchRole(content);
            timeTemp = ServerTime.Instance.Timestamp + 3;
        }

        /// <summary>
        /// Leaves search mode, rebuilds the list and selects a row. LimitSpecialChar also calls it
        /// with a null object.
        /// </summary>
        private void onBtnBackClick(GameObject go)
        {
            setIsSearching();
            updateFriendList();
            autoSelectFirstOne();
        }

        /// <summary>
        /// Opens the flower window only when interaction is allowed, a contact is open and its id
        /// is positive.
        /// </summary>
        private void onBtnFlowerClick(GameObject go)
        {
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive())
            {
                return;
            }
            if (curTalkVo == null)
                return;
            ulong targetId = curTalkVo.roleId;
            if (targetId > 0)
            {
                Singleton<FlowerView>.Instance.OpenView(targetId);
            }
        }

        /// <summary>
        /// Opens the other-player info window for the open contact.
        /// </summary>
        private void onBtnHeadClick(GameObject go)
        {
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive())
                return;
            Singleton<OtherInfoView>.Instance.OpenView(curTalkVo.roleId);
        }

        /// <summary>
        /// dataType 2 accepts the pending request and dataType 3 sends a request. dataType 1 does
        /// nothing, and the button is hidden for it anyway.
        /// </summary>
        private void onBtnFriendAddClick(GameObject go)
        {
            if (curTalkVo.dataType == 2)
            {
                Singleton<FriendControl>.Instance.ReplyFriendAskInfo(curTalkVo.roleId, true);
            }
            else if (curTalkVo.dataType == 3)
            {
                Singleton<FriendControl>.Instance.SendFriendAskInfo(curTalkVo.roleId);
            }
        }

        /// <summary>
        /// A friend (dataType 1) is deleted only after confirmation, which also clears the
        /// selection and hides the right pane. A request (dataType 2) is rejected at once.
        /// </summary>
        private void onBtnFriendDeleteClick(GameObject go)
        {
            if (curTalkVo.dataType == 1)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), curTalkVo.name), "SELECT_ONE", delegate ()
                {
                    Singleton<FriendControl>.Instance.SendDeleteFriendInfo(curTalkVo.roleId);
                    curTalkVo = null;
                    selectGo.SetActive(false);
                    rightGo.SetActive(false);
                });
            }
            else if (curTalkVo.dataType == 2)
            {
                Singleton<FriendControl>.Instance.ReplyFriendAskInfo(curTalkVo.roleId, false);
            }
        }

        /// <summary>
        /// Shows the pane, fills the header, then fully redraws the history.
        /// </summary>
        private void showRightView()
        {
            rightGo.SetActive(true);
            showRightViewRoleInfo();
            ShowMsgs();
        }

        /// <summary>
        /// Fills the contact header. It also sets the left bubble template's head, so bubbles
        /// cloned later show this contact.
        /// </summary>
        private void showRightViewRoleInfo()
        {
            txtName.text = UIUtils.GetVipString(curTalkVo.vip) + " " + string.Format("[FFFFFF]{0}[-]", curTalkVo.name);
            txtIntimate.text = String.Format(LanguageManager.GetWord("PrivateChatView_1100"), curTalkVo.intimate);
            txtLv.text = string.Format("[FFFFFF]{0}[-]", curTalkVo.lvl);
            headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            headIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(curTalkVo.job);
            NGUITools.FindInChild<UISprite>(msgTemplateLeft, "head/icon").spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(curTalkVo.job);

            var type = curTalkVo.dataType;
            // dataType 1 shows only the delete button with key 1600. dataType 2 shows add with key
            // 1400 at x 25 plus delete with key 1700. dataType 3 shows only add with key 1500 at
            // the delete button's x.
            btnFriendAdd.SetActive(type != 1);
            btnFriendAdd.label.text = type == 2 ? LanguageManager.GetWord("PrivateChatView_1400") : LanguageManager.GetWord("PrivateChatView_1500");
            btnFriendAdd.transform.localPosition = new Vector3(type == 2 ? 25 : btnFriendDelete.transform.localPosition.x, btnFriendAdd.transform.localPosition.y, btnFriendAdd.transform.localPosition.z);
            btnFriendDelete.label.text = type == 1 ? LanguageManager.GetWord("PrivateChatView_1600") : LanguageManager.GetWord("PrivateChatView_1700");
            btnFriendDelete.SetActive(type == 1 || type == 2);
        }

        /// <summary>
        /// A full redraw destroys every chat-panel child and resets the layout state. isAddOne lays
        /// out only the newest record, continuing from nextPosY.
        /// </summary>
        private void ShowMsgs(bool isAddOne = false)
        {
            if (!isAddOne)
            {
                for (int i = MsgPannel.transform.childCount - 1; i >= 0; i--)
                {
                    GameObject.Destroy(MsgPannel.transform.GetChild(i).gameObject);
                }
                msgList.Clear();
                lastTime = 0;
                magTotalHeight = 0f;
                msgIndex = 0;
                nextPosY = startPosY;
            }
            // Moves the scroll view by -34 minus its current y, which puts its local y back at
            // -34.
            chatScrollView.MoveRelative(new Vector3(0, -34 - chatScrollView.transform.localPosition.y, 0));
            PrivChatVo vo = Singleton<PrivateChatMode>.Instance.findPrivChat(curTalkVo.roleId);
            if (vo == null)
                return;
            Singleton<PrivateChatMode>.Instance.markMsgRead(vo);
            List<PrivChatRecord> contentList = new List<PrivChatRecord>();
            // Append mode takes just the last record, and an empty history lays out nothing.
            if (isAddOne && vo.contentList.Count > 0)
            {
                contentList.Add(vo.contentList[vo.contentList.Count - 1]);
            }
            else
            {
                contentList = vo.contentList;
            }
            float itemHeight = 0f;
            foreach (PrivChatRecord data in contentList)
            {
                msgIndex++;
                // A time label precedes the first message and any message over 300 after the last
                // label's time. With the last label at 1000, a message at 1200 gets none and one
                // at 1400 gets one, with lastTime becoming 1400. Each label takes 20 units of
                // height.
                if (lastTime == 0 || data.time - lastTime > 300)
                {
                    GameObject go = NGUITools.AddChild(chatScrollView.gameObject, timeTemplate);
                    go.transform.localPosition = new Vector3(0, nextPosY, 0);
                    magTotalHeight += 20;
                    nextPosY -= 20;
                    lastTime = (int)data.time;
                    go.SetActive(true);
                    go.GetComponent<UILabel>().text = TimeUtil.GetTimeYyyymmddHhmmss3((uint)lastTime);
                }
                GameObject curChatGo;
                if (msgIndex >= msgList.Count)
                {
                    // Own messages clone the right template and others clone the left one. The
                    // name records which side was used.
                    curChatGo = NGUITools.AddChild(chatScrollView.gameObject, data.isSelf ? msgTemplateRight : msgTemplateLeft);
                    curChatGo.name = data.isSelf ? "right" : "left";
                    msgList.Add(curChatGo);
                }
                else
                {
                    curChatGo = msgList[msgIndex];
                }
                curChatGo.gameObject.SetActive(true);
                curChatGo.transform.localPosition = new Vector3(data.isSelf ? -nextPosX : nextPosX, nextPosY, 0);

                Singleton<ChatMode>.Instance.setChatPrivateItem(curChatGo, data);
                // Measures the bubble after setChatPrivateItem fills it, then moves the next entry
                // down by that height.
                itemHeight = NGUIMath.CalculateRelativeWidgetBounds(curChatGo.transform, curChatGo.transform).size.y;
                magTotalHeight += itemHeight;
                nextPosY -= itemHeight;
            }
            // When content is taller than the panel clip height, every child is shifted up by the
            // excess so the newest entry stays visible. Example: clip 300 and total 380 shifts 80.
            // Appending a 40-high bubble then gives 420, so the distance of 120 is capped to 40,
            // because the earlier 80 was already applied.
            if ((magTotalHeight - MsgPannel.clipRange.w) > 0)
            {
                float distance;
                distance = distance = magTotalHeight - MsgPannel.clipRange.w;
                if (isAddOne && distance > itemHeight)
                {
                    distance = itemHeight;
                }
                // Keeps the next entry just below the shifted content.
                nextPosY += distance;
                for (int i = 0; i < MsgPannel.transform.childCount; i++)
                {
                    Transform child = MsgPannel.transform.GetChild(i);
                    Vector3 vect = child.localPosition;
                    vect.y += distance;
                    child.localPosition = vect;
                }
                // Scrolling is enabled only while content overflows the panel.
                chatScrollView.enabled = true;
            }
            else
            {
                chatScrollView.enabled = false;
            }
        }

        #region 大聊天

        /// <summary>
        /// Turns the audio listener on, trims the text and clears input that is only whitespace.
        /// Otherwise it filters the text through ChatView, sends it with DoSend and delays the
        /// waiting view on the send button. The input text is not cleared here.
        /// </summary>
        private void SendMsgOnClick(GameObject go)
        {
            SoundPlayer.GetAudioListener().enabled = true;
            string content = msgInput.value;
            content = content.Trim();

            if (string.Empty == content)
            {
                msgInput.value = string.Empty;
                return;
            }

            content = Singleton<ChatView>.Instance.FilterContent(content);
            //发送聊天
            Singleton<ChatView>.Instance.DoSend(content);
            Singleton<WaitingView>.Instance.DelayOpenView(btn_send);
        }

        #endregion

        /// <summary>
        /// Only reacts when the search label's text is empty, in which case it leaves search mode
        /// through onBtnBackClick.
        /// </summary>
        private void LimitSpecialChar()
        {
            if (iptSearch.label.text == "")
            {
                onBtnBackClick(null);
                return;
            }
        }
    }
}
