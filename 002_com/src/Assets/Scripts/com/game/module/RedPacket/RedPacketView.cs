/*
 * A red packet screen with three tabs: sending a world packet, sending a guild packet, and
 * browsing your records. The send form checks the packet count and total money, asks for
 * confirmation, and then sends the request. The record tab switches between packets received and
 * packets sent, fills a reusable grid one page at a time, and loads further pages on demand. The
 * screen never shows received data directly: it issues requests to RedPacketControl, and
 * RedPacketMode and RoleMode answer through DataUpdated, which redraws the account panel, the
 * record grid and the claimable-packet badges.
 */
using com.game;
using com.game.manager;
using com.game.module.Mail;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.utils;
using Com.Game.Module.Guild;
using Com.Game.Module.Chat;

namespace Assets.Scripts.com.game.module.RedPacket
{

    class RedPacketView : BaseView<RedPacketView>
    {
        private UIToggle togWorld;
        private UIToggle togGuild;
        private UIToggle togRecord;
        private UILabel txtTitle;

        /// <summary>
        /// Input limits. Money runs from 10 to 10000 and starts at 100; the count runs from 5 to 50
        /// and starts at 5. The count minimum of 5 is also the step of the count buttons, and the
        /// count maximum of 50 is the step of the money buttons.
        /// </summary>
        private const int moneyInputMaxDef = 10000;
        private const int moneyInputMinDef = 10;
        private const int moneyDef = 100;
        private const int countInputMaxDef = 50;
        private const int countInputMinDef = 5;
        private const int countDef = 5;

        /// <summary>
        /// The upper limit for the count field right now. UpdateInputMax sets it back to 50, and on
        /// the guild tab it becomes the guild's member count. The send validation reads it.
        /// </summary>
        private int countInputMax = countInputMaxDef;

        private GameObject sendRedPacketGo;
        private UIInput iptTotalMoney;
        private UIInput iptCount;
        private UIInput iptWords;

        private UILabel txtTotalMoneyDesc;
        private UILabel txtCountDesc;

        private Button btnIncreaseMoney;
        private Button btnDecreaseMoney;
        private Button btnIncreaseCount;
        private Button btnDecreaseCount;
        private Button btnSend;

        private GameObject myAccountGo;
        private UILabel txtMyNum;
        private UILabel txtSend;
        private UILabel txtReceive;
        private UILabel txtLimitNum;

        private GameObject recordGo;
        private GameObject gridItemTemplate;
        private GameObject addMore;

        private UIScrollView scrollView;
        private UIGrid grid;
        private UIToggle togSend;
        private UIToggle togReceive;

        private GameObject tipsRecord;
        private GameObject tipsReceive;

        /// <summary>
        /// The left-tab toggle that was last accepted. When a player without a guild picks the
        /// guild tab, this lets the selection go back to the tab they came from.
        /// </summary>
        private UIToggle oldCurrent;

        /// <summary>
        /// Picks which left tab HandleAfterOpenView selects. Set it through OpenView(type) before
        /// the view opens; it defaults to world.
        /// </summary>
        private RedPacketSubViewType subViewType = RedPacketSubViewType.world;

