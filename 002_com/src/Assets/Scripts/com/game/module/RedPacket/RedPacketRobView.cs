/*
 * Popup for one red packet. OpenView stores the packet before opening, and the open handler then
 * shows either the grab button or a result panel, depending on whether the packet is still in
 * SELECT state. The grab button and the "see others" links only send requests through
 * RedPacketControl. When lucky data comes back through ShowEveryOneLucky, a right panel slides in
 * and its grid is rebuilt from RedPacketMode.EveryOneLuckyData, with a row that asks for the next
 * page while more pages exist. From the mode's updates, the view only refreshes the bless words,
 * on code 5.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using System;
using UnityEngine;
using Com.Game.Utils;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using Assets.Scripts.com.game.module.Flower;
using PCustomDataType;


namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketRobView : BaseView<RedPacketRobView>
    {
        #region 定义组
        private UISprite headSp;
        private GameObject leftGo;
        private GameObject robGo;
        private UILabel txtName;
        private UILabel txtDesc;
        private UILabel txtContent;
        private UIWidgetContainer seeOther1;
        private Button btnRob;
        private GameObject alertGo;
        private UILabel txtTitle;
        private UILabel txtContent2;
        private UILabel txtMoney;
        private UILabel txtOver;
        private UIWidgetContainer seeOther2;
        private Button btnFlower;
        private UISprite diam_icon;
        private GameObject rightGo;
        private GameObject gridItemTemplate;
        private UILabel txtTotalMoney;
        private UILabel txtLeftCount;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject addMore;
        private TweenPosition twR;
        private TweenPosition twL;
        private TweenScale tws;
        /// <summary>
        /// The packet shown; OpenView sets it, and every display method and handler reads it.
        /// </summary>
        private PRecvRedPacket data;
        public override string url
        {
            get { return "UI/RedPacket/RedPacketRobView.assetbundle"; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        #endregion
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {

            // Every path must match the hierarchy inside the asset bundle, otherwise the lookups
            // return nothing and the later assignments fail.
            FindInChild<Button>("left/btn_close").onClick = (GameObject go) => { CloseView(); };
            
            robGo = FindChild("left/rob");
            alertGo = FindChild("left/alert");
            rightGo = FindChild("right");
            leftGo = FindChild("left");

            headSp = FindInChild<UISprite>("left/head");
            txtName = FindInChild<UILabel>("left/rob/name");
            txtName.color = ColorConst.YELLOW_COLOR;
            txtDesc = FindInChild<UILabel>("left/rob/desc");
            txtContent = FindInChild<UILabel>("left/rob/content");
            seeOther1 = FindInChild<UIWidgetContainer>("left/rob/seeOther");
            btnRob = FindInChild<Button>("left/rob/btn_action");

            txtTitle = FindInChild<UILabel>("left/alert/title");
            txtTitle.color = ColorConst.YELLOW_COLOR;
            seeOther2 = FindInChild<UIWidgetContainer>("left/alert/seeOther");
            txtContent2 = FindInChild<UILabel>("left/alert/content");
            txtMoney = FindInChild<UILabel>("left/alert/num");
            txtOver = FindInChild<UILabel>("left/alert/over");
            NGUITools.SetActive(txtOver, false);
            diam_icon = FindInChild<UISprite>("left/alert/icon");
            btnFlower = FindInChild<Button>("left/alert/btn_flower");

            txtTotalMoney = FindInChild<UILabel>("right/money");
            txtLeftCount = FindInChild<UILabel>("right/num");
            scrollView = FindInChild<UIScrollView>("right/ScrollView");
            grid = FindInChild<UIGrid>("right/ScrollView/Grid");
            // The sorted grid orders children by name, so rows named "0000", "0001" come before
            // the load more child named "z".
            grid.sorted = true;

            // The first row object is used as the template that extra rows are cloned from.
            gridItemTemplate = FindChild("right/ScrollView/Grid/0");
            addMore = FindChild("right/ScrollView/Grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            twL = leftGo.GetComponent<TweenPosition>();
            twR = rightGo.GetComponent<TweenPosition>();
            tws = leftGo.GetComponent<TweenScale>();


            btnRob.onClick = onRobClick;
            btnFlower.onClick = onFlowerClick;
            // Both "see others" links share one click handler and one color.
            seeOther2.onClick = seeOther1.onClick = onSeeOtherClick;
            seeOther1.GetComponent<UILabel>().color = seeOther2.GetComponent<UILabel>().color = ColorConst.YELLOW_COLOR;
        }

        /// <summary>
        /// Both panels are put back at their tween start points so the slide animations replay from
        /// the start.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            leftGo.transform.localPosition = twL.from;
            rightGo.transform.localPosition = twR.from;

            leftGo.SetActive(true);
            rightGo.SetActive(false);
            showRedPacketInfo();
            headSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            headSp.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
            headSp.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            // This runs after showRedPacketInfo, which always switches to the result panel, so the
            // packet's state decides which panel is finally visible.
            bool isCanUse = data.recvState == (byte)RecvState.SELECT;
            robGo.SetActive(isCanUse);
            alertGo.SetActive(!isCanUse);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Only bless word updates from the mode are handled; the lucky list is refreshed
            // through ShowEveryOneLucky instead.
            if (sender == Singleton<RedPacketMode>.Instance && code == Singleton<RedPacketMode>.Instance.UPDATE_CODE_5)
            {
                showBlessWords();
            }
        }


        /// <summary>
        /// Only sends request9 with the packet id; this handler changes nothing on screen.
        /// </summary>
        private void onRobClick(GameObject go)
        {
            //抢红包
            Singleton<RedPacketControl>.Instance.request9(data.packetId);
        }

        private void onFlowerClick(GameObject go)
        {
            // The popup closes only when FlowerView reports that it opened.
            if (Singleton<FlowerView>.Instance.OpenView(data.roleId))
            {
                CloseView();
            }
        }

        public void OpenView(PRecvRedPacket _data)
        {
            // Stored before base.OpenView, because the open handler reads data for the head sprite
            // and the panel choice.
            data = _data;
            base.OpenView();
        }
        /// <summary>
        /// 重复调用揭开红包
        /// </summary>
        public void ShowTweenScale()
        {
            // Returns without effect while the view has no gameObject; otherwise it turns the
            // scale tween back on and runs the full open refresh again.
            if (this.gameObject == null)
                return;
            tws.enabled = true;
            HandleAfterOpenView();
        }

        private void showRedPacketInfo()
        {
            txtName.text = string.Format("【{0}】", data.name);
            txtName.autoResizeBoxCollider = true;
            txtName.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            txtDesc.text = string.Format(LanguageManager.GetWord("RedPacketRobView_100"), Singleton<RedPacketMode>.Instance.GetTypeDesc((RedPacketType)data.type));
            txtTitle.text = string.Format(LanguageManager.GetWord("RedPacketRobView_200"), data.name, Singleton<RedPacketMode>.Instance.GetTypeDesc((RedPacketType)data.type));
            txtTitle.autoResizeBoxCollider = true;
            txtTitle.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            showBlessWords();
            // Fills the result panel from the stored amount: a positive diam shows the number and
            // icon, zero shows the over label.
            showRobResult(data.packetId, data.diam);
        }

        private void showBlessWords()
        {
            // Shows an empty text until the bless words for this packet arrive; the code 5 handler
            // then calls this method again.
            if (Singleton<RedPacketMode>.Instance.BlessWordsDic.ContainsKey(data.packetId))
            {
                txtContent.text = txtContent2.text = Singleton<RedPacketMode>.Instance.BlessWordsDic[data.packetId];
            }
            else
            {
                txtContent.text = txtContent2.text = string.Empty;
            }
        }

        /// <summary>
        /// 显示每个人的红包手气
        /// </summary>
        /// <param name="Reposition">是否重设ScrollView并将其置顶,如果是true则必须list.page==1</param>
        private void showEveryOneLucky(bool Reposition = true)
        {
            // The panel is activated before the id check, so it stays visible even when the held
            // data is for another packet.
            rightGo.SetActive(true);

            Proto.RedPacketShowRoleLuckMsg_54_6 ew = Singleton<RedPacketMode>.Instance.EveryOneLuckyData;
            // Lucky data that belongs to a different packet than the one shown is ignored.
            if (ew.packetId != data.packetId)
                return;
            var list = ew.list;

            txtTotalMoney.text = string.Format(LanguageManager.GetWord("RedPacketRobView_300"), string.Format("[FED600]{0}[-]", data.money));
            txtLeftCount.text = string.Format(LanguageManager.GetWord("RedPacketRobView_400"), ew.recvNum, ew.totalNum);

            //先全隐藏
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            GameObject item;
            int index = 0, k = 0;
            // k walks the grid children and index walks the list; existing children are reused,
            // the load more child is skipped, and new rows are cloned once the children run out.
            // Example: with children row, load more, row and 4 entries, 2 rows are reused and 2
            // are cloned.
            while (index < list.Count)
            {
                if (k < grid.transform.childCount)
                {
                    item = grid.transform.GetChild(k).gameObject;
                    if (item == addMore)
                    {
                        k++;
                        continue;
                    }
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                }
                // The four-digit index name sets the sort order and is parsed back into the list
                // index by onRoleNameClick.
                item.name = string.Format("{0:d4}", index);
                setGridItem(item, list[index]);
                // This must come after setGridItem, which always hides the best label; the label
                // is shown only on the row of bestId.
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item, "best"), list[index].roleId == ew.bestId);
                k++;
                index++;
            }
            addMore.SetActive(ew.page < ew.totalPage);
            // Passed as true only for page 1, so the list jumps to the top; later pages keep the
            // current scroll position.
            if (Reposition)
                scrollView.ResetPosition();
            // Repositions even for pages after the first, so rows added from later pages are laid
            // out in the grid.
            grid.Reposition();
        }
        /// <summary>
        /// The data parameter hides the view's data field, so inside this method it means the row's
        /// recipient and not the shown packet.
        /// </summary>
        private void setGridItem(GameObject item, PRecvPacketRole data)
        {
            item.SetActive(true);
            UILabel time = NGUITools.FindInChild<UILabel>(item, "time");
            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel num = NGUITools.FindInChild<UILabel>(item, "num");
            UILabel best = NGUITools.FindInChild<UILabel>(item, "best");

            name.text = string.Format("【{0}】", data.name);
            // The player's own row is colored orange and every other row white.
            name.color = data.roleId == MeVo.instance.Id ? ColorConst.ORANGE_COLOR : ColorConst.WHITE_COLOR;
            name.autoResizeBoxCollider = true;
            name.GetComponent<UIWidgetContainer>().onClick = onRoleNameClick;

            num.text = data.diam.ToString();
            time.text = TimeUtil.GetTimeYyyymmddHhmmss2(data.time);
            NGUITools.SetActive(best, false);
        }

        private void onNameClick(GameObject go)
        {
            if (data == null)
                return;
            // No player menu is opened for the player's own name.
            if (data.roleId == MeVo.instance.Id)
                return;
            Singleton<PlayerMenuView>.Instance.OpenView(data.roleId, data.name);
        }
        private void onRoleNameClick(GameObject go)
        {
            // Relies on the row names set while building the grid: a row named "0003" parses to 3
            // and indexes the lucky list.
            int index = int.Parse(go.transform.parent.name);
            ulong roleId = Singleton<RedPacketMode>.Instance.EveryOneLuckyData.list[index].roleId;
            string roleName = Singleton<RedPacketMode>.Instance.EveryOneLuckyData.list[index].name;
            Singleton<PlayerMenuView>.Instance.OpenView(roleId, roleName);
        }

        private void onSeeOtherClick(GameObject go)
        {
            // If the right panel is not at its open position, page 1 of the lucky list is
            // requested; otherwise the panel is closed by reversing the left slide and snapping
            // the right panel back to its start.
            if (rightGo.transform.localPosition != twR.to)
                Singleton<RedPacketControl>.Instance.request6(data.packetId, 1);
            else
            {
                twL.PlayReverse();
                rightGo.transform.localPosition = twR.from;
                rightGo.SetActive(false);
            }
        }

        /// <summary>
        /// The slide tweens play only when the right panel is not yet open, so loading more pages
        /// does not replay the animation.
        /// </summary>
        public void ShowEveryOneLucky(Proto.RedPacketShowRoleLuckMsg_54_6 luckyData)
        {
            rightGo.SetActive(true);
            if (rightGo.transform.localPosition != twR.to)
            {
                twL.ResetToBeginning();
                twL.PlayForward();
                twR.Begin();
            }
            showEveryOneLucky(luckyData.page == 1);
        }

        public void showRobResult(uint id, uint money)
        {
            robGo.SetActive(false);
            alertGo.SetActive(true);
            // A positive amount shows the number with the diamond icon; zero shows only the over
            // label.
            if (money > 0)
            {
                NGUITools.SetActive(txtOver, false);
                NGUITools.SetActive(txtMoney, true);
                txtMoney.text = money.ToString();
                NGUITools.SetActive(diam_icon, true);
            }
            else
            {
                NGUITools.SetActive(txtOver, true);
                NGUITools.SetActive(txtMoney, false);
                NGUITools.SetActive(diam_icon, false);
            }
        }

        //  加载下一页手气列表
        private void AddMore(GameObject obj)
        {
            // Requests the page after the one held for the packet in EveryOneLuckyData. The mode
            // appends the reply only if it is the next consecutive page.
            Singleton<RedPacketControl>.Instance.request6(Singleton<RedPacketMode>.Instance.EveryOneLuckyData.packetId, (byte)(Singleton<RedPacketMode>.Instance.EveryOneLuckyData.page + 1));
        }

    }//class
}//namespace
