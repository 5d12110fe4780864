/*
 * Runs a popup for giving flowers to another player. OpenView refuses the player's own id; for any
 * other id it stores the id as roleId, sends request4 and shows the waiting view. Once the popup
 * opens, it requests the global history (request8) and fills the target panel and the three
 * present rows. FlowerMode and GoodsMode update events then redraw the history, the target panel
 * or the rows. A row click decides between spending a bag item and paying a confirmed price, which
 * is gated by VIP level. Types above 1 first open a message alert, and the send goes out through
 * request3 using the roleId, sendFlowerType, useGoods and say fields.
 */
using com.game.data;
using Com.Game.Module.Chat;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.VIP;
using com.game.utils;
using com.game.vo;
using Proto;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    internal class FlowerView : BaseView<FlowerView>
    {
        private UILabel txtName;

        private UILabel txtFlowerNum;

        private UIInput txtSay;

        private String say = String.Empty;

        private UISprite spHead;

        private Button btn_myFlower;

        private UIWidgetContainer btn_gotoRank;

        /// <summary>
        /// The four history row slots are filled in index order by showGlobalHistory; a row beyond
        /// the end of the history list is hidden.
        /// </summary>
        private GameObject[] historyGos;

        private GameObject SendAlertGo;

        /// <summary>
        /// Set by OpenView and read by showBottom for the double-charm check and by sendFlower as
        /// the receiver.
        /// </summary>
        public UInt64 roleId;

        /// <summary>
        /// Parsed from the clicked row's object name in onPresentClick. It must keep its value
        /// until the alert's send button is pressed, because that later path sends with it.
        /// </summary>
        private byte sendFlowerType;

        /// <summary>
        /// True when the bag holds at least one of the chosen flower item, and false after the
        /// player accepts a price confirmation.
        /// </summary>
        private bool useGoods;

        public override string url
        {
            get { return "UI/Flower/FlowerView.assetbundle"; }
        }

        public override global::com.game.module.test.ViewType viewType
        {
            get { return global::com.game.module.test.ViewType.CityView; }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return global::com.game.module.test.ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            txtName = this.FindInChild<UILabel>("left/name");
            txtFlowerNum = this.FindInChild<UILabel>("left/num");
            btn_gotoRank = this.FindInChild<UIWidgetContainer>("left/rank");
            btn_myFlower = this.FindInChild<Button>("left/btn_my_flower");
            spHead = this.FindInChild<UISprite>("left/headicon");
            // The array length of 4 caps how many history entries can show, and the children
            // "history/0" to "history/3" must exist.
            historyGos = new GameObject[4];
            for (int i = 0; i < historyGos.Length; i++)
            {
                historyGos[i] = FindChild("history/" + i);
                historyGos[i].SetActive(false);
            }
            btn_gotoRank.onClick = onRankClick;
            btn_myFlower.onClick = onMyFlowerClick;
            FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };
            SendAlertGo = FindChild("alert");
            // Kept hidden until a flower type above 1 is chosen in onPresentClick.
            SendAlertGo.SetActive(false);
            txtSay = SendAlertGo.FindInChild<UIInput>("inp_msg");
            // onAlertSendClick compares the label with this default text to tell an untouched
            // input from a typed message.
            txtSay.defaultText = LanguageManager.GetWord("FlowerView_100");
            SendAlertGo.FindInChild<Button>("btn_close").onClick = (GameObject go) => {
                SendAlertGo.SetActive(false);    
            };
            SendAlertGo.FindInChild<Button>("btn_send").onClick = onAlertSendClick;
        }
        /// <summary>
        /// Returns false with an error message and sends nothing when roleId is the player's own.
        /// Otherwise it stores the id before sending request4, so the later present requests and
        /// the VIP check use this target.
        /// </summary>
        public Boolean OpenView(UInt64 roleId)
        {
            if (MeVo.instance.Id == roleId)
            {
                MessageManager.ShowError(LanguageManager.GetWord("FlowerView_200"));
                return false;
            }
            this.roleId = roleId;
            Singleton<FlowerControl>.Instance.request4(roleId);
	        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            return true;
        }

        protected override void HandleAfterOpenView()
        {
            // Closes the flower log view when it has a game object, so the two views do not show
            // together; onMyFlowerClick does the reverse.
            if (Singleton<FlowerLogView>.Instance.gameObject != null)
            {
                Singleton<FlowerLogView>.Instance.CloseView();
            }
            Singleton<FlowerControl>.Instance.request8();
            // Draws from the current TargetFlowerInfo, and later UPDATE_CODE_1 or UPDATE_CODE_4
            // updates redraw it.
            showRoleInfo();
            showBottom();
            // Hides the models of the team copy match view and the king war top-3 view while this
            // popup is open; HandleBeforeCloseView shows them again, so the two calls must stay
            // paired.
            Singleton<Com.Game.Module.TeamCopy.TeamCopyMatchView>.Instance.ShowModel(false, 0);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<Com.Game.Module.TeamCopy.TeamCopyMatchView>.Instance.ShowModel(true, 3);
            Singleton<KingWarTop3View>.Instance.SetModeVisible(true);
        }

        public override void RegisterUpdateHandler()
        {
            // Both subscriptions must match the removals in CancelUpdateHandler, or DataUpdated
            // keeps firing after close.
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Dispatches first on which mode raised the event and then on the code; codes not
            // listed here are ignored.
            if (sender == Singleton<FlowerMode>.Instance)
            {
                if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_8)
                {
                    showGlobalHistory();
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_1)
                {
                    showRoleInfo();
                }
                else if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_4)
                {
                    showRoleInfo();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    // Bag counts decide between the item path and the paid path in onPresentClick,
                    // so the rows are redrawn whenever goods change.
                    showBottom();
                }
            }
        }

        private void onRankClick(GameObject go)
        {
            Singleton<Com.Game.Module.TopList.TopListView>.Instance.OpenView(5, false);
        }
        private void onMyFlowerClick(GameObject go)
        {
            CloseView();
            Singleton<FlowerLogView>.Instance.OpenView();
        }

        private void showRoleInfo()
        {
            FlowerRoleFlowerInfoMsg_52_4 _flowerRoleFlowerInfoMsg = Singleton<FlowerMode>.Instance.TargetFlowerInfo;
            txtName.text = _flowerRoleFlowerInfoMsg.name;
            txtFlowerNum.text = _flowerRoleFlowerInfoMsg.flower.ToString();
            setHeadIcon(spHead, _flowerRoleFlowerInfoMsg.job);
        }

        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        private void showGlobalHistory()
        {
            List<PFlowerGlobal> flowers = Singleton<FlowerMode>.Instance.GlobalFlowerHistory.list;
            for (int i = 0; i < historyGos.Length; i++)
            {
                // For example, with 2 history entries rows 0 and 1 are filled and rows 2 and 3 are
                // hidden.
                if (i >= flowers.Count)
                {
                    historyGos[i].SetActive(false);
                    continue;
                }
                historyGos[i].SetActive(true);
                UILabel name = historyGos[i].FindInChild<UILabel>("name");
                UILabel target = historyGos[i].FindInChild<UILabel>("target");
                UILabel desc = historyGos[i].FindInChild<UILabel>("desc");
                UILabel time = historyGos[i].FindInChild<UILabel>("time");
                UILabel num = historyGos[i].FindInChild<UILabel>("num");
                UISprite spHead = historyGos[i].FindInChild<UISprite>("headicon");
                name.text = string.Format("[FED600]{0}[-]", flowers[i].sender.name);
                target.text = string.Format("[FED600]{0}[-]", flowers[i].receiver.name);
                desc.text = LanguageManager.GetWord("FlowerView_300");
                SysItemVo _sysFlower = Singleton<FlowerMode>.Instance.getSysFlowerByType((FlowerType)flowers[i].type);
                // The count suffix shows only above one: num 3 gives " X3", and num 1 gives the
                // item name alone.
                num.text = ColorUtils.GetEquipColor(_sysFlower.color, _sysFlower.name) + (flowers[i].num > 1? (" X" + flowers[i].num.ToString()) : string.Empty); 
                time.text = string.Format("[03cc04]{0}[-]", TimeUtil.GetElapesdTimeDesc(flowers[i].presentTime));
                setHeadIcon(spHead, flowers[i].sender.job);
            }
        }

        private void showBottom()
        {
            uint _eGood = 0;
            // Rows 1 to 3 map to the FlowerType values 1 to 3 through FlowerDic. The child objects
            // "bottom/1" to "bottom/3" must exist, and their names are parsed back in
            // onPresentClick.
            for (int i = 1; i <= 3; i ++)
            {
                GameObject go = FindChild("bottom/"+i);
                UILabel title = go.FindInChild<UILabel>("txt/title");
                UILabel you_value = go.FindInChild<UILabel>("txt/you_value");
                UILabel target_value = go.FindInChild<UILabel>("txt/target_value");
                UILabel desc = go.FindInChild<UILabel>("txt/desc");
                UILabel left = go.FindInChild<UILabel>("txt/left");
                Button button = go.FindInChild<Button>("btn_ok");
                _eGood = FlowerMode.FlowerDic[(FlowerType)(byte)i];
                SysItemVo _sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(_eGood);
                title.text = ColorUtils.GetEquipColor(_sysFlower.color, _sysFlower.name);
                int addCharm = Singleton<FlowerMode>.Instance.getFlowerCharmValue(_eGood);
                you_value.text = LanguageManager.GetWord("FlowerView_400") + addCharm;
                // When KingWarMode reports double charm for the target, the same addCharm is
                // appended again as a bonus; for example, 10 shows the base text plus "（+10）".
                if (Singleton<KingWarMode>.Instance.isDoubleCharm(this.roleId))
                {
                    you_value.text += string.Format("[03cc04]{0}[-]", string.Format("（+{0}）", addCharm));
                }
                // Passing true asks getFlowerCharmValue for the target's value rather than the
                // sender's.
                target_value.text = LanguageManager.GetWord("FlowerView_500") + Singleton<FlowerMode>.Instance.getFlowerCharmValue(_eGood, true);
                desc.text = string.Format(LanguageManager.GetWord("FlowerView_600"), title.text);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(_eGood);
                // The count is coloured by whether it is above zero, matching the check that picks
                // the item path in onPresentClick.
                left.text = LanguageManager.GetWord("FlowerView_700") + string.Format(count > 0 ? "[03cc04]{0}[-]" : "[db0d0d]{0}[-]", count);
                // Assigning onClick replaces the handler, so repeated redraws do not stack
                // handlers.
                button.onClick = onPresentClick;
            }
        }

        private void onPresentClick(GameObject go)
        {
            // The clicked button's parent is the row object named "1" to "3" by the layout
            // showBottom reads; byte.Parse throws if that name is not a number.
            sendFlowerType = byte.Parse(go.transform.parent.name);
            uint flowergoodid = FlowerMode.FlowerDic[(FlowerType)sendFlowerType];
            SysItemVo sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(flowergoodid);
            // Runs only once the payment path is settled. Types above 1 open the alert titled with
            // the flower and the target name, and type 1 sends at once with an empty message.
            Action func = () =>
            {
                say = String.Empty;
                if (sendFlowerType > 1)
                {
                    NGUITools.FindInChild<UILabel>(SendAlertGo, "title").text = string.Format(LanguageManager.GetWord("FlowerView_800"),
                        ColorUtils.GetEquipColor(sysFlower.color, sysFlower.name), 
                        string.Format("[FED600]{0}[-]", Singleton<FlowerMode>.Instance.TargetFlowerInfo.name));
                    SendAlertGo.SetActive(true);
                }
                else
                {
                    sendFlower();
                }
            };
            // At least one of the item in the bag sends without any price confirmation.
            Boolean isFlowerCostGoods = Singleton<GoodsMode>.Instance.getGoodsCountInBag(flowergoodid) > 0;
            if (!isFlowerCostGoods)
            {
                uint price = Singleton<FlowerMode>.Instance.getFlowerPrice((FlowerType)sendFlowerType);
                String str = string.Empty;
                // Below VIP 4 the player cannot pay, and the confirmation only offers going to the
                // VIP view, so nothing is sent.
                if (MeVo.instance.vip < 4)
                {
                    str = string.Format(LanguageManager.GetWord("FlowerView_900"), price, 4);
                    ConfirmMgr.Instance.ShowSelectOneAlert(str, "SELECT_ONE", () =>
                    {
                        goToVip();
                    }, LanguageManager.GetWord("FlowerView_1000"));
                }
                else
                {
                    str = string.Format(LanguageManager.GetWord("FlowerView_1100"), price);
                    // At VIP 4 or above, accepting the priced confirmation sets useGoods false
                    // before running func.
                    ConfirmMgr.Instance.ShowSelectOneAlert2(str, "Flower_send_by_diam", () => {
                        useGoods = false;
                        func();
                    });
                }
            }
            else
            {
                useGoods = true;
                func();
            }
        }

        private void sendFlower()
        {
            // Sends the target, the payment mode, the flower type and the message kept in the
            // fields above.
            Singleton<FlowerControl>.Instance.request3(roleId, useGoods, sendFlowerType, say);
        }
        private void goToVip()
        {
            Singleton<VIPView>.Instance.OpenView();
            CloseView();
        }

        private void onAlertSendClick(GameObject go)
        {
            // An untouched input still shows the default text, which counts as an empty message.
            // Newlines are removed before ChatView filtering, and say is then sent as it stands.
            say = txtSay.label.text == txtSay.defaultText ? String.Empty : txtSay.label.text;
            say = say.Replace("\n", String.Empty);
            say = Singleton<ChatView>.Instance.FilterContent(say);
            sendFlower();
	        SendAlertGo.SetActive(false);
        }
    }
}