        public override string url
        {
            get { return "UI/RedPacket/RedPacketView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Caches the widgets and wires their handlers. The grid's child "0" is a hidden template
        /// that is cloned for extra record rows, and child "z" is the load-more row. The three left
        /// tabs share one handler and the two record tabs share another. Setting togSend to true
        /// here makes the sent list the default record tab.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("right/btn_close").onClick = delegate(GameObject go) { CloseView(); };
            myAccountGo = FindChild("right");
            sendRedPacketGo = FindChild("left/sendRedPacket");
            recordGo = FindChild("left/record");

            togWorld = FindInChild<UIToggle>("left/function/world");
            togGuild = FindInChild<UIToggle>("left/function/guild");
            togRecord = FindInChild<UIToggle>("left/function/record");
            txtTitle = FindInChild<UILabel>("left/title");

            iptTotalMoney = FindInChild<UIInput>("left/sendRedPacket/totalMoney");
            iptTotalMoney.value = moneyDef.ToString();
            iptCount = FindInChild<UIInput>("left/sendRedPacket/count");
            iptCount.value = countDef.ToString();
            iptWords = FindInChild<UIInput>("left/sendRedPacket/content");

            txtCountDesc = FindInChild<UILabel>("left/sendRedPacket/desc1");
            txtTotalMoneyDesc = FindInChild<UILabel>("left/sendRedPacket/desc2");

            btnDecreaseCount = FindInChild<Button>("left/sendRedPacket/btn_decrease_count");
            btnDecreaseCount.onClick = onDecreaseCount;
            btnIncreaseCount = FindInChild<Button>("left/sendRedPacket/btn_increase_count");
            btnIncreaseCount.onClick = onIncreaseCount;
            btnDecreaseMoney = FindInChild<Button>("left/sendRedPacket/btn_decrease_money");
            btnDecreaseMoney.onClick = onDecreaseMoney;
            btnIncreaseMoney = FindInChild<Button>("left/sendRedPacket/btn_increase_money");
            btnIncreaseMoney.onClick = onIncreaseMoney;
            btnSend = FindInChild<Button>("left/sendRedPacket/btn_send");
            btnSend.onClick = onBtnSendClick;

            txtMyNum = FindInChild<UILabel>("right/num");
            txtSend = FindInChild<UILabel>("right/send");
            txtReceive = FindInChild<UILabel>("right/receive");
            txtLimitNum = FindInChild<UILabel>("right/numedu");

            scrollView = FindInChild<UIScrollView>("left/record/ScrollView");
            grid = FindInChild<UIGrid>("left/record/ScrollView/Grid");
            togSend = FindInChild<UIToggle>("left/record/send");
            togReceive = FindInChild<UIToggle>("left/record/receive");
            gridItemTemplate = FindChild("left/record/ScrollView/Grid/0");
            gridItemTemplate.SetActive(false);
            addMore = FindChild("left/record/ScrollView/Grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;

            tipsRecord = NGUITools.FindChild(togRecord.gameObject, "tips");
            tipsReceive = NGUITools.FindChild(togReceive.gameObject, "tips");

            togRecord.onStateChange = togWorld.onStateChange = togGuild.onStateChange = OnLeftToggleChange;
            togReceive.onStateChange = togSend.onStateChange = OnTopToggleChange;

            togSend.value = true;
            iptWords.defaultText = LanguageManager.GetWord("RedPacketView_100");
            iptWords.label.maxLineCount = 3;
        }

        /// <summary>
        /// Stores the tab to select before opening, because HandleAfterOpenView reads subViewType
        /// once the view is up.
        /// </summary>
        public void OpenView(RedPacketSubViewType type)
        {
            subViewType = type;
            OpenView();
        }

        /// <summary>
        /// Setting a left toggle fires OnLeftToggleChange, which shows the right panel and may ask
        /// for sent page 1. After that, the view requests account info (request1) and received page
        /// 1 (request8); their replies come back through DataUpdated. The account panel and badges
        /// are drawn at once from the cached mode data.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            switch (subViewType)
            {
                case RedPacketSubViewType.world:
                    togWorld.value = true;
                    break;
                case RedPacketSubViewType.guild:
                    togGuild.value = true;
                    break;
                case RedPacketSubViewType.record:
                    togRecord.value = true;
                    break;
            }
            Singleton<RedPacketControl>.Instance.request1();
            Singleton<RedPacketControl>.Instance.request8(1);
            showMyAcount();
            updateTips();

            Singleton<RedPacketMode>.Instance.RemoveAllRedPacketTips();
        }

        protected override void HandleBeforeCloseView()
        {
            
        }

        #region 添加或移除事件
        /// <summary>
        /// DataUpdated is subscribed to both modes, so it must check the sender before it reads the
        /// code.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        /** 数据更新 */
        #endregion

        public override void DataUpdated(object sender, int code)
        {
            // Codes 0 and 1 refresh the account panel. Code 8 (received page) and code 7 (sent
            // page) redraw the record grid. The grid always draws whichever record tab is active,
            // not the list that just arrived. The scroll position resets only when page 1 arrived,
            // so loading a later page keeps the player's place.
            if (sender == Singleton<RedPacketMode>.Instance)
            {
                if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_1 || code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_0)
                {
                    showMyAcount();
                }
                else if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_8)
                {
                    showRedPacketRecord((Singleton<RedPacketMode>.Instance.RecvMsg.page == 1));
                    updateTips();
                }
                else if (code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_7)
                {
                    showRedPacketRecord((Singleton<RedPacketMode>.Instance.SendMsg.page == 1));
                }
            }
            if (sender == Singleton<RoleMode>.Instance && Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                showMyAcount();
            }
        }

