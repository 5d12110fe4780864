/*
 * Builds the chat window. One toggle per CHANNELS entry shows that channel's lines from ChatMode,
 * redrawn when ChatMode raises UPDATE_CHANNEL_CONTENT; the private channel hands the page to
 * PrivateChatView. Text is filtered and sent as a 10_1 request by DoSend. Voice is recorded while
 * the sound button is held and sent the same way, with the audio Base64-encoded. The 10_1 answer
 * comes back through ChatControl to SendDone. A private chat opened before the window has loaded
 * defers its info request until Init.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.game;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 聊天界面：世界、公会、队伍、喇叭频道(tabs/类型值)，文字、表情与语音发送；私聊对象由私聊界面设置。
    /// </summary>
    public class ChatView : BaseView<ChatView>
    {
        /// <summary>
        /// Where the next DoSend goes: the channel byte and, for private chat, the target's id and
        /// name. roleId is written into every request, whatever the channel.
        /// </summary>
        public class SendMessage
        {
            public byte sendChatType = (byte)ChatType.World;
            public ulong roleId;
            public string roleName = string.Empty;
        }

        /// <summary>
        /// Longest recording in seconds; SoundUpdate stops a recording that reaches this age.
        /// </summary>
        private const float MAX_RECORD_TIME = 15f;
        /// <summary>
        /// Index i here is the channel of tabs[i]. Each tab is found under "tabs/" plus the
        /// channel's byte value, so the toggle names in the asset must be those numbers.
        /// </summary>
        private static readonly byte[] CHANNELS = { (byte)ChatType.World, (byte)ChatType.Guild, (byte)ChatType.Team, (byte)ChatType.LaBa, (byte)ChatType.SiLiao };

        public SendMessage sendMessage = new SendMessage();
        /// <summary>
        /// Recorded audio waiting to be sent. It is cleared when a recording starts and after it
        /// stops; StopRecord sends only if it is non-null by then.
        /// </summary>
        public byte[] CurrentSound;
        public GameObject soundBeginView;
        public UILabel soundBeginLabel;
        /// <summary>
        /// The channel the window shows; set before opening so HandleAfterOpenView can select its
        /// tab.
        /// </summary>
        private byte openChannel = (byte)ChatType.World;
        private readonly List<UIToggle> tabs = new List<UIToggle>();
        private UIInput msgInput;
        private UILabel labContent;
        private GameObject emotionObj;
        private ChatSpeakSender speaker;
        private bool recording;
        private bool recordCancel;
        private float recordStart;
        private Vector2 recordDrag;
        private UILabel recordLabel;
        private GameObject recordView;
        /// <summary>
        /// Filled on first use by FilterWords.
        /// </summary>
        private string[] filterWords;

        public override string url
        {
            get { return "UI/Chat/ChatView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            foreach (byte channel in CHANNELS)
            {
                UIToggle tab = FindInChild<UIToggle>("tabs/" + channel);
                EventDelegate.Add(tab.onChange, OnTabChange);
                tabs.Add(tab);
            }
            labContent = FindInChild<UILabel>("msg/content");
            msgInput = FindInChild<UIInput>("bottom/inp_msg");
            FindInChild<Button>("bottom/btn_send").onClick = SendOnClick;
            FindInChild<Button>("bottom/btn_biaoqing").onClick = EmotionFuncOnClick;
            Button btnSound = FindInChild<Button>("bottom/btn_sound");
            // The lambdas read soundBeginView and soundBeginLabel when pressed, not now, so they
            // see the values assigned a few lines below.
            btnSound.onPress = delegate(GameObject go, bool state) { RecordOnPress(go, state, soundBeginView, soundBeginLabel); };
            btnSound.onDrag = delegate(GameObject go, Vector2 delta) { RecordOnDrag(go, delta, soundBeginLabel); };
            soundBeginView = FindChild("soundBegin");
            soundBeginLabel = FindInChild<UILabel>("soundBegin/label");
            soundBeginView.SetActive(false);
            emotionObj = FindChild("emotion");
            emotionObj.SetActive(false);
            foreach (Button emotion in emotionObj.GetComponentsInChildren<Button>(true))
            {
                // Each emotion button appends "#" plus its own object name to the input of the
                // page showing, and the panel closes after one pick.
                emotion.onClick = delegate(GameObject go) { PageInput.value += "#" + go.name; emotionObj.SetActive(false); };
            }
            // The private chat page is a child of this window's prefab, so PrivateChatView is
            // given that object and starts hidden.
            Singleton<PrivateChatView>.Instance.gameObject = FindChild("private");
            FindChild("private").SetActive(false);
            // A private chat opened before this window loaded left its roleId here; the 10_10
            // request is sent now.
            if (infoAskedBeforeLoad > 0)
            {
                AskBasicInfo(infoAskedBeforeLoad);
                infoAskedBeforeLoad = 0;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_CHANNEL_CONTENT)
            {
                ShowMsgs();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The send channel follows the opened channel.
            sendMessage.sendChatType = openChannel;
            // openChannel must be one of CHANNELS, since IndexOf returns -1 otherwise. If the tab
            // is already on, OnTabChange is called directly so the page is refreshed even though
            // the value does not change.
            UIToggle tab = tabs[Array.IndexOf(CHANNELS, openChannel)];
            if (tab.value)
            {
                OnTabChange();
            }
            tab.value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<PrivateChatView>.Instance.CloseView();
        }

        public void OpenGuildChatView()
        {
            OpenChannel((byte)ChatType.Guild);
        }

        public void OpenTeamChatView()
        {
            OpenChannel((byte)ChatType.Team);
        }

        public void OpenLabaChatView()
        {
            OpenChannel((byte)ChatType.LaBa);
        }

        public void OpenChannel(byte channel)
        {
            // When already open, only the tab selection is redone; otherwise the window is opened
            // with openChannel already set.
            openChannel = channel;
            if (IsOpened)
            {
                HandleAfterOpenView();
            }
            else
            {
                OpenView();
            }
        }

        private void OnTabChange()
        {
            // The handler is shared by every tab, so it ignores which tab fired and scans for the
            // one that is on. That tab's channel becomes both the shown and the send channel.
            for (int i = 0; i < tabs.Count; i++)
            {
                if (tabs[i].value)
                {
                    openChannel = sendMessage.sendChatType = CHANNELS[i];
                }
            }
            // On the private channel, the channel list and input bar are hidden and
            // PrivateChatView takes over; any other channel closes that page and redraws.
            FindChild("bottom").SetActive(openChannel != (byte)ChatType.SiLiao);
            FindChild("msg").SetActive(openChannel != (byte)ChatType.SiLiao);
            if (openChannel == (byte)ChatType.SiLiao)
            {
                Singleton<PrivateChatView>.Instance.OpenView();
                return;
            }
            Singleton<PrivateChatView>.Instance.CloseView();
            ShowMsgs();
        }

        private void ShowMsgs()
        {
            // Showing the team channel counts as reading it, which clears the flag OpenChatUI uses
            // to open on the team tab.
            if (openChannel == (byte)ChatType.Team)
            {
                Singleton<ChatMode>.Instance.TeamTip = false;
            }
            // The whole channel (at most ChatMode.MAX_MSG lines) is rebuilt into one label, one
            // line per message, oldest first.
            StringBuilder sb = new StringBuilder();
            foreach (ChatVo vo in Singleton<ChatMode>.Instance.GetChannelMsgs(openChannel))
            {
                sb.AppendLine(Singleton<ChatMode>.Instance.GetChatText(vo));
            }
            labContent.text = sb.ToString();
        }

        private void SendOnClick(GameObject go)
        {
            // Whitespace-only input sends nothing; filter words are masked before sending, so the
            // server receives the masked text.
            string content = msgInput.value.Trim();
            if (content != string.Empty)
            {
                DoSend(FilterContent(content));
            }
        }

        /// <summary>
        /// 发往 sendMessage 的频道；私聊时同时记入私聊记录。
        /// </summary>
        public void DoSend(string content, byte[] sound = null, int soundLen = 0)
        {
            // Sound bytes travel as a Base64 string in the soundId field, and text-only sends
            // write an empty string. soundLen is written as one byte, so it must lie in 0..255.
            string soundId = sound == null ? string.Empty : Convert.ToBase64String(sound);
            MemoryStream ms = new MemoryStream();
            // Field order is the 10_1 request layout: channel byte, target roleId, content,
            // soundId, length byte.
            proto_util.writeUByte(ms, sendMessage.sendChatType);
            proto_util.writeULong(ms, sendMessage.roleId);
            proto_util.writeString(ms, content);
            proto_util.writeString(ms, soundId);
            proto_util.writeUByte(ms, (byte)soundLen);
            AppNet.gameNet.send(ms, 10, 1);
            // A private line is not recorded yet. Target, name and time are copied into locals so
            // later changes to sendMessage cannot alter it, and SendDone adds the line only if the
            // server reports success. A second private send before the answer replaces this
            // pending one.
            if (sendMessage.sendChatType == (byte)ChatType.SiLiao)
            {
                ulong roleId = sendMessage.roleId;
                string roleName = sendMessage.roleName;
                uint time = (uint)TimeUtil.GetTimeStamp();
                privateSent = delegate { Singleton<PrivateChatMode>.Instance.AddPrivateMsg(roleId, roleName, true, content, soundId, (byte)soundLen, time); };
            }
        }

        /// <summary>A private message sent, recorded once the server's answer says it went.</summary>
        private Action privateSent;

        /// <summary>The answer to a message sent: a sent one empties the input of the page that sent it.</summary>
        public void SendDone(bool sent)
        {
            // Called by ChatControl with the 10_1 result. The pending private line is cleared
            // whether or not it ran, so a failed send is never recorded and cannot be added by a
            // later success.
            Singleton<WaitingView>.Instance.CloseView();
            if (sent && privateSent != null)
            {
                privateSent();
            }
            privateSent = null;
            if (sent && PageInput != null)
            {
                PageInput.value = string.Empty;
            }
        }

        /// <summary>The input of the page showing: the private page's, or the channels'.</summary>
        private UIInput PageInput
        {
            // May be null before the page's input has been found, which SendDone checks.
            get { return openChannel == (byte)ChatType.SiLiao ? Singleton<PrivateChatView>.Instance.msgInput : msgInput; }
        }

        public void SetPrivateChatObject(string name, ulong roleId, bool fromPrivateView)
        {
            // Points the next DoSend at this player on the private channel; the shown channel and
            // tab are left as they are.
            sendMessage.sendChatType = (byte)ChatType.SiLiao;
            sendMessage.roleId = roleId;
            sendMessage.roleName = name;
        }

        /// <summary>
        /// 先取对方基本信息(10_10)，回复后打开私聊页(本界面的私聊频道)。
        /// </summary>
        public void OpenPrivateChatView(string name, ulong roleId)
        {
            // Opening on the private channel shows PrivateChatView. The 10_10 answer reaches
            // ChatControl, which passes it to PrivateChatView.OpenView.
            OpenChannel((byte)ChatType.SiLiao);
            SetPrivateChatObject(name, roleId, false);
            // 界面未载入时，私聊页还没有对象：载入(Init)后再取
            if (gameObject == null)
            {
                infoAskedBeforeLoad = roleId;
                return;
            }
            AskBasicInfo(roleId);
        }

        /// <summary>
        /// roleId whose 10_10 request waits for Init; 0 means none is waiting.
        /// </summary>
        private ulong infoAskedBeforeLoad;

        /// <summary>
        /// The 10_10 request body is only the roleId.
        /// </summary>
        private void AskBasicInfo(ulong roleId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeULong(ms, roleId);
            AppNet.gameNet.send(ms, 10, 10);
        }

        public void ContentOnClick(GameObject go)
        {
            // Opens on the team channel when an unseen team line is flagged, else on world.
            Singleton<ChatControl>.Instance.OpenChatUI();
        }

        public void EmotionFuncOnClick(GameObject go)
        {
            if (emotionObj != null)
            {
                emotionObj.SetActive(!emotionObj.activeSelf);
            }
        }

        public void ShowEmotion(UILabel label, string text, bool showEmotion, int size)
        {
            // With emotions off every "#" is removed, so "ab#x" shows as "abx".
            label.text = showEmotion ? text : text.Replace("#", string.Empty);
        }

        private string[] FilterWords
        {
            get
            {
                if (filterWords == null)
                {
                    // Read once from the language entry and cached. Entries are comma-separated
                    // with empty ones dropped, so "a,,b" gives two words.
                    filterWords = LanguageManager.GetWord("ChatView_Filter").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                return filterWords;
            }
        }

        /// <summary>
        /// Case-sensitive substring test; returns true on the first filter word found anywhere in
        /// the content.
        /// </summary>
        public bool ContainsFilter(string content)
        {
            foreach (string word in FilterWords)
            {
                if (content.Contains(word))
                {
                    return true;
                }
            }
            return false;
        }

        public string FilterContent(string content)
        {
            foreach (string word in FilterWords)
            {
                // Each match becomes as many "*" as the word has characters, e.g. a three-letter
                // word becomes "***"; words are applied in list order.
                content = content.Replace(word, new string('*', word.Length));
            }
            return content;
        }

        public void RecordOnPress2(GameObject go, bool state, GameObject beginView, UILabel beginLabel)
        {
            if (state)
            {
                // This variant forces the world channel before recording, so the voice goes to
                // world chat whatever channel was set.
                sendMessage.sendChatType = (byte)ChatType.World;
            }
            RecordOnPress(go, state, beginView, beginLabel);
        }

        /// <summary>
        /// 按下开始录音，松开发送；拖动超过 50 取消。
        /// </summary>
        public void RecordOnPress(GameObject go, bool state, GameObject beginView, UILabel beginLabel)
        {
            // The recorder component is added to ViewTree.go on first use and reused after that.
            if (speaker == null)
            {
                speaker = NGUITools.AddMissingComponent<ChatSpeakSender>(ViewTree.go);
            }
            if (state)
            {
                // Pressing resets all recording state; the start time drives both the countdown
                // and the length that is sent.
                CurrentSound = null;
                recording = true;
                recordCancel = false;
                recordDrag = Vector2.zero;
                recordStart = Time.time;
                recordLabel = beginLabel;
                recordView = beginView;
                beginLabel.text = LanguageManager.GetWord("ChatView_100");
                beginView.SetActive(true);
                speaker.DoRecording(true);
            }
            else if (recording)
            {
                // Reached only while a recording runs, so a release after SoundUpdate has already
                // stopped it does nothing.
                beginView.SetActive(false);
                StopRecord();
            }
        }

        public void RecordOnDrag(GameObject go, Vector2 delta, UILabel beginLabel)
        {
            // Drag is summed over the whole press. Once its length passes 50 the recording is
            // marked cancelled, and it stays cancelled even if dragged back.
            recordDrag += delta;
            if (recording && recordDrag.magnitude > 50f)
            {
                recordCancel = true;
                beginLabel.text = LanguageManager.GetWord("ChatView_200");
            }
        }

        public void SoundUpdate()
        {
            // On each call, a recording of 15 s or more is stopped and sent. Otherwise the label
            // counts down whole seconds, e.g. 3.4 s in shows 11 (15 - 3.4 = 11.6, truncated); a
            // cancelled recording keeps its cancel text.
            if (recording && Time.time - recordStart >= MAX_RECORD_TIME)
            {
                if (recordView != null)
                {
                    recordView.SetActive(false);
                }
                StopRecord();
            }
            else if (recording && recordLabel != null && !recordCancel)
            {
                recordLabel.text = string.Format(LanguageManager.GetWord("ChatView_300"), (int)(MAX_RECORD_TIME - (Time.time - recordStart)));
            }
        }

        private void StopRecord()
        {
            // A cancelled or empty recording is dropped. The length sent is whole seconds since
            // the press, e.g. 7.9 s gives 7.
            recording = false;
            speaker.DoRecording(false);
            if (!recordCancel && CurrentSound != null)
            {
                DoSend(string.Empty, CurrentSound, (int)(Time.time - recordStart));
            }
            CurrentSound = null;
        }
    }
}
