/*
 * Shows one equipment item for a trump, found by petId, and the slot equipPos: the left panel
 * shows the item, and the right panel helps the player get it. The right panel keeps a stack of
 * items in equipList, with the needed count for each in equipNeedCountList. The top of the stack
 * shows either its recipe ingredients ("hc") or the copies that drop it ("fb"), and the top row
 * shows the last four entries for stepping back. OpenView subscribes DataUpdated to GoodsMode,
 * MeVo and CopyMode, so combining, buying or copy changes redraw the panels; Close removes these
 * subscriptions. Init must run before OpenView, and OpenView must set petId and equipPos before
 * SetEquipInfo reads them.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Sits on ViewLayer.NoneLayer; the left and right panels move through TweenPlay animations and
    /// are put back to their saved positions on close.
    /// </summary>
    class TrumpEquipView : BaseView<TrumpEquipView>
    {

        private GameObject rightObj;
        private GameObject leftObj;
        private TweenPlay rightPlay;
        private TweenPlay leftPlay;

        /// <summary>
        /// Saved in Init because the tweens move the panels; Close writes these back so the next
        /// opening starts from the same layout.
        /// </summary>
        private Vector3 rightObjStartPos;
        private Vector3 leftObjStartPos;

        private Button leftButton;
        private Button rightButton;
        private Button buyButton;
        private UILabel buyPrice;

        //left
        private ItemContainer leftItem;
        /// <summary>
        /// The item shown on the left. It is null when the data lookup in SetEquipInfo fails, and
        /// then the left button does nothing.
        /// </summary>
        private SysItemVo currentEquip;
        /// <summary>
        /// Runs in step with equipList: entry i is how many of equipList[i] the entry below it
        /// needs, and the root entry is always 1. Every push and pop changes both lists together,
        /// so the last index of each refers to the same item.
        /// </summary>
        private List<uint> equipNeedCountList;


        //right        
        private List<SysItemVo> equipList;
        /// <summary>
        /// Four breadcrumb slots. ShowTop names each slot after its item id, and OnTopEquipClick
        /// parses that name back.
        /// </summary>
        private List<GameObject> topList;
        private UILabel attributeLabel;
        /// <summary>
        /// Three drop-source entries. SetFBInfo appends ",itemId" to their names, and OnFbClick
        /// splits the name on commas.
        /// </summary>
        private List<GameObject> fbList;
        private UIScrollView scrollView;
        private UIGrid grid;
        /// <summary>
        /// Three ingredient slots. SetCombineEquipInfo renames each to "id,count" for
        /// OnCombineEquipClick.
        /// </summary>
        private List<GameObject> hcList;
        private GameObject light;
        /// <summary>
        /// Highlight that ShowTop moves onto the last shown top slot, which is the top of the
        /// stack.
        /// </summary>
        private GameObject chose;



        /// <summary>
        /// Slot index passed to TrumpLogic.CheckEquip and, as a byte, to
        /// TrumpControl.SendEmbedItem.
        /// </summary>
        private int equipPos;
        private uint petId;
        /// <summary>
        /// True while the right panel is shown. DataUpdated uses it to decide whether to redraw
        /// that panel, and the left-side paths use it to avoid opening the panel twice.
        /// </summary>
        private bool rightOpen;

        /// <summary>
        /// One-shot callback: OpenView calls it after the view is filled and then sets it back to
        /// null.
        /// </summary>
        public EventDelegate.Callback AfterOpenPetEquipView = null;

        /// <summary>
        /// The same Button object as leftButton, exposed publicly; the click handler is assigned
        /// through this field.
        /// </summary>
        public Button GuideLeftButton;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Finds the child objects, adds ItemContainer components and wires every click handler,
        /// then hides the right panel until it is needed.
        /// </summary>
        protected override void Init()
        {
            rightOpen = false;
            equipList = new List<SysItemVo>();
            equipNeedCountList = new List<uint>();

            rightObj = NGUITools.FindChild(gameObject, "info/right");
            rightObjStartPos = rightObj.transform.localPosition;
            leftObj = NGUITools.FindChild(gameObject, "info/left");
            leftObjStartPos = leftObj.transform.localPosition;
            rightPlay = NGUITools.FindInChild<TweenPlay>(rightObj, string.Empty);
            leftPlay = NGUITools.FindInChild<TweenPlay>(leftObj, string.Empty);

            // Clicking the background closes the whole view.
            NGUITools.FindInChild<UIWidgetContainer>(gameObject, "background").onClick = OnCloseClick;

            leftButton = NGUITools.FindInChild<Button>(leftObj, "button");
            rightButton = NGUITools.FindInChild<Button>(rightObj, "button");
            buyButton = NGUITools.FindInChild<Button>(rightObj, "buy");
            buyPrice = NGUITools.FindInChild<UILabel>(buyButton.gameObject, "price");
            leftItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(leftObj, "item")).initContainer();
            leftItem.setTipsActive(false);
            // The container is added here because ShowRightObjInfo later reads it with
            // GetComponent and adds none of its own.
            ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(rightObj, "hc/current")).initContainer();
            c.setTipsActive(false);
            GuideLeftButton = leftButton;
            leftButton.label.text = LanguageManager.GetWord ("TrumpEquipView_100");
            GuideLeftButton.onClick = OnLeftButtonClick;
            rightButton.onClick = OnRightButtonClick;
            rightButton.label.text = LanguageManager.GetWord ("TrumpEquipView_200");
            buyButton.onClick = OnBuyClick;

            attributeLabel = NGUITools.FindInChild<UILabel>(leftObj, "labels/property");

            topList = new List<GameObject>();
            GameObject topItem1 = NGUITools.FindChild(rightObj, "top/1");
            GameObject topItem2 = NGUITools.FindChild(rightObj, "top/2");
            GameObject topItem3 = NGUITools.FindChild(rightObj, "top/3");
            GameObject topItem4 = NGUITools.FindChild(rightObj, "top/4");
            // These containers must exist before ShowTop, which fetches them with
            // GetComponent<ItemContainer>.
            NGUITools.AddMissingComponent<ItemContainer>(topItem1).initContainer().setTipsActive(false);
            NGUITools.AddMissingComponent<ItemContainer>(topItem2).initContainer().setTipsActive(false);
            NGUITools.AddMissingComponent<ItemContainer>(topItem3).initContainer().setTipsActive(false);
            NGUITools.AddMissingComponent<ItemContainer>(topItem4).initContainer().setTipsActive(false);
            topList.Add(topItem1);
            topList.Add(topItem2);
            topList.Add(topItem3);
            topList.Add(topItem4);
            chose = NGUITools.FindChild(rightObj, "top/chose");
            // All four slots share one handler, which tells them apart by the GameObject name that
            // ShowTop sets.
            for (int i = 0; i < topList.Count; i++)
            {
                NGUITools.FindInChild<Button>(topList[i], string.Empty).onClick = OnTopEquipClick;
            }

            scrollView = NGUITools.FindInChild<UIScrollView>(rightObj, "fb/ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(rightObj, "fb/ScrollView/Grid");

            fbList = new List<GameObject>();
            fbList.Add(NGUITools.FindChild(rightObj, "fb/ScrollView/Grid/1"));
            fbList.Add(NGUITools.FindChild(rightObj, "fb/ScrollView/Grid/2"));
            fbList.Add(NGUITools.FindChild(rightObj, "fb/ScrollView/Grid/3"));
            // The three entries share OnFbClick, which reads the copy id and item id from the
            // entry's name.
            NGUITools.FindInChild<Button>(fbList[0], string.Empty).onClick = OnFbClick;
            NGUITools.FindInChild<Button>(fbList[1], string.Empty).onClick = OnFbClick;
            NGUITools.FindInChild<Button>(fbList[2], string.Empty).onClick = OnFbClick;

            hcList = new List<GameObject>();
            GameObject hc1 = NGUITools.FindChild(rightObj, "hc/1");
            GameObject hc2 = NGUITools.FindChild(rightObj, "hc/2");
            GameObject hc3 = NGUITools.FindChild(rightObj, "hc/3");
            NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(hc1, "item")).initContainer().setTipsActive(false);
            NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(hc2, "item")).initContainer().setTipsActive(false);
            NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(hc3, "item")).initContainer().setTipsActive(false);
            hcList.Add(hc1);
            hcList.Add(hc2);
            hcList.Add(hc3);
            light = NGUITools.FindChild(rightObj, "hc/light");
            // The three ingredient slots share one handler, which reads the item id and count that
            // SetCombineEquipInfo writes into the name.
            NGUITools.FindInChild<Button>(hcList[0], string.Empty).onClick = OnCombineEquipClick;
            NGUITools.FindInChild<Button>(hcList[1], string.Empty).onClick = OnCombineEquipClick;
            NGUITools.FindInChild<Button>(hcList[2], string.Empty).onClick = OnCombineEquipClick;

            // Hidden at start; OpenRigthPanel shows it and Close hides it again.
            rightObj.SetActive(false);
        }

        /// <summary>
        /// Opens the view for one equipment id at slot pos of the trump with id petId. Each call
        /// adds three DataUpdated subscriptions, which CloseView removes again through Close.
        /// </summary>
        public void OpenView(uint equipId, int pos, uint petId)
        {
            // The base view opens first. petId and equipPos are stored before SetEquipInfo,
            // because SetEquipInfo reads both.
            OpenView();
            this.petId = petId;
            equipPos = pos;
            GoodsMode.Instance.dataUpdated += DataUpdated;
            MeVo.instance.DataUpdated += DataUpdated;
            CopyMode.Instance.dataUpdated += DataUpdated;
            SetEquipInfo(equipId);

            if (AfterOpenPetEquipView != null)
            {
                AfterOpenPetEquipView();
                AfterOpenPetEquipView = null;
            }
        }

        /// <summary>
        /// Dispatches on sender. A pet goods update redraws the left side, and the right side too
        /// when it is open. A combine or quick buy pops the top of the stack. A MeVo change redraws
        /// the right panel, whose cost color depends on gold. A copy change refreshes the drop
        /// sources.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == GoodsMode.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_PET_GOODS)
                {
                    // Depends on currentEquip being set, so this update is only handled after
                    // SetEquipInfo has found the item.
                    SetEquipInfo((uint)currentEquip.id);
                    if (rightOpen == true)
                    {
                        ShowRightObjInfo();
                    }
                }
                else if (code == GoodsMode.Instance.UPDATA_COMBINE || code == GoodsMode.Instance.UPDATE_QUICK_BUY)
                {
                    //合成了物品，最后一个弹出或者购买了物品，最后一个弹出
                    if (equipList.Count > 1)
                    {
                        // The root is never popped (Count > 1). For example, a stack [A, B, C]
                        // becomes [A, B] after C is made or bought, and the panel then shows B
                        // with its counts up to date.
                        equipList.RemoveAt(equipList.Count - 1);
                        equipNeedCountList.RemoveAt(equipNeedCountList.Count - 1);
                        ShowRightObjInfo();
                    }
                }
            }
            if (sender == MeVo.instance)
            {
                if (rightOpen == true)
                {
                    ShowRightObjInfo();
                }
            }
            if (sender == CopyMode.Instance)
            {
                SetFBInfo();
            }
        }

        /// <summary>
        /// Fills the left panel for equipId. The number returned by TrumpLogic.CheckEquip for this
        /// trump and slot picks the level text, its color and the left button caption. Results 3, 4
        /// and 0 also open the right panel.
        /// </summary>
        private void SetEquipInfo(uint equipId)
        {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(equipId);
            currentEquip = vo;
            if (currentEquip != null)
            {
                // Looks up the trump by petId and uses its .pTrump without a null check, so petId
                // must belong to a known trump.
                PTrump pTrump=TrumpMode.Instance.GetTrumpByTrumpId(petId).pTrump;
                leftItem.setGoods(equipId, 0u, true);
                leftItem.updateGoodsSprite();
                NGUITools.FindInChild<UILabel>(leftObj, "labels/name").text = vo.name;
                NGUITools.FindInChild<UILabel>(leftObj, "labels/des").text = vo.desc;
                SetEquipProperty(vo);
                int count = GoodsMode.Instance.getGoodsCountInBag((uint)vo.id);
                UILabel numLabel = NGUITools.FindInChild<UILabel>(leftObj, "labels/numvalue");
                // The bag count is wrapped in one of two NGUI color markups, one for a count of
                // zero and one for any other count.
                numLabel.text = LanguageManager.GetWord ("TrumpEquipView_300") + string.Format(count == 0 ? "[db0d0d]{0}[-]" : "[03cc04]{0}[-]", count.ToString()) + LanguageManager.GetWord ("TrumpEquipView_400");
                // Each branch below writes the same three things for a given result: the level
                // label text, the level label color and the left button caption.
                int result = TrumpLogic.CheckEquip(pTrump,equipPos);
                if (result > 4)
                {
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").text = LanguageManager.GetWord ("TrumpEquipView_500") + vo.lvl;
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_YELLOW;
                    leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_600");
                }
                else if (result == 1)
                {
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").text = LanguageManager.GetWord ("TrumpEquipView_700");
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_YELLOW;
                    leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_800");
                }
                else if (result == 2)
                {
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").text = LanguageManager.GetWord ("TrumpEquipView_900") + vo.lvl;
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_RED;
                    leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_1000");
                }
                else if (result == 3)
                {
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").text = LanguageManager.GetWord ("TrumpEquipView_1100");
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_YELLOW;
                    leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_1200");
                }
                else if (result == 4)
                {
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").text = LanguageManager.GetWord ("TrumpEquipView_1300") + vo.lvl;
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_RED;
                    leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_1400");
                }
                else if (result == 0)
                {
                    int lvl = vo.lvl;
                    NGUITools.FindInChild<UILabel>(leftObj, "labels/level").text = LanguageManager.GetWord("TrumpEquipView_1500") + lvl;
                    // In the result-0 case the level is shown in red when the item's level is
                    // above the trump's level, and in yellow otherwise.
                    if (lvl > pTrump.level)
                    {
                        NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_RED;
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(leftObj, "labels/level").color = ColorConst.FONT_YELLOW;
                    }
                    // A formula longer than two characters is anything other than the empty "[]",
                    // so the item has a recipe and gets a different caption.
                    if (vo.formula.Length > 2)
                    {
                        leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_1600");
                    }
                    else
                    {
                        leftButton.label.text = LanguageManager.GetWord("TrumpEquipView_1700");
                    }
                }

                // The same results that open the right panel in OnLeftButtonClick open it here
                // automatically. The rightOpen check keeps an open stack from being reset.
                if (result == 3 || result == 4 || result == 0)
                {
                    if (rightOpen == false)
                    {
                        OpenRigthPanel();
                    }
                }
            }
        }

        /// <summary>
        /// attr is parsed into a flat int array read two at a time, with one line per pair. For
        /// example, [1,50,2,30] produces two property lines, for (1,50) and (2,30).
        /// </summary>
        private void SetEquipProperty(SysItemVo equipVo)
        {
            attributeLabel.text = string.Empty;
            int[] arr = StringUtils.GetArrayStringToInt(equipVo.attr);
            for (int i = 0; i < arr.Length; i += 2)
            {
                attributeLabel.text += TrumpLogic.GetPropertyDes(arr[i], arr[i + 1]);
                attributeLabel.text += "\n";
            }
        }

        private void OnBuyClick(GameObject go)
        {
            // Buys one unit of the item at the top of the stack. The buy button sits inside the
            // right panel, which is only active once the stack has its root entry.
            SysItemVo vo = equipList[equipList.Count - 1];
            GoodsControl.Instance.RequestQuicklyBuy((uint)vo.id, 1);
        }

        private void OnLeftButtonClick(GameObject obj)
        {
            if (currentEquip != null)
            {
                // CheckEquip is evaluated again at click time, so the action follows the trump's
                // current state and not the state when the view opened.
                PTrump pTrump = TrumpMode.Instance.GetTrumpByTrumpId(petId).pTrump;
                int result = TrumpLogic.CheckEquip(pTrump, equipPos);
                if (result == 1)
                {
                    uint gid = 0u;
                    List<PGoods> equipList = GoodsMode.Instance.GetEquipListInBag();
                    foreach (PGoods vo in equipList)
                    {
                        if (vo.goodsId == currentEquip.id)
                        {
                            gid = vo.id;
                            break;
                        }
                    }
                    // The embed request sends the trump's location, its id and the slot; the view
                    // then closes without waiting for a reply.
                    TrumpControl.Instance.SendEmbedItem(pTrump.location, pTrump.id, (byte)equipPos);
                    CloseView();
                }
                else if (result == 2)
                {
                    // Message followed by the required item level.
                    MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_1800") + currentEquip.lvl,MessageManager.ShowType.NORMAL);
                }
                else if (result == 3 || result == 4 || result == 0)
                {
                    if (rightOpen == false)
                    {
                        OpenRigthPanel();
                    }
                }
                else if (result > 4)
                {
                    // Results above 4 just close the view. Results not handled by any branch do
                    // nothing.
                    CloseView();
                }
            }
        }

        /// <summary>
        /// Resets the stack to just currentEquip with a need of 1, draws it, and then plays both
        /// panel tweens forward.
        /// </summary>
        private void OpenRigthPanel()
        {
            equipList.Clear();
            equipNeedCountList.Clear();
            equipList.Add(currentEquip);
            equipNeedCountList.Add(1);
            rightObj.SetActive(true);
            ShowRightObjInfo();
            rightPlay.PlayForward();
            rightOpen = true;

            leftPlay.PlayForward();
        }

        /// <summary>
        /// Redraws the right panel from the top of the stack. An empty formula "[]" shows the drop
        /// sources; otherwise the formula's id/count pairs fill one to three ingredient slots. The
        /// gold cost and the buy price are shown as well.
        /// </summary>
        private void ShowRightObjInfo()
        {
            ShowTop();
            SysItemVo vo = equipList[equipList.Count - 1];
            if (vo.formula == "[]")
            {
                NGUITools.FindChild(rightObj, "hc").SetActive(false);
                NGUITools.FindChild(rightObj, "fb").SetActive(true);
                rightButton.label.text = LanguageManager.GetWord("TrumpEquipView_1900");
                SetFBInfo();
            }
            else
            {
                // Formula entries come in pairs of (item id, count). For example, "[101,2,102,3]"
                // gives four ints, so slots 0 and 2 show 101 needing 2 and 102 needing 3, and the
                // middle slot is hidden.
                int[] arr = StringUtils.GetArrayStringToInt(vo.formula);
                NGUITools.FindChild(rightObj, "fb").SetActive(false);
                NGUITools.FindChild(rightObj, "hc").SetActive(true);
                ItemContainer c = NGUITools.FindChild(rightObj, "hc/current").GetComponent<ItemContainer>();
                c.setGoods((uint)vo.id, 0u, true);
                c.updateGoodsSprite();
                // 2, 4 and 6 ints mean one, two or three ingredients. Any other length leaves the
                // slots as they were.
                if (arr.Count() == 2)
                {
                    hcList[0].SetActive(false);
                    hcList[2].SetActive(false);
                    hcList[1].SetActive(true);
                    NGUITools.FindChild(rightObj, "hc/xian").SetActive(false);
                    SetCombineEquipInfo(1, arr[0], arr[1]);
                }
                else if (arr.Count() == 4)
                {
                    hcList[0].SetActive(true);
                    hcList[2].SetActive(true);
                    hcList[1].SetActive(false);
                    NGUITools.FindChild(rightObj, "hc/xian").SetActive(true);
                    SetCombineEquipInfo(0, arr[0], arr[1]);
                    SetCombineEquipInfo(2, arr[2], arr[3]);
                }
                else if (arr.Count() == 6)
                {
                    hcList[0].SetActive(true);
                    hcList[2].SetActive(true);
                    hcList[1].SetActive(true);
                    NGUITools.FindChild(rightObj, "hc/xian").SetActive(true);
                    SetCombineEquipInfo(0, arr[0], arr[1]);
                    SetCombineEquipInfo(1, arr[2], arr[3]);
                    SetCombineEquipInfo(2, arr[4], arr[5]);
                }
                int cost = vo.cost;
                NGUITools.FindInChild<UILabel>(rightObj, "hc/costvalue").text = cost.ToString();
                // The cost is shown in red when it is more than the player's current gold, and in
                // yellow otherwise.
                if (cost > MeVo.instance.gold)
                {
                    NGUITools.FindInChild<UILabel>(rightObj, "hc/costvalue").color = ColorConst.FONT_RED;
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(rightObj, "hc/costvalue").color = ColorConst.FONT_YELLOW;
                }
                rightButton.label.text = LanguageManager.GetWord("TrumpEquipView_2000");
            }
            // The buy button is shown in both layouts, priced with the top item's goods_price.
            buyButton.SetActive(true);
            buyPrice.text = vo.goods_price.ToString();
        }

        private void SetFBInfo()
        {
            // The stack is empty until the right panel opens, so a copy update that arrives before
            // then changes nothing.
            if (equipList.Count > 0)
            {
                SysItemVo vo = equipList[equipList.Count - 1];
                // Fills the three drop-source entries for the top item through
                // TrumpLogic.SetFBInfo.
                TrumpLogic.SetFBInfo(fbList, vo.id, NGUITools.FindInChild<UILabel>(rightObj, "fb/tips"), OnFbClick, new List<int> { 2, 3 });
                scrollView.ResetPosition();
                grid.Reposition();
                foreach (GameObject go in fbList)
                {
                    // OnFbClick takes the first comma field as the copy id and the second as the
                    // item id; this appended ",id" supplies the second field.
                    go.name = go.name + "," + vo.id;
                }
                int count = GoodsMode.Instance.getGoodsCountInBag((uint)vo.id);
                // Shown as "in bag/needed", with the needed count taken from the top entry of
                // equipNeedCountList.
                NGUITools.FindInChild<UILabel>(rightObj, "fb/itemCount").text = count + "/" + equipNeedCountList[equipNeedCountList.Count - 1];
            }
        }

        /// <summary>
        /// Fills ingredient slot pos with an item id and the count the recipe needs.
        /// </summary>
        private void SetCombineEquipInfo(int pos, int equipId, int num)
        {
            GameObject go = hcList[pos];
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)equipId);
            // The name carries "id,count", which OnCombineEquipClick splits to push this
            // ingredient onto the stack.
            go.name = equipId.ToString() + "," + num;
            ItemContainer c = NGUITools.FindInChild<ItemContainer>(go, "item");
            // Turns off the inner item's collider so that a click reaches the slot's Button and
            // not the item.
            c.gameObject.GetComponent<BoxCollider>().enabled = false;
            c.setGoods((uint)equipId, 0u, true);
            c.updateGoodsSprite();

            int count = GoodsMode.Instance.getGoodsCountInBag((uint)equipId);
            NGUITools.FindInChild<UILabel>(go, "num").text = count + "/" + num;
            // Yellow means the bag already holds enough. Green means TrumpLogic.CanCombine reports
            // more than 0 for this count. Red covers everything else.
            if (count >= num)
            {
                NGUITools.FindInChild<UILabel>(go, "num").color = ColorConst.FONT_YELLOW;
            }
            else if (TrumpLogic.CanCombine((uint)equipId, true, num) > 0)
            {
                NGUITools.FindInChild<UILabel>(go, "num").color = ColorConst.FONT_GREEN;
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go, "num").color = ColorConst.FONT_RED;
            }
        }

        /// <summary>
        /// Shows the last up to four stack entries in order. With 6 entries, start = 2 and the
        /// slots show entries 2 to 5. With 2 entries, start = 0, so slots 0 and 1 are shown and
        /// slots 2 and 3 are hidden.
        /// </summary>
        private void ShowTop()
        {
            if (equipList.Count > 0)
            {
                int start = equipList.Count - topList.Count;
                if (start < 0)
                {
                    start = 0;
                }
                for (int i = 0; i < topList.Count; i++)
                {
                    if (i < equipList.Count)
                    {
                        topList[i].SetActive(true);
                        SysItemVo vo = equipList[start + i];
                        topList[i].name = vo.id.ToString();
                        ItemContainer c = topList[i].GetComponent<ItemContainer>();
                        c.setGoods((uint)vo.id, 0u, true);
                        c.updateGoodsSprite();
                        // Moved on every shown slot, so it ends on the last one, which is the top
                        // of the stack.
                        chose.transform.localPosition = topList[i].transform.localPosition;
                    }
                    else
                    {
                        topList[i].SetActive(false);
                    }
                }
                // The name label always shows the top of the stack.
                SysItemVo vo1 = equipList[equipList.Count - 1];
                NGUITools.FindInChild<UILabel>(rightObj, "top/name").text = (vo1.name);
            }
        }

        /// <summary>
        /// Plays the icon tween on all three ingredient slots and the light effect, but only while
        /// the right panel is active in the hierarchy.
        /// </summary>
        public void PlayCombine()
        {
            if (rightObj != null)  // 战斗状态，右侧面板被设置不在及时激活，所以这里需要加上 activeInHierarch判断
            {
                if (rightObj.activeInHierarchy)
                {
                    NGUITools.FindInChild<TweenPlay>(hcList[0], "icon1").PlayForward();
                    NGUITools.FindInChild<TweenPlay>(hcList[1], "icon1").PlayForward();
                    NGUITools.FindInChild<TweenPlay>(hcList[2], "icon1").PlayForward();
                    light.SetActive(true);
                    NGUITools.FindInChild<TweenPlay>(light, string.Empty).PlayForward();
                }
            }
        }

        /// <summary>
        /// With no recipe, the button steps back one level, or at the root closes the right panel
        /// and reverses both tweens. With a recipe, it checks every ingredient pair against the
        /// bag, then either asks to combine or shows one of three messages.
        /// </summary>
        private void OnRightButtonClick(GameObject obj)
        {
            SysItemVo vo = equipList[equipList.Count - 1];
            if (vo.formula == "[]")
            {
                if (equipList.Count > 1)
                {
                    equipList.RemoveAt(equipList.Count - 1);
                    equipNeedCountList.RemoveAt(equipNeedCountList.Count - 1);
                    ShowRightObjInfo();
                }
                else
                {
                    rightPlay.PlayReverse();
                    rightObj.SetActive(false);
                    rightOpen = false;

                    leftPlay.PlayReverse();
                }
            }
            else
            {
                // isEnough stays true only if every pair is covered by the bag. isCanBuy turns
                // true if any short ingredient gets a CanCombine result above 0. For example, with
                // formula [101,2,102,3] and a bag of 2 and 1, 102 is short, so the outcome depends
                // on CanCombine for 102.
                int[] arr = StringUtils.GetArrayStringToInt(vo.formula);
                bool isCanBuy = false;
                bool isEnough = true;
                for (int i = 0; i < arr.Count(); i += 2)
                {
                    int count = GoodsMode.Instance.getGoodsCountInBag((uint)arr[i]);
                    if (count < arr[i + 1])
                    {
                        isEnough = false;
                        if (TrumpLogic.CanCombine((uint)arr[i], true, arr[i + 1]) > 0)
                        {
                            isCanBuy = true;
                        }
                    }
                }
                if (isEnough)
                {
                    if (vo.cost > MeVo.instance.gold)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_2100"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        // Asks to combine one unit. A successful UPDATA_COMBINE update then pops
                        // this entry in DataUpdated.
                        GoodsControl.Instance.combineGoods((uint)vo.id, 1);
                    }
                }
                else
                {
                    if (isCanBuy)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_2200"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_2300"), MessageManager.ShowType.NORMAL);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the clicked ingredient onto the stack with the count from its name, keeping both
        /// lists the same length, and then redraws.
        /// </summary>
        private void OnCombineEquipClick(GameObject obj)
        {
            string[] param = obj.name.Split(',');
            uint id = uint.Parse(param[0]);
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            equipList.Add(vo);
            equipNeedCountList.Add(uint.Parse(param[1]));
            ShowRightObjInfo();
        }

        private void OnFbClick(GameObject obj)
        {
            // The name is "copyId,itemId". The item id is stored in FastFightView.lockItemId
            // before checking whether the copy is open.
            string[] param = obj.name.Split(',');
            uint eliteCopyId = uint.Parse(param[0]);
            FastFightView.lockItemId = uint.Parse(param[1]);   // 增加锁定关卡物品字段
            if (CopyControl.Instance.IsCopyOpened(eliteCopyId) == true)
            {
                CopyControl.Instance.OpenCopyDetailsView(eliteCopyId);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_2400"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Pops entries from the top until it reaches the clicked id. For example, [A, B, C, D]
        /// with B clicked becomes [A, B]. The loop stops at index 1, so the root is never removed,
        /// and clicking the top entry causes no redraw.
        /// </summary>
        private void OnTopEquipClick(GameObject obj)
        {
            uint id = uint.Parse(obj.name);
            int i = equipList.Count - 1;
            bool change = false;
            for (; i > 0; i--)
            {
                if (equipList[i].id != id)
                {
                    equipList.RemoveAt(i);
                    equipNeedCountList.RemoveAt(i);
                    change = true;
                }
                else
                {
                    break;
                }
            }
            if (change)
            {
                ShowRightObjInfo();
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        /// <summary>
        /// Runs Close only while the view is open, so the reset and the unsubscribe happen once,
        /// then closes the base view.
        /// </summary>
        public void CloseView()
        {
            if (IsOpened) Close();
            base.CloseView();
        }

        /// <summary>
        /// Puts the tweened panels back to their saved positions, empties the stack, hides the
        /// right panel, and removes the three subscriptions that OpenView added.
        /// </summary>
        private void Close()
        {
            rightObj.transform.localPosition = rightObjStartPos;
            leftObj.transform.localPosition = leftObjStartPos;
            equipList.Clear();
            equipNeedCountList.Clear();
            rightOpen = false;
            rightObj.SetActive(false);
            GoodsMode.Instance.dataUpdated -= DataUpdated;
            CopyMode.Instance.dataUpdated -= DataUpdated;
            MeVo.instance.DataUpdated -= DataUpdated;
        }
    }
}
