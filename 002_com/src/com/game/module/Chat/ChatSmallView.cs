/*
 * Shows a small overlay of the latest chat messages on top of a host panel, which is either the
 * main view or the battle view. OpenView stores the parent and mode before opening, and
 * HandleAfterOpenView then hides the overlay, reparents it and sets its depth above the host. Each
 * main-chat update from ChatMode goes through ShowChatContent into a window of at most six
 * messages and schedules one delayed layout. That layout shows the overlay for 20 seconds and
 * stacks the six prebuilt rows. Clicking the background closes all views and opens the full chat
 * UI.
 */
using com.game;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.module.test;
using com.game.module.map;
using com.game.module.hud;
using com.game.start;
using System;
using com.game.data;
using com.game.module.fight.arpg;
using com.game.module.main;
using com.game.vo;
using com.game.manager;
using com.game.sound;
using com.game.module.fight.vo;
using com.game.Public.Confirm;
using Com.Game.Module.Chat;
using Com.Game.Module.Boss;
using Com.Game.Module.Lottery;
using com.game.module.battle;
using com.game.module.fight;

namespace Com.Game.Module.Chat
{
    internal class ChatSmallView : BaseView<ChatSmallView>
    {
        public UIPanel MsgPannel;

        private const float chatViewAphla = 0.7f;

        private const float chatViewAphla2 = 0f;

        private UIScrollView chat_scroll_view;

        /// <summary>
        /// Every row shares this x. nextPosY is the running y used while rows are stacked.
        /// </summary>
        private float nextPosX = -145f;

        private float nextPosY;

        private ChatSmallViewType openType;

        public List<GameObject> msgList = new List<GameObject>();

        private UnityEngine.Transform parent;

        private float startPosY = -62f;

        private float starPosYDef = -62f;

        /// <summary>
        /// Holds at most six messages, which matches the six rows in msgList, so ShowMsgs can index
        /// msgList by message position.
        /// </summary>
        private List<ChatVo> RecMsgList = new List<ChatVo>();


        public override string url
        {
            get
            {
                return "UI/Chat/ChatSmallView.assetbundle";
            }
        }


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            MsgPannel = FindInChild<UIPanel>("TXT");
            chat_scroll_view = MsgPannel.GetComponent<UIScrollView>();
            chat_scroll_view.enabled = false;
            FindInChild<Button>("background2").onClick += this.ChatOnClick;
            GameObject gameObject = FindInChild<UnityEngine.Transform>("TXT/zy").gameObject;
            gameObject.transform.FindChild("content").GetComponent<UIWidgetContainer>().onClick = Singleton<ChatView>.Instance.ContentOnClick;
            this.msgList.Add(gameObject);

            // The template plus five clones gives six rows. This count must not fall below the cap
            // of six in ShowChatContent.
            for (int i = 0; i < 5; i++)
            {
                GameObject gameObject2 = NGUITools.AddChild(gameObject.transform.parent.gameObject, gameObject);
                gameObject2.transform.localPosition = gameObject.transform.localPosition;
                gameObject2.transform.FindChild("content").GetComponent<UIWidgetContainer>().onClick = Singleton<ChatView>.Instance.ContentOnClick;
                this.msgList.Add(gameObject2);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The overlay starts hidden and only appears when a message arrives through
            // ShowMainChat.
            this.gameObject.SetActive(false);
            this.gameObject.transform.parent = this.parent;
            this.gameObject.transform.localPosition = new Vector3(126f, 0f);
            if (this.openType == ChatSmallViewType.mainView)
            {
                // One above the host panel's depth, so the rows draw over that panel.
                this.MsgPannel.depth = Singleton<MainView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            else
            {
                this.MsgPannel.depth = Singleton<BattleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Stops pending timers so the hide callback cannot fire after the view closes.
            vp_Timer.CancelAll("ChangeAlphaMainChat");
            vp_Timer.CancelAll("HideMianChat");
        }


        public void OpenView(Transform _parent, ChatSmallViewType _openType = ChatSmallViewType.mainView)
        {
            this.parent = _parent;
            this.openType = _openType;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated += new DataUpateHandler(ShowChatContent);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdated -= new DataUpateHandler(ShowChatContent);
        }

        private void ShowChatContent(object sender, int code)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT)
            {
                ChatVo smallChatVo = Singleton<ChatMode>.Instance.smallChatVo;
                // In guild war mode, only messages with chatType 3 are kept. Others are dropped
                // before the list changes.
                if (openType == ChatSmallViewType.guildWar && smallChatVo.chatType != 3)
                {
                    return;
                }

                // Keeps the newest six messages. When a seventh arrives, the oldest at index 0 is
                // removed first, so the count stays at six.
                if (this.RecMsgList.Count < 6)
                {
                    this.RecMsgList.Add(smallChatVo);
                }
                else
                {
                    this.RecMsgList.Remove(this.RecMsgList[0]);
                    this.RecMsgList.Add(smallChatVo);
                }

                // The layout is scheduled only when no delayShowMsg timer is pending, so a burst
                // of updates inside 0.01 s produces a single layout of the whole list.
                if (!vp_Timer.Contains("delayShowMsg"))
                {
                    vp_Timer.In(0.01f, delayShowMsg);
                }
            }
        }

