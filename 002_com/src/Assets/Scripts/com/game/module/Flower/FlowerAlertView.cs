/*
 * Shows a popup telling the player who sent them flowers, how many, when, and how much charm they
 * gained. It also offers buttons to reply by private chat or to send flowers back. The message it
 * shows lives in FlowerMode.ReceiveFlowerMsg, which FlowerControl fills when the request6 reply
 * arrives; that same reply handler also calls OpenView on this view. OpenView(bool) picks the
 * order: either send the request first and open on the reply, or open first and send the request
 * from HandleAfterOpenView. Both buttons act on the sender record kept in data.
 */
using System;
using UnityEngine;

using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game;
using com.net;

using Proto;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Flower
{
    internal class FlowerAlertView : BaseView<FlowerAlertView>
    {
        private UILabel txtName;
        private UILabel txtContent;

        private Button btnChat;
        private Button btnFeedback;

        /// <summary>
        /// Sender of the flowers shown. It is set by updateView and read by both buttons, so the
        /// buttons rely on updateView having run.
        /// </summary>
        private PCustomDataType.PFlowerRole data;

        /// <summary>
        /// Remembers which order OpenView(bool) chose. HandleAfterOpenView reads it to tell whether
        /// FlowerMode already holds the message.
        /// </summary>
        private bool requsetData;

        public override string url
        {
            get
            {
                return "UI/Flower/FlowerReceiveAlert.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            txtContent = FindInChild<UILabel>("content");
            txtName = FindInChild<UILabel>("name");
            btnChat = FindInChild<Button>("btn_chat");
            btnFeedback = FindInChild<Button>("btn_flower");
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            btnChat.onClick = OnPrivateChatClick;
            btnFeedback.onClick = OnFeedBackClick;
       

        }

        /// <summary>
        /// With true, the request is sent and a waiting view is shown, and this view opens later
        /// when FlowerControl's request6 reply handler calls OpenView. With false, the view opens
        /// at once.
        /// </summary>
        public void OpenView(bool requestdata)
        {
            this.requsetData = requestdata;
            if (requsetData)
            {
                Singleton<FlowerControl>.Instance.request6();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // True means the data was requested before opening, so it is drawn straight from
            // FlowerMode.
            if (requsetData)
            {
                updateView();
            }
            else
            {
                // The view was opened before any data was requested, so the server is asked now.
                Singleton<FlowerControl>.Instance.request6();
            }
        }

        protected override void HandleBeforeCloseView()
        {
       
        }

        private void updateView()
        {
            FlowerReadMsg_52_6 msg = Singleton<FlowerMode>.Instance.ReceiveFlowerMsg;
            data = msg.sender;
            txtName.text = data.name;
            // Translates the message's flower type into an item id, which then keys both the item
            // data lookup and the charm lookup.
            uint flowerid = FlowerMode.FlowerDic[(FlowerType)msg.type];
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerid);
            string flowerStr = ColorUtils.GetEquipColor(vo.color, vo.name);
            flowerStr += "×" + msg.times;
            // The charm shown is the per-flower value times the count; for example, 10 per flower
            // times 9 flowers gives 90.
            string charmStr = string.Format("[03cc04]{0}[-]", Singleton<FlowerMode>.Instance.getFlowerCharmValue(flowerid, true) * msg.times);
            // A getSexByJob result of 2 selects word 100, and any other result selects word 200.
            // The chosen word fills the second slot of the charm sentence.
            string sex = PlayerConst.getSexByJob((PlayerConst.PlayerJobConst)data.job) == 2 ? LanguageManager.GetWord("FlowerAlertView_100") : LanguageManager.GetWord("FlowerAlertView_200");
            string timestr = TimeUtil.GetTimemmddHhmm(msg.presentTime);
			// Spaces are removed from the formatted time before it is placed into the sentence.
			timestr = timestr.Replace(" ",string.Empty);
            txtContent.text = string.Format(LanguageManager.GetWord("FlowerAlertView_300"),timestr,flowerStr) + string.Format(LanguageManager.GetWord("FlowerAlertView_400"), charmStr, sex);
    
        }

        private void OnPrivateChatClick(GameObject go)
        {
            // Closes after the hand-off, so the chat window takes the popup's place.
            Singleton<ChatView>.Instance.OpenPrivateChatView(data.name, data.roleId);
            CloseView();
        }

        private void OnFeedBackClick(GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView(data.roleId);
            CloseView();
        }
    }
}