        /// <summary>
        /// UIToggle fires for the toggle being turned off as well as the one turned on, so only the
        /// "on" call is handled, and UIToggle.current tells which tab it is. A player with guildId
        /// 0 gets a message and the previous tab is turned back on. If there was no previous tab,
        /// the guild toggle is just cleared. In both cases oldCurrent is left unchanged.
        /// </summary>
        private void OnLeftToggleChange(bool state)
        {
            if (!state)
            {
                return;
            }
            if(MeVo.instance.guildId == 0 && UIToggle.current == togGuild)
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_200"));
                if (oldCurrent == togWorld)
                {
                    togWorld.value = true;
                }
                else if (oldCurrent == togRecord)
                {
                    togRecord.value = true;
                }
                togGuild.value = false;
                return;
            }
            // The record panel and the send form share the same space; exactly one is active.
            // Choosing the record tab asks for sent page 1.
            recordGo.SetActive(UIToggle.current == togRecord);
            sendRedPacketGo.SetActive(UIToggle.current != togRecord);
            if (UIToggle.current == togRecord)
            {
                Singleton<RedPacketControl>.Instance.request7(1);
            }
            // Switching between world and guild changes the count limit and its description, and
            // resets the count field.
            UpdateInputMax();
            if (UIToggle.current == togWorld)
            {
                txtTitle.text = LanguageManager.GetWord("RedPacketView_300");
            }
            else if (UIToggle.current == togGuild)
            {
                txtTitle.text = LanguageManager.GetWord("RedPacketView_400");
            }
            else if (UIToggle.current == togRecord)
            {
                txtTitle.text = LanguageManager.GetWord("RedPacketView_500");
            }
            oldCurrent = UIToggle.current;
        }

        /// <summary>
        /// Switching between sent and received redraws the grid from the cached lists with a scroll
        /// reset. No new request is made.
        /// </summary>
        private void OnTopToggleChange(bool state)
        {
            if (!state)
            {
                return;
            }
            showRedPacketRecord();
        }

        /** 显示红包记录 */
        private void showRedPacketRecord(bool Reposition = true)
        {
            // When the received toggle is on, the received list is drawn; otherwise the sent list.
            // Both lists are read from the mode's last messages.
            bool showStatus = togReceive.value;
            List<PCustomDataType.PRecvRedPacket> reciveList = Singleton<RedPacketMode>.Instance.RecvMsg.list;
            List<PCustomDataType.PSendRedPacket> sendList = Singleton<RedPacketMode>.Instance.SendMsg.list;
            int count = showStatus ? reciveList.Count : sendList.Count;
            

            GameObject childItem;
            int i = 0;
            int childIndex = 0;

            // Hides every row first, so rows beyond the new count stay hidden and can be reused
            // later.
            for (i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            // Existing children are reused in order, and the load-more row is skipped. The hidden
            // template is child 0, so it becomes the first data row. Clones are added only after
            // the existing children run out. For example, with children [0, z] and 3 records:
            // child 0 takes record 0, z is skipped, and records 1 and 2 go into new clones.
            for (i = 0; i < count; )
            {
                if (childIndex < grid.transform.childCount)
                {
                    childItem = grid.transform.GetChild(childIndex).gameObject;
                    if (childItem == addMore)
                    {
                        childIndex++;
                        continue;
                    }
                }
                else
                {
                    childItem = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                }
                setRecordGridItem(childItem, showStatus ? (object)reciveList[i] : sendList[i], i);
                childIndex++;
                i++;
            }
            // The load-more row shows only while the current page is below totalPage for the list
            // on display.
            addMore.SetActive(showStatus ? Singleton<RedPacketMode>.Instance.RecvMsg.page < Singleton<RedPacketMode>.Instance.RecvMsg.totalPage : Singleton<RedPacketMode>.Instance.SendMsg.page < Singleton<RedPacketMode>.Instance.SendMsg.totalPage);
            if(Reposition)
                scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// Fills one row from a sent or received record, depending on the runtime type of data. The
        /// row is named "index,packetId" with the index zero-padded to four digits; for example,
        /// index 3 and packet 1207 give "0003,1207". The click handlers read that name back, and
        /// the zero-padding makes an alphabetical sort follow list order.
        /// </summary>
        private void setRecordGridItem(GameObject item, object data, int index)
        {
            item.SetActive(true);
            UILabel type = NGUITools.FindInChild<UILabel>(item, "type");
            UILabel time = NGUITools.FindInChild<UILabel>(item, "time");
            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel money = NGUITools.FindInChild<UILabel>(item, "money");
            UILabel status = NGUITools.FindInChild<UILabel>(item, "status");
            UISprite tips = NGUITools.FindInChild<UISprite>(item, "tips");
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "money/icon");
            NGUITools.SetActive(tips, false);
            if (data is PCustomDataType.PSendRedPacket)
            {
                NGUITools.SetActive(money, true);
                NGUITools.SetActive(status, false);
                PCustomDataType.PSendRedPacket dataObj = (PCustomDataType.PSendRedPacket)data;
                type.text = Singleton<RedPacketMode>.Instance.GetTypeDesc((RedPacketType)dataObj.type);
                time.text = TimeUtil.GetTimeYyyymmdd(dataObj.time);
                name.text = string.Format(LanguageManager.GetWord("RedPacketView_600"), dataObj.recvNum, dataObj.packetNum);
                // Rows are reused across both tabs, so handlers set by the received layout have to
                // be cleared here.
                name.GetComponent<UIWidgetContainer>().onClick = null;
                money.text = dataObj.money.ToString();
                icon.spriteName = "hongbao";
                item.name = String.Format("{0:d4}", index) + "," + dataObj.packetId;
                item.GetComponent<UIWidgetContainer>().onClick = onSendGridItemClick;
            }
            else
            {
                NGUITools.SetActive(money, false);
                NGUITools.SetActive(status, true);
                PCustomDataType.PRecvRedPacket dataObj = (PCustomDataType.PRecvRedPacket)data;
                type.text = Singleton<RedPacketMode>.Instance.GetTypeDesc((RedPacketType)dataObj.type);
                time.text = TimeUtil.GetTimeYyyymmdd(dataObj.time);
                name.text = String.Format("【{0}】", dataObj.name);
                // The name label becomes clickable for opening the sender's profile, so its
                // collider is resized to fit the text.
                name.autoResizeBoxCollider = true;
                name.GetComponent<UIWidgetContainer>().onClick = onNameClick;
                switch ((RedPacketStatus)dataObj.recvState)
                {
                    case RedPacketStatus.CanGet:
                        status.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("RedPacketView_700"));
                        break;
                    case RedPacketStatus.HadGet:
                        status.text = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("RedPacketView_800"));
                        break;
                    case RedPacketStatus.NoLeft:
                        status.text = string.Format("[db0d0d]{0}[-]", LanguageManager.GetWord("RedPacketView_900"));
                        break;
                    case RedPacketStatus.DateOut:
                        status.text = string.Format("[db0d0d]{0}[-]", LanguageManager.GetWord("RedPacketView_1000"));
                        break;
                }
                icon.spriteName = "icon_ls_1";

                // The red dot marks a record whose state is 1, the same test updateTips uses for
                // claimable packets.
                NGUITools.SetActive(tips, dataObj.recvState == 1);

                // For state 2, the status text is swapped for the amount received (diam), shown in
                // the money label.
                if (dataObj.recvState == 2)
                {
                    NGUITools.SetActive(money, true);
                    NGUITools.SetActive(status, false);
                    money.text = dataObj.diam.ToString();
                }
                
                item.name = String.Format("{0:d4}", index) + "," + dataObj.packetId.ToString();
                item.GetComponent<UIWidgetContainer>().onClick = onRecevGridItemClick;
            }
        }

        private void onNameClick(GameObject go)
        {
            // The clicked label is a child of the row, so the row name comes from the parent. Its
            // first field is the list index into RecvMsg.list. Clicking your own name does
            // nothing.
            int index = int.Parse(go.transform.parent.name.Split(',')[0]);
            UInt64 roleId = Singleton<RedPacketMode>.Instance.RecvMsg.list[index].roleId;
            if (roleId == MeVo.instance.Id)
            {
                return;
            }
            Singleton<OtherInfoView>.Instance.OpenView(roleId);
        }

        private void onSendGridItemClick(GameObject go)
        {
            // The second field of the row name is the packet id, which is sent with request4.
            uint id = uint.Parse(go.name.Split(',')[1]);
            Singleton<RedPacketControl>.Instance.request4(id);
        }

        private void onRecevGridItemClick(GameObject go)
        {
            // Opens the rob view when the packet is found in the received data. It also asks for
            // the packet's blessing words (request5) unless BlessWordsDic already has them,
            // whether or not the view opened.
            uint id = uint.Parse(go.name.Split(',')[1]);
            PCustomDataType.PRecvRedPacket data = Singleton<RedPacketMode>.Instance.GetRecvDataById(id);
            if (data != null)
            {
                Singleton<RedPacketRobView>.Instance.OpenView(data);
            }
            if (!Singleton<RedPacketMode>.Instance.BlessWordsDic.ContainsKey(id))
            {
                Singleton<RedPacketControl>.Instance.request5(id);
            }
        }

        /// <summary>
        /// Shows the diamond balance, the sent totals (money and packets), the received totals
        /// (diamonds, packets, best-luck count) and the RedPacketMoney limit that the send
        /// validation checks against.
        /// </summary>
        private void showMyAcount()
        {
            Proto.RedPacketInfoMsg_54_1 info = Singleton<RedPacketMode>.Instance.MyRedPacketInfo;
            txtMyNum.text = MeVo.instance.diamond.ToString();
            txtSend.text = string.Format(LanguageManager.GetWord("RedPacketView_1100"), info.sendMoney, info.sendPacket);
            txtReceive.text = string.Format(LanguageManager.GetWord("RedPacketView_1200"), info.receiveDiam, info.receivePacket, info.bestLuck);
            txtLimitNum.text = string.Format(LanguageManager.GetWord("RedPacketView_1300"), Singleton<RedPacketMode>.Instance.RedPacketMoney);
        }

        /// <summary>
        /// The world tab allows 5 to 50 packets. The guild tab allows up to the guild's member
        /// count; without a guild, the description shows 1 and the limit stays 50. The count field
        /// is then reset to min(limit, 5). For example, a 3-member guild gives a limit of 3 and a
        /// field value of 3, and onBtnSendClick then blocks sending.
        /// </summary>
        public void UpdateInputMax()
        {
            countInputMax = countInputMaxDef;
            if (togGuild.value)
            {
                int memberNum = 1;
                if (MeVo.instance.guildId > 0)
                {
                    memberNum = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId).info.memberNum;
                    countInputMax = memberNum;
                }
                txtCountDesc.text = string.Format(LanguageManager.GetWord("RedPacketView_1400"),countInputMinDef, memberNum);
            }
            else if (togWorld.value)
            {
                txtCountDesc.text = string.Format(LanguageManager.GetWord("RedPacketView_1500"), countInputMinDef, countInputMaxDef);
            }
            iptCount.value = Math.Min(countInputMax, countInputMinDef).ToString();
        }

        private void onIncreaseCount(GameObject go)
        {
            // Reads the label text, so an empty field counts as 0. Each press adds 5, capped at
            // countInputMax; for example, 48 becomes 50 when the limit is 50.
            int value = string.IsNullOrEmpty(iptCount.label.text) ? 0 : int.Parse(iptCount.label.text);
            value = value + countInputMinDef;
            value = Math.Min(value, countInputMax);
            iptCount.value = value.ToString();
        }

        private void onDecreaseCount(GameObject go)
        {
            // Each press subtracts 5, with a floor of 5; for example, 7 becomes 5.
            int value = string.IsNullOrEmpty(iptCount.label.text) ? 0 : int.Parse(iptCount.label.text);
            value = value - countInputMinDef;
            value = Math.Max(value, countInputMinDef);
            iptCount.value = value.ToString();
        }

        private void onIncreaseMoney(GameObject go)
        {
            // Each press adds 50 (countInputMaxDef), capped at 10000.
            long value = string.IsNullOrEmpty(iptTotalMoney.label.text) ? 0 : int.Parse(iptTotalMoney.label.text);
            value = value + countInputMaxDef;
            value = Math.Min(value, moneyInputMaxDef);
            iptTotalMoney.value = value.ToString();
        }

        private void onDecreaseMoney(GameObject go)
        {
            // Each press subtracts 50, with a floor of 10; for example, 40 becomes 10.
            long value = string.IsNullOrEmpty(iptTotalMoney.label.text) ? 0 : int.Parse(iptTotalMoney.label.text);
            value = value - countInputMaxDef;
            value = Math.Max(value, moneyInputMinDef);
            iptTotalMoney.value = value.ToString();
        }

        /// <summary>
        /// Only the world tab (type 1) and the guild tab (type 2) can send. The checks run in
        /// order, and each one stops at the first failure with a message, writing a corrected value
        /// back into the field where it can. The player must press send again after a correction.
        /// </summary>
        private void onBtnSendClick(GameObject go)
        {
            byte type;
            if (togWorld.value)
            {
                type = 1;//世界红包
            }
            else if (togGuild.value)
            {
                type = 2;//公会红包

            }
            else
            {
                return;
            }
            // A guild smaller than the 5-packet minimum can never satisfy the count rule, so the
            // send is refused outright.
            if(countInputMax < countInputMinDef && togGuild.value)
            {
                MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_1600"), countInputMinDef));
                return;
            }
            if (String.IsNullOrEmpty(iptCount.label.text))
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_1700"));
                return;
            }
            if (String.IsNullOrEmpty(iptTotalMoney.label.text))
            {
                MessageManager.Show(LanguageManager.GetWord("RedPacketView_1800"));
                return;
            }
            int count = int.Parse(iptCount.label.text);
            if(count < countInputMinDef)
            {
                count = countInputMinDef;
                iptCount.value = count.ToString();
                MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_1900"), count));
                return;
            }
            if(count > countInputMax)
            {
                count = countInputMax;
                iptCount.value = count.ToString();
                MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_2000"), count));
                return;
            }
            long money = int.Parse(iptTotalMoney.label.text);
            if(money > moneyInputMaxDef)
            {
                money = moneyInputMaxDef;
                iptTotalMoney.value = money.ToString();
                MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_2100"), money));
                return;
            }
            // Money must be at least max(10, count) so that each packet can hold at least one
            // unit. With count 20 and money 15, the bound is 20, so the first message shows and
            // money becomes 20. With count 5 and money 8, the bound is 10, so the second message
            // names 10 and money becomes 10.
            if(money < Math.Max(moneyInputMinDef, count))
            {
                if (count == Math.Max(moneyInputMinDef, count))
                {
                    MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_2200")));
                }
                else
                {
                    MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_2300"), moneyInputMinDef));
                }
                money = Math.Max(moneyInputMinDef, count);
                iptTotalMoney.value = money.ToString();
                return;
            }
            // The total cannot exceed RedPacketMode.RedPacketMoney, the limit shown in the account
            // panel.
            if(money > Singleton<RedPacketMode>.Instance.RedPacketMoney)
            {
                MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketView_2400")));
                return;
            }

            String description = String.Format(LanguageManager.GetWord("RedPacketView_2500"), iptTotalMoney.value);
            // The request goes out only after confirmation. The callback reads the field values at
            // that moment, removes newlines from the message, passes it through the chat content
            // filter, and sends money as uint and count as byte. A count of at most 50 fits in a
            // byte.
            ConfirmMgr.Instance.ShowOkCancelAlert2(description, "RedPacket", () =>
            {
                string words = iptWords.label.text;
                words = words.Replace("\n", String.Empty);
                words = Singleton<ChatView>.Instance.FilterContent(words);
                Singleton<RedPacketControl>.Instance.request2(type, uint.Parse(iptTotalMoney.value), byte.Parse(iptCount.value), words);
            });
        }

        /// <summary>
        /// Asks for the next page of the active record tab, or page 1 if that tab has no message
        /// yet. The reply arrives as code 8 or 7 in DataUpdated, which redraws without a scroll
        /// reset.
        /// </summary>
        private void AddMore(GameObject obj)
        {
            bool showStatus = togReceive.value;
            if (showStatus)
            {
                Singleton<RedPacketControl>.Instance.request8(Singleton<RedPacketMode>.Instance.RecvMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.RecvMsg.page + 1));
            }
            else
            {
                Singleton<RedPacketControl>.Instance.request7(Singleton<RedPacketMode>.Instance.SendMsg == null ? (byte)1 : (byte)(Singleton<RedPacketMode>.Instance.SendMsg.page + 1));
            }
        }

        /// <summary>
        /// Lights the badges on the record tab and on the received tab while any received packet
        /// has recvState 1.
        /// </summary>
        private void updateTips()
        {
            bool result = false;
            foreach (PCustomDataType.PRecvRedPacket item in Singleton<RedPacketMode>.Instance.RecvMsg.list)
            {
                if(item.recvState == 1)//可领取
                {
                    result = true;
                    break;
                }
            }
            tipsRecord.SetActive(result);
            tipsReceive.SetActive(result);
        }
        
    }
}
