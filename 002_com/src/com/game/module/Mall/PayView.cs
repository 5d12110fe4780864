/*
 * Builds the shop's top-up page and starts payments through the platform SDKs. Init looks up the
 * widgets once. Each open then fills a grid of price items from the SysPay table and the VIP
 * progress block, and model update events refresh them later. Clicking an item looks up its SysPay
 * row, optionally shows a payment-method picker, and builds an SDKPayData for the current
 * platform. PayComplete receives every SDK result and forwards receipts to the server as module 45
 * messages. For one channel it also keeps '#'-joined order and amount lists in local variables,
 * which are re-checked with the server and cleared one order at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.consts;
using com.game.start;
using Assets.Plugins.SDKManager;
using Com.Game.Module.Manager;

namespace com.game.module.Mall
{
    class PayView : BaseView<PayView>
    {
        #region 需要关注类的属性

        /// <summary>
        /// Reports NoneLayer as the layer this view is placed in.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        #endregion

        #region Fields & Properties

        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        UILabel lblRechargeTips;
        UILabel lblExpProgressValue;
        UISlider vipExpSplider;
        Button btnVip;
        Button btnPay;
        GameObject payBg;
        private UILabel DoubleReturnTitle;
        UIPanel payPanel;

        /// <summary>
        /// SysPay rows keyed by id, loaded once in Init; GetPayList filters these values on each
        /// grid refresh.
        /// </summary>
        Dictionary<uint, object> dic;
        /// <summary>
        /// Pool of cloned grid items, reused across refreshes so repeated updates do not create new
        /// objects.
        /// </summary>
        List<GameObject> itemList = new List<GameObject>();
        /// <summary>
        /// Id of the SysPay row chosen in onItemClick, read back by confirmCallBack.
        /// </summary>
        uint idTemp;
        /// <summary>
        /// Extra channel tag written into SDKPayData's "channel" field by reflection on the Android
        /// path only.
        /// </summary>
        public String PayChannel = String.Empty;

        #endregion

        /// <summary>
        /// Looks up every widget by child path. It must run before updateView, because resetGrid
        /// and updateVipInfo use these references without null checks.
        /// </summary>
        protected override void Init()
        {
            dic = BaseDataMgr.instance.GetDicByType<SysPay>();
            itemList.Clear();
            DoubleReturnTitle = NGUITools.FindInChild<UILabel>(gameObject, "title");
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
            // Hidden template item that resetGrid clones when the pool is smaller than the pay
            // list.
            baseGridItem = NGUITools.FindChild(gameObject, "scrollView/1");

            payPanel = NGUITools.FindInChild<UIPanel>(gameObject, "scrollView");

            lblRechargeTips = FindInChild<UILabel>("vip/recharge_tips");
            lblExpProgressValue = FindInChild<UILabel>("vip/exp_progress_bar/progress_value");
            vipExpSplider = FindInChild<UISlider>("vip/exp_progress_bar");
            btnVip = FindInChild<Button>("vip/btn_vip");
            btnVip.onClick = onBtnVipClick;
            // After each grid reposition, the scroll view snaps back to its start so a shorter
            // list is not left scrolled past its end.
            grid.onReposition = scrollView.ResetPosition;
            btnPay = FindInChild<Button>("bg/btn_pay");
            payBg = FindChild("bg");
            // The fixed-amount pay panel starts hidden, and resetGrid hides it again on every
            // refresh.
            payBg.SetActive(false);
            btnPay.onClick = onBtnPayClick;

            //台湾版隐藏vip
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                FindChild("vip").SetActive(false);
            }

            UpdateTitleVisible();
        }

        /// <summary>
        /// Switches between two layouts depending on whether a first payment has been made. The
        /// bonus title hides once a first payment exists. The clip region then grows from 345 to
        /// 362 high and the panel moves up from y 70 to 84, so the list takes the title's space.
        /// </summary>
        void UpdateTitleVisible()
        {
            if (Singleton<MallMode>.Instance.haveFirstPay)
            {
                NGUITools.SetActive(DoubleReturnTitle, false);
                 payPanel.baseClipRegion = new Vector4(192, -110, 764, 362);
                 payPanel.transform.localPosition = new Vector3(-144, 84, 0);
            }
            else
            {
                NGUITools.SetActive(DoubleReturnTitle, true);
                 payPanel.baseClipRegion = new Vector4(192, -110, 764, 345);         
                 payPanel.transform.localPosition = new Vector3(-144, 70, 0);
            }
            
        }


        /// <summary>
        /// Refills the grid and VIP info each time the view opens, so prices and bonuses match the
        /// current model state.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateView();   
        }

        /// <summary>
        /// Subscribes DataUpdated to both models. CancelUpdateHandler must remove the same two
        /// handlers, or a closed view keeps receiving updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Routes model events by sender and code. A pay-info update rebuilds everything. VIP code
        /// 1 refreshes only the progress block. A first-pay update rebuilds only the grid, because
        /// the doubled-bonus flags depend on haveFirstPay. Any other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MallMode>.Instance && code == (int)Singleton<MallMode>.Instance.UPDATE_PAY_INFO)
            {
                updateView();
            }
            if (sender == Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance && code == 1)
            {
                updateVipInfo();
            }
            if (sender == Singleton<MallMode>.Instance && code == (int)Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
            {
                resetGrid();
            }
        }

        public void updateView()
        {
            resetGrid();
            updateVipInfo();
        }

        #region Function

        /// <summary>
        /// Shows the VIP level and how far the player is toward the next level. Example: vipExp 300
        /// and next level needs 1000, so the tip shows 700 more and the level number, the slider is
        /// 0.3, and the label reads "300/1000". At the top level the bar is full and the number
        /// label is cleared.
        /// </summary>
        private void updateVipInfo()
        {
            //确定最大级数
            int maxLevel = BaseDataMgr.instance.GetDicByType<SysVipInfoVo>().Values.Count - 1;
            //当前玩家等级
            uint vipLevel = Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.vipLevel;
            //当前玩家经验
            uint vipExp = Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.exp;
            //更新当前vip等级
            btnVip.label.text = vipLevel.ToString();
            //玩家最高级时
            if (MeVo.instance.vip == maxLevel)
            {
                //更新底文本
                lblRechargeTips.text = LanguageManager.GetWord("PayView_100");
                //读条满，显示最大数值
                vipExpSplider.value = 1;
                // Top level is detected by MeVo.vip against the table's highest index (entry count
                // minus one), while vipLevel from VIPModel is used for display and lookup.
                lblExpProgressValue.text = null;
            }
            else
            {
                //当前VIP信息
                SysVipInfoVo curVipInfoVo = BaseDataMgr.instance.GetVIPInfoVo(vipLevel + 1);
                //下一级VIP所需要的经验值
                uint needExp = (uint)curVipInfoVo.exp - vipExp;
                //当前vip升级还需要的钻石数
                uint needDiamond = needExp * 20;

                //需要的充值代币券
                uint monetary = needExp;
                //当前vip进度
                float expPercent = (float)vipExp / curVipInfoVo.exp != 0f ? (float)vipExp / curVipInfoVo.exp : 0f;
                //更新底文本
                lblRechargeTips.text = LanguageManager.GetWord("PayView_300") + string.Format("[03cc04]{0}[-]", monetary) + LanguageManager.GetWord("PayView_500") + (vipLevel + 1).ToString();
                // The slider receives the raw exp/needed ratio; the ternary above only maps a zero
                // ratio to 0f.
                vipExpSplider.value = expPercent;
                lblExpProgressValue.text = string.Format("{0}/{1}", vipExp, curVipInfoVo.exp);
            }
        }

        /// <summary>
        /// Syncs the pooled items with the filtered pay list. Pool entries past the list length are
        /// hidden first. The rest are reused in order, with clones added as needed. Example: 5
        /// pooled items and 3 entries hides items 3 and 4 and refills items 0 to 2.
        /// </summary>
        private void resetGrid()
        {
            payBg.SetActive(false);
            List<SysPay> list = GetPayList();
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].SetActive(i < list.Count);
            }

            for (int i = 0; i < list.Count; i++)
            {
                SysPay info = list[i];
                GameObject item;
                if (i < itemList.Count)
                {
                    item = itemList[i];
                }
                else
                {
                    // New clones start inactive like the template, so they are switched on here;
                    // reused items were already activated by the loop above.
                    item = Instantiate(baseGridItem) as GameObject;
                    item.SetActive(true);
                    itemList.Add(item);
                }
                // The object name combines pay mode and price, e.g. mode 1 and money 30 gives
                // "1_30".
                item.name = info.pay_mode + "_" + info.money;
                item.transform.parent = grid.transform;
                // Zero position and unit scale are reset after parenting; grid.Reposition then
                // sets the real positions.
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;

                initGridItem(item, info);
            }
            grid.Reposition();
        }

        /// <summary>
        /// Picks the SysPay rows for the pay mode selected in MallMainView, keeping table order. A
        /// type 2 row is moved to the end of the list while the month card still has days left.
        /// </summary>
        private List<SysPay> GetPayList()
        {
            List<SysPay> result = new List<SysPay>();
            SysPay temp = null;
            foreach (SysPay info in dic.Values)
            {
                if (info.pay_mode != (int)MallMainView.currSelectPayMode) continue;
                if (info.type == 2)
                {
                    // In this function mode the type 2 row is rewritten in the shared table data
                    // to type 1 with fixed diamond and icon values, so it is shown as a normal
                    // top-up from then on.
                    if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                    {
                        //台湾版
                        info.type = 1;
                        info.diamond = 250;
                        info.icon = 700401;
                    }
                    if (Singleton<MallMode>.Instance.mouthCardLeftDay > 0)
                    {
                        temp = info;
                        continue;
                    }
                }
                result.Add(info);
            }
            if (temp != null)
            {
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Fills one grid item from its SysPay row: recommended flag, icon, price text, bonus
        /// description and total. It then binds the click to that row's unikey. All text fields are
        /// cleared before the branches, because items are reused from the pool.
        /// </summary>
        private void initGridItem(GameObject item, SysPay info)
        {
            // The "tj" marker is shown for any non-zero hot value.
            NGUITools.FindChild(item, "tj").SetActive(info.hot == 0 ? false : true);

            ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item")).initContainer();
            // The icon container's own collider is turned off so clicks reach the item's Button.
            itemContainer.GetComponent<BoxCollider>().enabled = false;

            UISprite iconSprite = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
            iconSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            iconSprite.spriteName = info.icon.ToString();

            UISprite borderSprite = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_COLOR_BORDER);
            borderSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            borderSprite.spriteName = "frame_item_O";

            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel price = NGUITools.FindInChild<UILabel>(item, "price");

            UIGrid grid = NGUITools.FindInChild<UIGrid>(item, "grid");
            UILabel desc = NGUITools.FindInChild<UILabel>(item, "grid/desc");
            UILabel count = NGUITools.FindInChild<UILabel>(item, "grid/count");
            UISprite multip = NGUITools.FindInChild<UISprite>(item, "doubleFlag");

            // Default title is diamond count plus a unit word; the type 2 branch below replaces
            // it.
            name.text = info.diamond + LanguageManager.GetWord("PayView_600");
            // Price format depends on the build. Fanti shows an NT prefix. English shows money as
            // hundredths, so 499 becomes "$4.99". Thai shows THB on Android and dollars elsewhere.
            // Every other build uses money plus a localized unit.
            if (GameConst.IsFantiVer())
                price.text = "NT: " + info.money + LanguageManager.GetWord("PayView_700");
            else if (GameConst.IsEnglishVer())
                price.text = "$" + info.money / 100.0f;
            else if (GameConst.IsThai())
            {
                if (UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    price.text = info.money + "THB";
                }
                else
                    price.text = "$" + info.money / 100.0f;
            }
            else
                price.text = info.money + LanguageManager.GetWord("PayView_700");

            desc.text = string.Empty;
            desc.color = Color.white;
            NGUITools.SetActive(desc, true);
            count.text = string.Empty;
            NGUITools.SetActive(count, false);

            // The double flag starts hidden on each refill and is shown only when no first payment
            // has been made.
            NGUITools.SetActive(multip, false);
            if (info.type == 2)
            {
                name.text = string.Format(LanguageManager.GetWord("PayView_800"), info.diamond);
                desc.text = string.Format("[03cc04]{0}[-]", LanguageManager.GetWord("PayView_1000"));
                if (Singleton<MallMode>.Instance.haveFirstPay == false)
                {
                    NGUITools.SetActive(multip, true);
                }

            }
            else
            {
                // Whitelist check: money is converted to text and parsed as uint, so a negative
                // money value would throw here.
                bool isThewhiteList = Singleton<MallMode>.Instance.moneyList != null &&
                    Singleton<MallMode>.Instance.moneyList.Contains(uint.Parse(info.money.ToString()));

                // Total diamonds shown. Before the first payment the base amount is doubled. After
                // it, double bonus applies only to prices not on the whitelist; otherwise the
                // regular bonus is used. Example: 100 diamonds with no first payment gives 200;
                // after it, doublebonus 50 gives 150.
                int total = info.diamond;
                desc.text = string.Empty;
                if (Singleton<MallMode>.Instance.haveFirstPay == false)
                {
                    total += info.diamond;
                    NGUITools.SetActive(multip, true);
                }
                else
                {
                    if (!isThewhiteList && info.doublebonus > 0)
                    {
                        total += info.doublebonus;
                        desc.text = "[03cc04]" + LanguageManager.GetWord("PayView_1100") + info.doublebonus + LanguageManager.GetWord("PayView_1200");
                    }
                    else if (info.bonus > 0)
                    {
                        total += info.bonus;
                        desc.text = LanguageManager.GetWord("PayView_1300") + info.bonus + LanguageManager.GetWord("PayView_1400");
                    }
                }
                count.text = "合计：" + total;
                NGUITools.SetActive(count, true);
            }
            // Repositions the item's inner grid because desc and count visibility changed above.
            grid.Reposition();

            // The handler captures this row's unikey, and reassignment replaces the previous
            // handler when the item is reused.
            item.GetComponent<Button>().onClick = delegate(GameObject obj)
            {
                onItemClick(info.unikey);
            };
        }
        #endregion


        #region Event Handler
        /// <summary>
        /// Closes the mall and opens the VIP view.
        /// </summary>
        private void onBtnVipClick(GameObject go)
        {
            Singleton<MallMainView>.Instance.CloseView();
            Singleton<Assets.Scripts.com.game.module.VIP.VIPView>.Instance.OpenView();
        }

        /// <summary>
        /// Fixed-amount purchase from the hidden bg panel. It is blocked with an error while
        /// payment is not opened on the login model.
        /// </summary>
        private void onBtnPayClick(GameObject go)
        {
            if (Singleton<login.LoginMode>.Instance.PaymentOpened == false)
            {
                com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("PayView_2600"));
                return;
            }
            GoToPay(10, 10, "100", LanguageManager.GetWord("PayView_2700"));
        }

        /// <summary>
        /// Checks payment is opened, then refuses a month card purchase while more than 3 days
        /// remain. Otherwise it stores the id and starts payment through confirmCallBack.
        /// </summary>
        private void onItemClick(uint id)
        {
            if (Singleton<login.LoginMode>.Instance.PaymentOpened == false)
            {
                com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("PayView_2800"));
                return;
            }
            SysPay vo = BaseDataMgr.instance.GetDataById<SysPay>(id);

            if (vo.type == 2 && Singleton<MallMode>.Instance.mouthCardLeftDay > 3)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PayView_1500"));
                return;
            }

            int money = vo.money;
            int diamond = vo.diamond;
            string text = string.Empty;
            if (vo.type == 2)
            {
                text = string.Format(LanguageManager.GetWord("PayView_1601"), money);
            }
            else
            {
                text = string.Format(LanguageManager.GetWord("PayView_1600"), money, diamond);
            }

            // idTemp must be set before confirmCallBack, which reads the row back by this id.
            idTemp = id;
            confirmCallBack();
        }

        /// <summary>
        /// Sends a zero-amount Android order with product number "10" through the same SDK routing
        /// as GoToPay1. It does nothing on other platforms and shows an error when RunMode is 0.
        /// </summary>
        public void TestPay()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (AppStart.RunMode == 0)
                {
                    com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("PayView_1700"));
                    return;
                }
                SDKPayData payData = new SDKPayData();
                payData.amount = 0;
                payData.serverId = MeVo.instance.serverId.ToString();
                payData.serverName = Singleton<login.LoginMode>.Instance.serverName;
                payData.zoneId = MeVo.instance.qqZoneId.ToString();
                payData.roleId = MeVo.instance.Id.ToString();
                payData.extInfo = Singleton<login.LoginMode>.Instance.PayExtentInfo;
                payData.extInfo2 = MeVo.instance.accountName;
                payData.productNum = "10";
                payData.roleLevel = MeVo.instance.Level.ToString();
                payData.productName = LanguageManager.GetWord("PayView_1800");
                payData.roleName = MeVo.instance.Name;

                if (GameConst.IsEngMob())
                {
                    payData.extInfo = "USD";
                }
                payData.sandboxMode = GameConfig.SandboxPayMode;
                // The callback is registered before the request is sent, so the SDK result always
                // comes back to PayComplete.
                Main.MySDKManager.payCallback = PayComplete;
                if (Main.MySDKManager.SDKType == SDKChannelConstants.SDK_JINGLI ||
                    Main.MySDKManager.SDKType == SDKChannelConstants.SDK_VIVO || Main.MySDKManager.SDKType == GameConst.SDK_TSZN_VIVO)
                {
                    Singleton<MallMode>.Instance.ApplyPayOrderInfo(payData);
                }
                else
                {
                    Main.MySDKManager.SDKPay(payData);
                }
            }
        }

        /// <summary>
        /// Pays for the row stored in idTemp. Type 2 rows are flagged as a month card, and amount
        /// is the row id.
        /// </summary>
        private void confirmCallBack()
        {
            SysPay vo = BaseDataMgr.instance.GetDataById<SysPay>(idTemp);
            GoToPay((int)idTemp, vo.money, vo.diamond.ToString(), vo.name, vo.type == 2);
        }

        /// <summary>
        /// Handles every SDK payment result. For the iOS TW channel and the Appstore CN build it
        /// sends accessToken and billNo to the server as message 45/7 and stops. Otherwise it reads
        /// retCode and saveNum, and acts only when retCode is "0".
        /// </summary>
        public void PayComplete(LitJson.JsonData data)
        {//充值返回
            if (Main.MySDKManager.SDKType == SDKChannelConstants.SDK_OFFICIAL_IOS_TW || GameConst.IsAppstoreCn())
            {
                //第三方校验方式
                MemoryStream stream = new MemoryStream();
                Proto.Module_45.write_45_7(stream, data["accessToken"].ToString(), data["billNo"].ToString());
                AppNet.gameNet.send(stream, 45, 7);
                return;
            }

            String retCode = data["retCode"].ToString();
            string saveNum = data["saveNum"].ToString();
            
            if (retCode == "0")
            {
                // For this channel a success code does not prove the charge went through. The
                // order is stored locally and queried against the server until it is cleared.
                if (GameConst.IsYingYongBao())
                {
                    //针对财付通返回retCode=0仅代表财付通请求成功，但扣费是否成功需要由开发商游戏内确认的需求，增加一条验证本地短链接询问服务器的方式检测
                    //保存本地订单列表，目前无法检测订单是否成功，采取定时请求服务器查询支付订单状态方式处理，可能会存在，支付订单一直请求的情况
                    string order = string.Format("pay-{0}-{1:yyyyMMddHHmmss}", MeVo.instance.Id, com.game.utils.TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
                    string orderlist = com.game.Public.LocalVar.LocalVarManager.GetString("Tencent_Pay_Order_List", String.Empty);
                    // Orders are appended with '#' only between entries: an empty list becomes
                    // "A", then "A#B". The amount list is kept in the same order so the two stay
                    // index-aligned.
                    orderlist = orderlist + (orderlist == String.Empty ? String.Empty : "#") + order;
                    com.game.Public.LocalVar.LocalVarManager.SetString("Tencent_Pay_Order_List", orderlist);

                    string moneylist = com.game.Public.LocalVar.LocalVarManager.GetString("Tencent_Pay_Money_List", String.Empty);
                    moneylist = moneylist + (moneylist == String.Empty ? String.Empty : "#") + saveNum;
                    com.game.Public.LocalVar.LocalVarManager.SetString("Tencent_Pay_Money_List", moneylist);

                    CheckTencentConfirmOrder();
                }


                #region 中文谷歌商店上报逻辑
                // For results tagged with the google channel, the receipt fields are sent to the
                // server in the order extdata, productid, token, orderid as message 45/31.
                if (data.Keys.Contains("channel"))
                {
                    String channel = data["channel"].ToString();
                    if (channel == "google")
                    {
                            List<String> list = new List<String>();
                        list.Add(data["extdata"].ToString());
                        list.Add(data["productid"].ToString());
                        list.Add(data["token"].ToString());
                        list.Add(data["orderid"].ToString());
                        MemoryStream stream1 = new MemoryStream();
                        Proto.Module_45.write_45_31(stream1, list);
                        AppNet.gameNet.send(stream1, 45, 31);


                    }
                }
                #endregion
            }
        }

        //检测腾讯订单
        public void CheckTencentConfirmOrder()
        {
            // Sends one 45/30 query per stored order, each with the amount at the same index. It
            // runs after each new success and does nothing outside that channel.
            if (!GameConst.IsYingYongBao()) return;

            string orderlist = com.game.Public.LocalVar.LocalVarManager.GetString("Tencent_Pay_Order_List", String.Empty);
            string moneylist = com.game.Public.LocalVar.LocalVarManager.GetString("Tencent_Pay_Money_List", String.Empty);

            string[] orders = orderlist.Split(spl, StringSplitOptions.RemoveEmptyEntries);
            string[] moneys = moneylist.Split(spl, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < orders.Length; i++)
            {
                MemoryStream stream = new MemoryStream();
                Debug.LogWarning("CheckTencentConfirmOrder:" + orders[i] +"," + moneys[i]);
                Proto.Module_45.write_45_30(stream, orders[i], uint.Parse(moneys[i]));
                AppNet.gameNet.send(stream, 45, 30);
            }
        }

        /// <summary>
        /// Appends msg as UTF-8 to log.txt under the persistent data path. Any exception is written
        /// to the console, and the stream is closed in finally even if the write fails.
        /// </summary>
        private void SaveLogFile(string msg)
        {
            FileStream stream = null;
            string path = AssetManager.persistentDataPath + "/log.txt";
            Encoding utf8 = Encoding.UTF8;
            byte[] bytes = utf8.GetBytes(msg);
            try
            {
                stream = File.OpenWrite(path);
                // Moving to the end makes the write append, since OpenWrite starts at position
                // zero.
                stream.Position = stream.Length;
                stream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine(LanguageManager.GetWord("PayView_2400"), e.ToString());
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        //清楚确认的腾讯订单
        public void ClearTencentOrder(string orderId)
        {
            string orderlist = com.game.Public.LocalVar.LocalVarManager.GetString("Tencent_Pay_Order_List", String.Empty);
            string moneylist = com.game.Public.LocalVar.LocalVarManager.GetString("Tencent_Pay_Money_List", String.Empty);

            string[] orders = orderlist.Split(spl, StringSplitOptions.RemoveEmptyEntries);
            string[] moneys = moneylist.Split(spl, StringSplitOptions.RemoveEmptyEntries);

            List<string> ordersList = new List<string>(orders);
            List<string> moneysList = new List<string>(moneys);

            for (int i = 0; i < ordersList.Count; i++)
            {
                if (ordersList[i] == orderId)
                {
                    ordersList.RemoveAt(i);
                    moneysList.RemoveAt(i);
                    break;
                }
            }
            orders = ordersList.ToArray();
            moneys = moneysList.ToArray();
            string rOrderlist = String.Join("#", orders);
            string rMoneylist = String.Join("#", moneys);

            com.game.Public.LocalVar.LocalVarManager.SetString("Tencent_Pay_Order_List", rOrderlist);
            com.game.Public.LocalVar.LocalVarManager.SetString("Tencent_Pay_Money_List", rMoneylist);
        }

        /// <summary>
        /// 请求服务器IOS支付列表.
        /// </summary>
        public void GetOrderList()
        {
            if (Main.MySDKManager.SDKType == SDKChannelConstants.SDK_OFFICIAL_IOS_TW || GameConst.IsAppstoreCn())
            {
                PlatformInterface.PayCallback = this.PayComplete;
                UnityEngine.Debug.Log("GetOrderList:" + Convert.ToString(MeVo.instance.Id));
                PlatformInterface.getOrderList(MeVo.instance.serverId.ToString(), Convert.ToString(MeVo.instance.Id));
            }

            if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2 ||
                Main.MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 ||
                Main.MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 ||
                Main.MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5 
                )
            {
                EngAndroidSDKManager.GetInstance().payCallback = this.PayComplete;
                EngAndroidSDKManager.GetInstance().QueryInventory();
            }
        }

        /// <summary>
        /// Separator for the stored order and amount lists; Split with RemoveEmptyEntries turns an
        /// empty stored string into no entries.
        /// </summary>
        char[] spl = new char[] { '#' };

        /// <summary>
        /// Gos to pay.
        /// </summary>
        /// <param name="amount">Amount.</param>
        /// <param name="money">Money.</param>
        /// <param name="productNum">Product number.</param>
        /// <param name="productName">Product name.</param>
        public void GoToPay(int amount, int money, String productNum, String productName, bool IsYueka = false)
        {
            if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2 ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5 ||
                AppStart.SDKType == GameConst.SDK_HS_ENG ||
                AppStart.SDKType == GameConst.SDK_HSOBB_ENG ||
                AppStart.SDKType == GameConst.SDK_TCL_ENG ||
                AppStart.SDKType == GameConst.SDK_APUS_ENG ||
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD )
            {
                Singleton<com.game.module.PaySelect.PaySelectView>.Instance.OpenView(delegate ()
                {
                    GoToPay1(amount, money, productNum, productName, IsYueka);
                });
            }
            else
            {
                GoToPay1(amount, money, productNum, productName, IsYueka);
            }
        }
        /// <summary>
        /// 为避免不同平台版本问题，在SDKPayData类中存储的的月卡剩余天数信息，用反射方式进行设置
        /// </summary>
        private void ReflectSetValue(SDKPayData payData, string fieldname, string fieldvalue)
        {
            var aType = payData.GetType();
            var field = aType.GetField(fieldname, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(payData, fieldvalue);
            }

        }

        /// <summary>
        /// Builds the SDK order from player and server data and sends it. Android and iPhone each
        /// fill their own fields. Any other platform, or RunMode 0, shows an error instead.
        /// </summary>
        public void GoToPay1(int amount, int money, String productNum, String productName, bool IsYueka)
        {

            if (AppStart.RunMode == 0)
            {
                com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("PayView_1900"));
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                SDKPayData payData = new SDKPayData();
                payData.amount = money;
                payData.serverId = MeVo.instance.serverId.ToString();
                payData.serverName = Singleton<login.LoginMode>.Instance.serverName;
                // Product id comes from MallMode by price, so the SDK product is chosen by money,
                // not by the SysPay id.
                payData.productId = Singleton<MallMode>.Instance.GetGoodsCode(money);
                payData.zoneId = MeVo.instance.qqZoneId.ToString();
                payData.roleId = MeVo.instance.Id.ToString();
                payData.roleLevel = MeVo.instance.Level.ToString();
                payData.roleName = MeVo.instance.Name;
                // For SDK_91WAN a money value of 25 overrides the product number with "250".
                if (Main.MySDKManager.SDKType == GameConst.SDK_91WAN && money == 25)
                {
                    productNum = "250";
                }
                payData.productNum = productNum;
                payData.productName = productName;
                payData.extInfo = Singleton<login.LoginMode>.Instance.PayExtentInfo;
                payData.extInfo2 = MeVo.instance.accountName;
                payData.payMode = (int)MallMainView.currSelectPayMode;
                payData.sandboxMode = GameConfig.SandboxPayMode; 
                if (GameConst.IsIdPlayTw())
                {
                    // For IdPlayTw builds extInfo3 is "1" at level 30 and above, and extInfo2 is
                    // replaced with "false".
                    payData.extInfo3 = MeVo.instance.Level >= 30 ? "1" : "0";
                    payData.extInfo2 = "false";
                }
				ReflectSetValue(payData, "mouthCardLeftDay", Singleton<MallMode>.Instance.mouthCardLeftDay.ToString());
                ReflectSetValue(payData, "channel", PayChannel);
                if (GameConst.IsEngMob())
                {
                    payData.extInfo = "USD";
                }
                Main.MySDKManager.payCallback = PayComplete;
                // These SDK types go through MallMode.ApplyPayOrderInfo rather than calling SDKPay
                // directly.
                if (Main.MySDKManager.SDKType == SDKChannelConstants.SDK_JINGLI ||
                    Main.MySDKManager.SDKType == SDKChannelConstants.SDK_VIVO  || Main.MySDKManager.SDKType == GameConst.SDK_TSZN_VIVO)
                {
                    Singleton<MallMode>.Instance.ApplyPayOrderInfo(payData);
                }
                else
                {
                    Main.MySDKManager.SDKPay(payData);
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The iPhone path sets no channel field, and only SDK_ENGLISH_MOB gets the USD
                // currency tag.
                SDKPayData payData = new SDKPayData();
                payData.amount = money;
                payData.productNum = productNum;
                payData.productName = productName;
                payData.productId = Singleton<MallMode>.Instance.GetGoodsCode(money);
                payData.serverId = MeVo.instance.serverId.ToString();
                payData.serverName = Singleton<login.LoginMode>.Instance.serverName;
                payData.zoneId = MeVo.instance.qqZoneId.ToString();
                payData.roleId = MeVo.instance.Id.ToString();
                payData.roleLevel = MeVo.instance.Level.ToString();
                payData.roleName = MeVo.instance.Name;
                payData.extInfo = Singleton<login.LoginMode>.Instance.PayExtentInfo;
                payData.extInfo2 = MeVo.instance.accountName;
                payData.payMode = (int)MallMainView.currSelectPayMode;
                payData.sandboxMode = GameConfig.SandboxPayMode; 
                if (GameConst.IsIdPlayTw())
                {
                    payData.extInfo3 = MeVo.instance.Level >= 30 ? "1" : "0";
                    payData.extInfo2 = "false";
                }
                ReflectSetValue(payData, "mouthCardLeftDay", Singleton<MallMode>.Instance.mouthCardLeftDay.ToString());
                if (Main.MySDKManager.SDKType == SDKChannelConstants.SDK_ENGLISH_MOB)
                {
                    payData.extInfo = "USD";
                }
                Main.MySDKManager.payCallback = PayComplete;//设置统一的回调函数
                Main.MySDKManager.SDKPay(payData);
            }
            else
            {
                com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("PayView_2200"));
                return;
            }
        }

        #endregion
    }
}