        private void delayShowMsg()
        {
            this.ShowMainChat();
            this.ShowMsgs();
        }

        private void ShowMainChat()
        {
            if (!this.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(true);
            }

            this.gameObject.SetActive(true);
            // Cancelling before scheduling restarts the 20-second hide countdown on every new
            // message.
            vp_Timer.CancelAll("HideMianChat");
            vp_Timer.In(20f, HideMianChat);
        }

        private void ShowMainChatEnd()
        {
        }

        private void ChangeAlphaMainChat()
        {
        }

        private void HideMianChat()
        {
            this.gameObject.SetActive(false);
        }

        private void HideMainChatEnd()
        {
        }

        private void ShowMsgs()
        {
            // Layout restarts from startPosY on every call. Each row then moves the next one down
            // by its label height plus 2.
            this.nextPosY = this.startPosY;
            int num = 0;
            float num3 = 0f;
            float num4 = 0f;
            this.chat_scroll_view.DisableSpring();
            foreach (ChatVo current in this.RecMsgList)
            {
                GameObject gameObject = this.msgList[num++];
                gameObject.gameObject.SetActive(true);
                gameObject.transform.localPosition = new Vector3(this.nextPosX, this.nextPosY, 0f);
                gameObject.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                Singleton<ChatMode>.Instance.setChatItem(gameObject, current);
                // Colliders in each row, including inactive children, are turned off so the small
                // rows take no clicks.
                BoxCollider[] componentsInChildren = gameObject.GetComponentsInChildren<BoxCollider>(true);
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    BoxCollider boxCollider = componentsInChildren[i];
                    boxCollider.enabled = false;
                }
                UILabel component = gameObject.transform.FindChild("content").GetComponent<UILabel>();

                // For example, labels 30 and 40 high place rows at y -62 and -94, and num4 ends at
                // 74.
                num3 = component.height;
                num4 += num3 + 2;
                this.nextPosY = this.nextPosY - num3 - 2;
            }
            // When the stacked height is more than the panel's clip height, every placed row moves
            // up by the excess. With a height of 74 and a clip of 60, each row rises by 14.
            if (num4 - MsgPannel.clipRange.w > 0)
            {
                float movePos = num4 - MsgPannel.clipRange.w;
                for (int i = 0; i < num; i++)
                {
                    GameObject gameObject = this.msgList[i];
                    gameObject.transform.localPosition = new Vector3(this.nextPosX, gameObject.transform.localPosition.y + movePos, 0f);
                }
            }
            // Rows past the message count are hidden, so leftovers from an earlier, longer list do
            // not stay visible.
            for (int i = 0; i < msgList.Count; i++)
            {
                GameObject go = msgList[i];
                go.gameObject.SetActive(i < RecMsgList.Count);
            }
        }

        private void ChatOnClick(GameObject go)
        {
			// Every open view is closed before the full chat UI opens.
			ViewManager.CloseAllView();

			Singleton<ChatControl>.Instance.OpenChatUI();
        }
    }
}
