/*
 * Runs the mount feeding screen: the player picks feed goods of one quality tier from the bag,
 * sees a preview of the level and experience they would give, and sends the picks to the server.
 * Opening loads every owned good with feed experience and reads the mount's level and experience
 * into MountMode, and the later predictions read those values. Each tab click filters the goods by
 * tier and fills a grid of cloned cells, each named after its own index. Cell clicks, the
 * select-all button and the held minus button all edit listFeeds and currentExpSum, then rebuild
 * the preview. When MountMode reports a finished feed, the goods, mount info and grid are
 * refreshed and the selection is cleared.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;
using com.game.vo;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Mount
{
    /// <summary>
    /// 坐骑喂食界面
    /// </summary>
    public class MountFeedView : BaseView<MountFeedView>
    {
        // 坐骑专用经验道具
        private const uint MountExpItemId1 = 100067;
        /// <summary>
        /// Goods ids that getListFeedsToColor moves to the front of the tier list.
        /// </summary>
        private const uint MountExpItemId2 = 100068;
        private const uint MountExpItemId3 = 100069;

        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject item;
        private GameObject gou_num;
        private Button btn_selected;
        private Button btn_feed;
        private Button btn_tenNum;
        private UILabel lbl_mountLvl;
        private UILabel lbl_exp;
        private UILabel lbl_btnSelected;        // btn_selected上的文本
        private UISlider exp_slider;
        /// <summary>
        /// Set by OpenView(uint) before the base open, so HandleAfterOpenView can look the mount
        /// up.
        /// </summary>
        private uint MountId;                   // 坐骑ID
        /// <summary>
        /// Level predicted by the latest mabeGetExpAndLvl call; btn_feedOnClick refuses to send
        /// when it is above the player level.
        /// </summary>
        private uint upLvl;

        /// <summary>
        /// Flips the select-all button between selecting the first grid row and clearing
        /// everything.
        /// </summary>
        private bool isSelected;
        /// <summary>
        /// Running total of experience from the current picks, compared in getSelectedList against
        /// getNeedExp so picks stop once the player-level cap is reached.
        /// </summary>
        private uint currentExpSum;
        private bool isPress;
        /// <summary>
        /// Cell whose minus button is held; autoChangeNum decrements it.
        /// </summary>
        private ItemContainer autoIc;

        /// <summary>
        /// Remaining count for the cell being decremented; reloaded from listFeeds whenever the
        /// decremented cell differs from icOld.
        /// </summary>
        private int jianNum;
        /// <summary>
        /// Last cell changed by the minus button; setting it to null makes the next decrement
        /// reload jianNum.
        /// </summary>
        private ItemContainer icOld;


        /// <summary>
        /// Picked goods with their chosen counts, keyed by grid cell index; getListPkeyValue turns
        /// them into the request payload.
        /// </summary>
        private List<FeedSelectedVo> listFeeds = new List<FeedSelectedVo>();
        private List<PCustomDataType.PGoods> listCanFeeds = new List<PCustomDataType.PGoods>();     // 可以喂食的材料
        private List<FeedCurrentVo> listCurrentCanFeed = new List<FeedCurrentVo>();                 // 当前界面选择且可用的Feed
        /// <summary>
        /// Number of grid cells shown for the current tab, recomputed in showItemInfo.
        /// </summary>
        private int count = 24;
        /// <summary>
        /// Pool of cloned cells; it only grows, and cells past count are hidden instead of
        /// destroyed.
        /// </summary>
        private List<ItemContainer> icList = new List<ItemContainer>();
        /// <summary>
        /// 材料等级类型
        /// </summary>
        private byte selectedType = 1;
        /// <summary>
        /// Full owned count of the held good, used as the right side of the "picked/owned" label;
        /// -1 means nothing is held.
        /// </summary>
        private int autoNum = -1;               // 自动变化的时候  最大的点击钱个数值

        /// <summary>
        /// 隶属坐骑页面
        /// </summary>
        public MountFeedView() 
        {
        }
       
        #region 基类方法
        public override string url
        {
            get { return "UI/Mount/MountFeedView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject click)
            {
                CloseView();
            };

            scrollView = FindInChild<UIScrollView>("main/ScrollView");
            grid = FindInChild<UIGrid>("main/ScrollView/Grid");
            item = FindChild("main/ScrollView/Grid/item");
            // The template gets its ItemContainer here so every clone made in showItemInfo already
            // carries one; the template itself stays hidden.
            NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            item.SetActive(false);

            gou_num = FindChild("main/bottom/gou");
           

            // The five tier tabs are renamed "1" to "5" so showItemInfo can parse the clicked
            // tab's name straight into selectedType.
            for (int i = 0; i < 5; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("tab/ckb" + i);
                toggle.onStateChange += showItemInfo;
                toggle.name = (i + 1).ToString();
            }

            btn_selected = FindInChild<Button>("main/bottom/btn_selected");
            btn_selected.onClick = btn_selectedOnclick;
            lbl_btnSelected = FindInChild<UILabel>("main/bottom/btn_selected/label");
            lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_100");

            btn_feed = FindInChild<Button>("main/bottom/btn_feed");
            btn_feed.onClick = btn_feedOnClick;

            btn_tenNum = FindInChild<Button>("main/bottom/kuan");
            btn_tenNum.onClick = btn_tenNumClick;
            FindInChild<UILabel>("main/bottom/lbl_num").text = LanguageManager.GetWord("MountFeedView_200");

            lbl_mountLvl = FindInChild<UILabel>("main/top/lbl_lvl");
            exp_slider = FindInChild<UISlider>("main/top/slider");
            lbl_exp = FindInChild<UILabel>("main/top/slider/hh");
        }

        protected override void HandleAfterOpenView()
        {
            getFeedList();
            // getPMount also copies this mount's level and experience into MountMode.MountLvl and
            // MountExp, which getNeedExp, getLvlAndExp and the click checks read later.
            PCustomDataType.PMount pm = Singleton<MountMode>.Instance.getPMount(MountId);
            updateMountInfo(pm.lvl, pm.exp);
        }
        protected override void HandleBeforeCloseView()
        {
            resetData();
        }

        #endregion

        #region 外部调用方法

        public void OpenView(uint id)
        {
            MountId = id;
            base.OpenView();
        }

        #endregion

        #region 事件

        public override void RegisterUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case MountMode.UPDATE_MOUNTFEED:
                    {
                        // The owned list is rebuilt before updateGoodsList because that method
                        // filters listCanFeeds by tier; resetData comes last so the old picks are
                        // dropped after the cells return to unpicked.
                        updateListCanFeeds();
                        updateMountInfo();
                        updateGoodsList();
                        resetData();
                         break;
                    }
                default:
                    break;
            }
        }

        private void btn_tenNumClick(GameObject go)
        {
        }

        /// <summary>
        /// 喂食
        /// </summary>
        /// <param name="go"></param>
        private void btn_feedOnClick(GameObject go)
        {
            // Nothing picked: a message is shown and no request is sent.
            if (listFeeds.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (upLvl > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_400"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Sends the mount id with one goods id and count pair for each pick, in pick order.
            Singleton<MountControl>.Instance.request66_4(MountId, getListPkeyValue());
        }

        /// <summary>
        /// 一键选择
        /// </summary>
        /// <param name="go"></param>
        private void btn_selectedOnclick(GameObject go)
        {
            int currentCanFeedLength = listCurrentCanFeed.Count;        //  当前界面可被选择的材料的数量（是否超出当前背包数量）
            // Returns early when the tab has no goods or the mount level already reaches the
            // player level; the check shows its own message.
            if (currentCanFeedLength < 1 || checkMountIsNotCanUp(Singleton<MountMode>.Instance.MountLvl))
            {
                return;
            }
            // Select-all only covers the first seven cells, which getSelectedList fills in order
            // until the experience cap is reached.
            int GridCount = 7;
            if (!isSelected)
            {
                resetData();
                for (int i = 0; i < GridCount; i++)
                {
                    if (currentCanFeedLength > i)
                    {
                        // Cell names are their pool indexes, so index equals i here.
                        int index = int.Parse(icList[i].gameObject.name);
                        uint selectedNum = getSelectedList(index, true);        //  获取选择的数量（选择后的数量）
                        // getSelectedList returns 0 when no unit fits under the cap, so that cell
                        // is shown as unpicked.
                        bool isOk = selectedNum == 0;//最多可选择数量
                        icList[i].FindInChild<UILabel>("num").text = (isOk ? 0 : selectedNum )+ "/" + listCurrentCanFeed[index].pGoods.count;
                        showItemSelectedActive(icList[i].gameObject, !isOk);
                    }
                    else
                    {
                        showItemSelectedActive(icList[i].gameObject, false);
                    }
                }
                isSelected = true;
                lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_500");
            }
            else
            {
                // The bound is the larger of the tab size and seven, but the loop breaks at the
                // first index past the tab size.
                for (int i = 0; i < (currentCanFeedLength > GridCount ? currentCanFeedLength : GridCount); i++)
                {
                    if (currentCanFeedLength > i)
                    {
                        showItemSelectedActive(icList[i].gameObject, false);
                        icList[i].FindInChild<UILabel>("num").text = 0 + "/" + listCurrentCanFeed[i].pGoods.count;
                    }
                    else
                    {
                        break;
                    }
                }
                resetData();
            }

            // Recomputes the preview from whatever picks remain, so clearing shows the current
            // level and experience again.
            mabeGetExpAndLvl(getListPkeyValue());
        }

        /// <summary>
        /// 显示道具是否已被选中状态UI
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isActive"></param>
        private void showItemSelectedActive(GameObject obj, bool isActive)
        {
            NGUITools.FindChild(obj, "yes").SetActive(isActive);
            NGUITools.FindChild(obj, "jian").SetActive(isActive);
        }

        /// <summary>
        /// 点击格子中道具
        /// </summary>
        /// <param name="go"></param>
        private void btn_ItemClick(GameObject go)
        {
            // Mount already at the player level: the message is shown and the click is ignored.
            if (checkMountIsNotCanUp(Singleton<MountMode>.Instance.MountLvl))
            {
                return;
            }


            // Forces the next minus press to reload its count from listFeeds.
            icOld = null;
            GameObject gou = NGUITools.FindChild(go, "yes");
            bool isActive = gou.activeSelf;
            int index = int.Parse(go.name);
            // A picked cell is unpicked (false), an unpicked one is picked (true); the result
            // drives the count label.
            uint selectedNum = getSelectedList(index, !isActive);//当前选中的数量
            if (isActive)
            {
                NGUITools.FindChild(go, "jian").SetActive(!isActive);
                gou.SetActive(!isActive);
            }
            else
            {
                isActive = (selectedNum == 0);
                NGUITools.FindChild(go, "jian").SetActive(!isActive);
                gou.SetActive(!isActive);
                if (isActive)
                {
                    // Passing the player's own level always makes the check true, so this call
                    // only shows the cap message.
                    checkMountIsNotCanUp(Convert.ToUInt32(MeVo.instance.Level));
                }
            }
            NGUITools.FindInChild<UILabel>(go, "num").text = (isActive ? 0 : selectedNum) + "/" + listCurrentCanFeed[index].pGoods.count;
            mabeGetExpAndLvl(getListPkeyValue());
        }

        /// <summary>
        /// 选中或取消道具，返回选中的数量
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isOk"></param>
        private uint getSelectedList(int index, bool isOk)
        {
            // For a pick the result is how many units were taken; for an unpick it is set inside
            // the loop below.
            uint selectedNum = 0;
            PCustomDataType.PGoods pGoods = listCurrentCanFeed[index].pGoods;       //  拿到消耗品
            PCustomDataType.PKeyValue PKeyValue = new PCustomDataType.PKeyValue();
            PKeyValue.key = pGoods.goodsId;                                         //  goodsId
            PKeyValue.val = pGoods.count;                                           //  count
            selectedNum = PKeyValue.val;                                            //  selectedNum
            FeedSelectedVo feed = new FeedSelectedVo(index, PKeyValue);
            SysItemVo SysItemVo = BaseDataMgr.instance.getGoodsVo(PKeyValue.key);   //  拿到道具配置

            if (isOk)
            {
                if (!listIsContains(feed))
                {
                    uint exp = Convert.ToUInt32(SysItemVo.feed_exp) * PKeyValue.val;
                    int needExp = getNeedExp();
                    // The whole stack would pass the experience still needed to reach the player
                    // level, so units are counted one at a time instead. Example: feed_exp 50,
                    // stack 5, needExp 120, currentExpSum 0: 250 > 120; after one unit 50, after
                    // two 100, the third gives 150 > 120 and is taken back, so 2 units and 100
                    // experience are kept. The loop runs i from 1 to stack minus one, so it never
                    // takes the whole stack.
                    if (needExp < currentExpSum + exp)
                    {
                        exp = 0;
                        selectedNum = 0;
                        for (uint i = 1; i < PKeyValue.val; i++)
                        {
                            exp += Convert.ToUInt32(SysItemVo.feed_exp);
                            if (needExp < currentExpSum + exp)
                            {
                                exp -= Convert.ToUInt32(SysItemVo.feed_exp);
                                break;
                            }
                            selectedNum = i;
                        }
                        PKeyValue.val = selectedNum;
                    }
                    currentExpSum += exp;
                    // A pick of zero units is not stored, and the caller shows the cell as
                    // unpicked.
                    if (selectedNum != 0)
                    {
                        listFeeds.Add(feed);
                    }
                }
                else
                {
                    // The cell is already stored: its count is reset to the full stack and that
                    // stack's experience is added to the running total.
                    for (int i = 0; i < listFeeds.Count; i++)
                    {
                        if (listFeeds[i].key == (int)PKeyValue.key)
                        {
                            uint exp = Convert.ToUInt32(SysItemVo.feed_exp) * PKeyValue.val;
                            currentExpSum += exp;
                            listFeeds[i].PKeyValue.val = PKeyValue.val;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (listIsContains(feed))
                {
                    for (int i = 0; i < listFeeds.Count; i++)
                    {
                        if (listFeeds[i].key == index)
                        {
                            int exp = (int)SysItemVo.feed_exp * (int)listFeeds[i].PKeyValue.val;
                            // The running total is unsigned, so it is set to 0 instead of
                            // subtracting when either side is not positive.
                            if (exp > 0 && currentExpSum > 0)
                            {
                                currentExpSum -= Convert.ToUInt32(exp);
                            }
                            else
                            {
                                currentExpSum = 0;
                            }
                            selectedNum = Convert.ToUInt32(i) + 1;
                            listFeeds.Remove(listFeeds[i]);
                            break;
                        }
                    }
                }
            }
            return selectedNum;
        }

        /// <summary>
        /// 判断list列表中是否包含该项
        /// </summary>
        /// <param name="feed"></param>
        private bool listIsContains(FeedSelectedVo feed)
        {
            // Matches only on the cell index key, not on goods id or count.
            foreach (FeedSelectedVo vo in listFeeds)
            {
                if (vo.key == feed.key)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// toggle状态改变时
        /// </summary>
        /// <param name="state"></param>
        private void showItemInfo(bool state)
        {
            if (state)
            {
                // Changing tabs drops all picks and shows the unfed mount before the grid is
                // rebuilt.
                resetData();
                mabeGetExpAndLvl(getListPkeyValue());
                selectedType = byte.Parse(UIToggle.current.name);
                listCurrentCanFeed = getListFeedsToColor(selectedType);
                // Rounded up to whole rows and at least four rows. Example: 10 goods with
                // maxPerLine 7 gives 10 + 4 = 14, below 28, so 28 cells.
                count = listCurrentCanFeed.Count;
                if (count % grid.maxPerLine != 0)
                {
                    count = count + (grid.maxPerLine - count % grid.maxPerLine);
                }
                if (count < grid.maxPerLine * 4)
                {
                    count = grid.maxPerLine * 4;
                }
                while (icList.Count < count)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, item);

                    // Zero-padded pool index, parsed back by every click handler to find the
                    // cell's entry in listCurrentCanFeed.
                    go.name = string.Format("{0:D4}", icList.Count);
                    go.transform.localScale = new Vector3((float)0.82, (float)0.82, (float)1);
                    ItemContainer ic = go.GetComponent<ItemContainer>();
                    ic.setTipsActive(false);
                    icList.Add(ic);
                }
                updateGoodsList();
            }
        }

        /// <summary>
        /// 更新材料列表
        /// </summary>
        private void updateGoodsList()
        {
            // Rebuilt here too because the feed update calls this method without going through
            // showItemInfo.
            listCurrentCanFeed = getListFeedsToColor(selectedType);

            ItemContainer ic;
            PCustomDataType.PGoods pGoods;
            int i = 0;
            int len = icList.Count;
            for (; i < len; i++)
            {
                ic = icList[i];


                // Every cell starts unpicked, with the minus button and count background hidden;
                // only cells holding goods get the background back.
                GameObject gou = NGUITools.FindChild(ic.gameObject, "yes");
                gou.SetActive(false);
                Button btnJian = ic.FindInChild<Button>("jian");
                btnJian.SetActive(false);

                GameObject numBg = NGUITools.FindChild(icList[i].gameObject, "numBg");
                numBg.SetActive(false);
                // Cells past the row-rounded count are hidden, cells past the goods list are empty
                // placeholders with no click handler, and the rest show a good with a "0/owned"
                // label.
                if (i >= count)
                {
                    ic.SetActive(false);
                }
                else if (i >= listCurrentCanFeed.Count)
                {
                    ic.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    ic.buttonType = Button.ButtonType.OnlyShow;
                    ic.setItemCount(0, true, false);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                }
                else
                {
                    pGoods = listCurrentCanFeed[i].pGoods;
                    ic.SetActive(true);
                    numBg.SetActive(true);
                    ic.setGoods(pGoods.goodsId, 0, true);
                    ic.setItemCount(pGoods.count, true, false);
                    ic.FindInChild<UILabel>("num").text = 0 + "/" + pGoods.count;
                    ic.updateGoodsSprite();
                    ic.buttonType = Button.ButtonType.NeedSubMenu;
                    ic.onClick = btn_ItemClick;
                    // Only cells with goods get the minus-button handler.
                    btnJian.onPress = JianOnPress;
                }
            }
            // The scroll view is reset before the grid is laid out again, so a shorter list starts
            // at the top.
            scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// 取得喂食列表
        /// </summary>
        private void getFeedList()
        {
            // Keeps only bag goods with feed experience above zero; updateListCanFeeds repeats
            // this after a feed.
            listCanFeeds.Clear();
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.goodsList;
            foreach (PCustomDataType.PGoods pGoods in goodsList)
            {
                if (goodsIsFeed(pGoods))
                {
                    listCanFeeds.Add(pGoods);
                }
            }
        }

        /// <summary>
        /// 此材料是否可以喂食
        /// </summary>
        /// <param name="goods"></param>
        private bool goodsIsFeed(PCustomDataType.PGoods goods)
        {
            SysItemVo gv = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
            if (gv.feed_exp > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 得到指定品质的材料
        /// </summary>
        /// <param name="color"></param>
        private List<FeedCurrentVo> getListFeedsToColor(byte color)
        {
            // Keys are positions within this tier's list, which match the grid cell indexes.
            List<FeedCurrentVo> list = new List<FeedCurrentVo>();
            int index = 0;
            for (int i = 0; i < listCanFeeds.Count; i++)
            {
                SysItemVo gv = BaseDataMgr.instance.getGoodsVo(listCanFeeds[i].goodsId);
                if (gv.color == color)
                {
                    FeedCurrentVo vo = new FeedCurrentVo(index, listCanFeeds[i]);
                    list.Add(vo);
                    index++;
                }
            }

            // 坐骑专用经验道具排在最前
            for (int i = 0; i < list.Count; i++)
            {
                // At most one swap is made: the accepted entry goes to slot 0 with key 0, and the
                // former first entry takes its slot and key.
                if (i != 0 && list[i].pGoods.goodsId == MountExpItemId1 || list[i].pGoods.goodsId == MountExpItemId2 || list[i].pGoods.goodsId == MountExpItemId3)
                {
                    PCustomDataType.PGoods tmpGoods = list[0].pGoods;
                    FeedCurrentVo vo = new FeedCurrentVo(list[i].key, tmpGoods);
                    list[0] = new FeedCurrentVo(0, list[i].pGoods);
                    list[i] = vo;
                    break;
                }
            }
            return list;
        }

        /// <summary>
        /// 更新材料列表
        /// </summary>
        private void updateListCanFeeds()
        {
            listCanFeeds.Clear();
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.goodsList;
            foreach (PCustomDataType.PGoods pGoods in goodsList)
            {
                if (goodsIsFeed(pGoods))
                {
                    listCanFeeds.Add(pGoods);
                }
            }
        }

        /// <summary>
        /// 刷新坐骑信息
        /// </summary>
        private void updateMountInfo()
        {
            uint lvl = Singleton<MountMode>.Instance.MountLvl;
            uint exp = Singleton<MountMode>.Instance.MountExp;
            updateMountInfo(lvl, exp);
        }

        /// <summary>
        /// 刷新坐骑信息
        /// </summary>
        private void updateMountInfo(uint lvl, uint exp)
        {
            lbl_mountLvl.text = "Lv." + lvl.ToString();
            SysMountGrow sm = BaseDataMgr.instance.GetDataById<SysMountGrow>(lvl);
            if (sm != null)
            {
                // Bar fraction is experience over this level's requirement; with no table row for
                // the level the bar is shown full with the bare number.
                exp_slider.value = exp / float.Parse(sm.exp.ToString());
                lbl_exp.text = exp + "/" + sm.exp.ToString();
            }
            else
            {
                exp_slider.value = 1;
                lbl_exp.text = exp.ToString();
            }
        }

        /// <summary>
        /// 喂食可能升阶
        /// </summary>
        /// <param name="list"></param>
        private void mabeGetExpAndLvl(List<PCustomDataType.PKeyValue> list)
        {
            // Sums feed_exp times count over all picks. Example: 3 units at 40 plus 2 units at 100
            // gives 320, then getLvlAndExp turns that into the predicted level.
            uint exp = 0;
            for (int i = 0; i < list.Count; i++)
            {
                SysItemVo gv = BaseDataMgr.instance.getGoodsVo(list[i].key);
                exp += Convert.ToUInt32(gv.feed_exp) * list[i].val;
            }
            uint lvl;
            uint exp1;
            getLvlAndExp(exp, out lvl, out exp1);
            updateMountInfo(lvl, exp1);
            upLvl = lvl;
        }

        /// <summary>
        /// 获取道具总共加成
        /// </summary>
        /// <param name="expSum"></param>
        private void getLvlAndExp(uint expSum, out uint outLvl, out uint outExp)
        {
            // Starts from MountMode's level and experience, set by getPMount or the last feed.
            uint MountLvl = Singleton<MountMode>.Instance.MountLvl;
            uint MountExp = Singleton<MountMode>.Instance.MountExp;
            bool go = false;
            do
            {
                SysMountGrow sm = BaseDataMgr.instance.GetDataById<SysMountGrow>(MountLvl);
                if (sm == null)
                {
                    break;
                }
                // Exceeding the level's requirement moves up a level with the remainder carried in
                // MountExp; expSum is cleared so later rounds only check the carried amount.
                // Example: level 2 at 80 of 100 plus 50 gives 130 > 100, so level 3 with 30, then
                // the loop checks 30 against level 3. The loop stops when the table has no row for
                // the level.
                if (MountExp + expSum > sm.exp)
                {
                    MountLvl += 1;
                    MountExp = MountExp + expSum - Convert.ToUInt32(sm.exp);
                    go = true;
                    expSum = 0;
                }
                else
                {
                    MountExp += expSum;
                    go = false;
                }
            } while (go);
            outLvl = MountLvl;
            outExp = MountExp;
        }

        /// <summary>
        /// 获取达到最大阶所需的经验
        /// </summary>
        private int getNeedExp()
        {
            // Adds the requirement of every level from the mount's level up to and including the
            // player level, then subtracts the experience already held. Example: mount level 3
            // with 20 experience, player level 4, requirements 100 and 150: 250 - 20 = 230.
            uint MountLvl = Singleton<MountMode>.Instance.MountLvl;
            int MountExp = Convert.ToInt32(Singleton<MountMode>.Instance.MountExp);
            int expSum = 0;
            int lvlSum = 0;
            while (MountLvl <= MeVo.instance.Level)
            {
                SysMountGrow sm = BaseDataMgr.instance.GetDataById<SysMountGrow>(MountLvl);
                if (sm == null)
                {
                    break;
                }
                expSum += sm.exp;
                MountLvl += 1;
                lvlSum++;
            }
            return expSum - MountExp;
        }

        /// <summary>
        /// 减小可喂数量
        /// </summary>
        /// <param name="go"></param>
        /// <param name="press"></param>
        private void JianOnPress(GameObject go, bool press)
        {
            int index = -1;
            // The minus button sits under the cell, so the parent ItemContainer's name gives the
            // cell index.
            index = int.Parse(go.GetComponentInParent<ItemContainer>().name);
            isPress = press;
            if (press)
            {
                PCustomDataType.PGoods pGoods = listCurrentCanFeed[index].pGoods;
                autoIc = icList[index];
                autoNum = (int)pGoods.count;
                // The first decrement comes 0.3 s after the press; a tap shorter than that still
                // decrements once when the timer fires, and no repeat is scheduled because isPress
                // is false by then.
                vp_Timer.In(0.3f, new vp_Timer.Callback(autoChangeNum));
            }
        }

        /// <summary>
        /// 自动变化数量
        /// </summary>
        private void autoChangeNum()
        {
            if (autoNum != -1)
            {
                changeItemNum(autoIc, autoNum);
            }
            mabeGetExpAndLvl(getListPkeyValue());
        }

        /// <summary>
        /// 减小可喂数量
        /// </summary>
        /// <param name="ic"></param>
        /// <param name="num"></param>
        private void changeItemNum(ItemContainer ic, int num)
        {
            // Cells without a stored pick are ignored.
            int index = getListFeedsIndex(int.Parse(ic.name));
            if (index == -1)
            {
                return;
            }
            SysItemVo gv = BaseDataMgr.instance.getGoodsVo(listFeeds[index].PKeyValue.key);
            if (ic != icOld)
            {
                jianNum = (int)listFeeds[index].PKeyValue.val;
            }
            // Counts above one drop by one; at one the pick is removed, the cell shown unpicked
            // and the repeat stopped.
            if (jianNum > 1)
            {
                jianNum--;
                ic.FindInChild<UILabel>("num").text = jianNum + "/" + num;
                listFeeds[index].PKeyValue.val = Convert.ToUInt32(jianNum);
            }
            else
            {
                isPress = false;
                if (listIsContains(listFeeds[index]))
                {
                    listFeeds.Remove(listFeeds[index]);
                }
                ic.FindInChild<Button>("jian").SetHighLightState(isPress);

                showItemSelectedActive(icList[int.Parse(ic.name)].gameObject, false);
                ic.FindInChild<UILabel>("num").text = 0 + "/" + num;
            }
            // Takes one unit's experience off the running total so later picks see the freed room
            // under the cap.
            currentExpSum -= Convert.ToUInt32(gv.feed_exp);
            vp_Timer.CancelAll("autoChangeNum");
            icOld = ic;
            // While still held, another decrement follows every 0.2 s.
            if (isPress)
            {
                vp_Timer.In(0.2f, new vp_Timer.Callback(autoChangeNum));
            }
        }

        /// <summary>
        /// 查询Index对应的Feed是否存在
        /// </summary>
        /// <param name="index"></param>
        private int getListFeedsIndex(int index)
        {
            for (int i = 0; i < listFeeds.Count; i++)
            {
                if (index == listFeeds[i].key)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        private void resetData()
        {
            // Only the selection state is cleared; callers reset the cell visuals themselves.
            icOld = null;
            isSelected = false;
            lbl_btnSelected.text = LanguageManager.GetWord("MountFeedView_600");
            listFeeds.Clear();
            currentExpSum = 0;
        }

        /// <summary>
        /// 检查坐骑是否可以升级
        /// </summary>
        /// <param name="mountLvl"></param>
        /// <returns></returns>
        private bool checkMountIsNotCanUp(uint mountLvl)
        {
            // A mount level at or above the player level counts as blocked and shows the message.
            if (mountLvl >= MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("MountFeedView_700"), MessageManager.ShowType.NORMAL);
                return true;
            }
            return false;
        }

        private List<PCustomDataType.PKeyValue> getListPkeyValue()
        {
            List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
            foreach (FeedSelectedVo vo in listFeeds)
            {
                list.Add(vo.PKeyValue);
            }
            return list;
        }
        #endregion
    }

    /// <summary>
    /// One pick; key is the grid cell index and PKeyValue holds goods id and chosen count.
    /// </summary>
    public class FeedSelectedVo
    {
        public int key;             //  位置索引值
        public PCustomDataType.PKeyValue PKeyValue;

        public FeedSelectedVo()
        {

        }

        public FeedSelectedVo(int key, PCustomDataType.PKeyValue value)
        {
            this.key = key;
            this.PKeyValue = value;
        }
    }

    /// <summary>
    /// One good of the current tier; key is its position in that tier's list and grid.
    /// </summary>
    public class FeedCurrentVo
    {
        public int key;             //  位置索引值
        public PCustomDataType.PGoods pGoods;

        public FeedCurrentVo()
        {

        }

        public FeedCurrentVo(int key, PCustomDataType.PGoods pgoods)
        {
            this.key = key;
            this.pGoods = pgoods;
        }
    }
}
