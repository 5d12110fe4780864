/*
 * Drives the PowerStar screen, a singleton panel on the middle layer. When it opens it asks
 * PowerControl and PowerStarControl for fresh data. While registered, it redraws itself whenever
 * PowerStarMode or PowerMode raises an update event. The display code reads the shared
 * PowerStarMode.info message to fill four selectable star slots, three recommended-order icons,
 * the free-attempt and star-map labels and the refresh price, and PowerMode's bag list feeds a
 * pooled item grid. Buttons only open confirmations or send requests through PowerStarControl; the
 * screen itself changes only when the resulting data comes back through DataUpdated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.Scripts.com.game.module.Power;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Proto;
using UnityEngine;

namespace com.game.module.PowerStar
{
    /// <summary>
    /// 雷界
    /// </summary>
    public class PowerStarView : BaseView<PowerStarView>
    {
        private UILabel lab_freeNum;

        private UILabel lab_starMapNum;

        private Button btn_addStarMap;

        private Button btn_refresh;

        private UISprite xh_icon;

        private UILabel xh_val;

        public Button specialReward;

        private UIGrid bag;

        private GameObject bagItemTemp;

        private UIWidgetContainer ruleBtn;

        private static ClickCallback aee;

        private Vector2 ramdonRect = new Vector2(400f, -120f);

        /// <summary>
        /// Three order icons found in Init as worldOrder/icon1 to icon3; UpdateOrder addresses them
        /// by index 0 to 2 against recoList.
        /// </summary>
        private List<GameObject> worldIconList = new List<GameObject>();

        /// <summary>
        /// Four star slots built in Init from worldPos/item1 to item4; UpdatePosList fills slot i
        /// from showList[i], so showList is expected to hold at most four entries.
        /// </summary>
        private List<PowerStarWorldItem> posList = new List<PowerStarWorldItem>();

        /// <summary>
        /// True until the first UpdatePosList call: the first layout snaps the slots into place,
        /// and later layouts animate them.
        /// </summary>
        private bool isFirst = true;

        /// <summary>
        /// Pooled bag cells reused by index across OnBagUpdate calls; cells beyond the current bag
        /// size are hidden rather than destroyed.
        /// </summary>
        private List<ItemContainer> bagItemList = new List<ItemContainer>();

        public override string url
        {
            get
            {
                return "UI/PowerStar/PowerStar.assetbundle";
            }
        }

        /// <summary>
        /// The same id is passed to RulesView when the rule button is clicked.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 0x4c;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Looks up every widget once and wires the buttons. The three order icons start as
        /// placeholders and the four star slots start hidden, so nothing shows until server data
        /// arrives.
        /// </summary>
        protected override void Init()
        {
            this.ruleBtn = this.FindInChild<UIWidgetContainer>("ruleBtn");
            this.ruleBtn.onClick = delegate (GameObject e)
            {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            UIWidgetContainer uIWidgetContainer = this.FindInChild<Button>("btn_close");
            uIWidgetContainer.onClick = delegate (GameObject e)
            {
                this.CloseView();
            };
            this.lab_freeNum = this.FindInChild<UILabel>("leftTop/lab_freeNum");
            this.lab_starMapNum = this.FindInChild<UILabel>("leftTop/lab_starMapNum");
            this.btn_addStarMap = this.FindInChild<Button>("btn_addStarMap");
            this.btn_addStarMap.onClick = new UIWidgetContainer.VoidDelegate(this.OnAddStarMapClick);
            this.btn_refresh = this.FindInChild<Button>("btn_refresh");
            this.btn_refresh.onClick = new UIWidgetContainer.VoidDelegate(this.OnRefreshMap);
            this.xh_val = this.FindInChild<UILabel>("xh_val");
            this.xh_icon = this.FindInChild<UISprite>("xh_icon");
            this.specialReward = this.FindInChild<Button>("specialReward");
            // onPress reports true on press and false on release, so the tip stays visible only
            // while the button is held.
            this.specialReward.onPress = new UIWidgetContainer.BoolDelegate(this.OnShowSpeical);
            UISprite uISprite = NGUITools.FindInChild<UISprite>(this.specialReward.gameObject, "background");
            uISprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            uISprite.spriteName = "610019";
            this.bag = this.FindInChild<UIGrid>("bagPanel/bag");
            this.bagItemTemp = this.FindChild("bagPanel/bag/item");
            // The template is only a clone source for OnBagUpdate, so it is kept inactive.
            this.bagItemTemp.SetActive(false);
            for (int i = 1; i <= 3; i++)
            {
                GameObject gameObject = this.FindChild("worldOrder/icon" + i);
                UISprite uISprite2 = NGUITools.FindInChild<UISprite>(gameObject.gameObject, "none");
                uISprite2.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                uISprite2.spriteName = "100000";
                UISprite uISprite3 = NGUITools.FindInChild<UISprite>(gameObject, "star");
                NGUITools.SetActive(uISprite3, false);
                this.worldIconList.Add(gameObject);
            }
            for (int j = 1; j <= 4; j++)
            {
                GameObject gameObject2 = this.FindChild("worldPos/item" + j);
                PowerStarWorldItem powerStarWorldItem = new PowerStarWorldItem();
                powerStarWorldItem.buildView(gameObject2);
                powerStarWorldItem.Hide();
                this.posList.Add(powerStarWorldItem);
            }
        }

        /// <summary>
        /// Each opening asks for fresh PowerControl and PowerStarControl data; the screen is drawn
        /// from the update events registered below, not here.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<PowerControl>.Instance.request1(1, false);
            Singleton<PowerStarControl>.Instance.GetInfo();
        }
        /// <summary>
        /// Subscribes DataUpdated to both models and DataUpdatedWithParam to PowerMode;
        /// CancelUpdateHandler must remove the same three handlers so a closed view is no longer
        /// called.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PowerStarMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerStarMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<PowerMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
        }

        /// <summary>
        /// Routes by sender and code. From PowerStarMode, code 1 redraws everything, 2 redraws the
        /// slots, order icons and top-left labels, 3 redraws the slots and the refresh price, and 4
        /// redraws only the top-left labels. From PowerMode, only UPDATE_CODE_1 is handled, and it
        /// rebuilds the bag grid; any other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PowerStarMode>.Instance)
            {
                switch (code)
                {
                    case 1:
                        this.UpdateInfo();
                        break;
                    case 2:
                        {
                            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
                            this.UpdatePosList(info.showList);
                            this.UpdateOrder(info.recoList, info.recoIndex);
                            this.UpdateLeftTop();
                            break;
                        }
                    case 3:
                        this.UpdatePosList(Singleton<PowerStarMode>.Instance.info.showList);
                        this.UpdateRefreshNum();
                        break;
                    case 4:
                        this.UpdateLeftTop();
                        break;
                }
            }
            else if (sender == Singleton<PowerMode>.Instance && code == Singleton<PowerMode>.Instance.UPDATE_CODE_1)
            {
                this.OnBagUpdate();
            }
        }

        /// <summary>
        /// Only the code is checked, not the sender. param must be a List of uint arrays whose
        /// first two elements become the two arguments of addOneGoods; once every array is queued,
        /// the alert is completed and given its title.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<PowerMode>.Instance.UPDATE_ADD_ITEM)
            {
                List<uint[]> list = param as List<uint[]>;
                foreach (uint[] item in list)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(item[0], item[1]);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("PowerStarView_100"));
            }
        }

        /// <summary>
        /// Full redraw used for code 1. The inherited updateCallback runs once after the redraw and
        /// is then cleared, so it fires only on the next full update after it was set.
        /// </summary>
        private void UpdateInfo()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            this.UpdateLeftTop();
            this.UpdateRefreshNum();
            this.UpdatePosList(info.showList);
            this.UpdateOrder(info.recoList, info.recoIndex);
            if (this.updateCallback != null)
            {
                this.updateCallback();
                this.updateCallback = null;
            }
        }

        private void UpdateLeftTop()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            // Shows the remaining free attempts against a fixed total of 10; for example, remTimes
            // 3 gives the word followed by 3/10.
            this.lab_freeNum.text = LanguageManager.GetWord("PowerStarView_200") + info.remTimes + "/10";
            // The star-map count is the number of goods 100010 in the bag, the same goods that
            // SendHit in PowerStarWorldItem checks before offering a purchase.
            int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100010u);
            this.lab_starMapNum.text = LanguageManager.GetWord("PowerStarView_300") + goodsCountInBag;
        }

        /// <summary>
        /// Shows the price of the next refresh: the diam string of price entry 4200 is parsed to an
        /// int list and indexed by how many refreshes have been used.
        /// </summary>
        private void UpdateRefreshNum()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            int updateTimes = info.updateTimes;
            int[] stringToInt = StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)4200).diam);
            // Clamps the index so that counts past the end of the list keep the last price. With a
            // parsed list of [10, 20, 50] and updateTimes 5, the index becomes min(5, 2) = 2 and
            // 50 is shown.
            updateTimes = Math.Min(updateTimes, stringToInt.Length - 1);
            this.xh_val.text = stringToInt[updateTimes].ToString();
        }

        /// <summary>
        /// Fills slot i with the SysPowerStarVo for showList[i] and shows it; slots at index
        /// showList.Count or higher keep their previous state.
        /// </summary>
        private void UpdatePosList(List<ushort> showList)
        {
            // The condition pre-decrements, so the loop runs i = Count-1 down to 0 and does
            // nothing for an empty list.
            for (int i = showList.Count; --i > -1;)
            {
                PowerStarWorldItem pos = this.posList[i];
                SysPowerStarVo dataById = BaseDataMgr.instance.GetDataById<SysPowerStarVo>((uint)showList[i]);
                pos.SetInfo(dataById);
                pos.Show();
                // Keeps each slot's x and picks a new random y; Unity's integer Random.Range
                // excludes its maximum, so y falls between -122 and -1.
                Vector3 vector = new Vector3(pos.view.transform.localPosition.x, (float)UnityEngine.Random.Range(-122, 0), 0f);
                if (this.isFirst)
                {
                    pos.view.transform.localPosition = vector;
                }
                else
                {
                    // After the first layout, slots slide to their new height over one second with
                    // an overshooting ease.
                    TweenPosition.Begin(pos.view, 1f, vector, 0f, UITweener.Method.EaseOutBack);
                }
            }
            // Cleared even when showList is empty, so only the very first call snaps.
            this.isFirst = false;
        }

        /// <summary>
        /// Entry i of recoList shows its ball sprite and name on icon i, and positions past the end
        /// of recoList show the placeholder with a numbered label. Filled icons from position index
        /// onward are greyed.
        /// </summary>
        private void UpdateOrder(List<ushort> recoList, byte index)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject gameObject = this.worldIconList[i];
                UISprite uISprite = NGUITools.FindInChild<UISprite>(gameObject, "star");
                UISprite uISprite2 = NGUITools.FindInChild<UISprite>(gameObject, "none");
                UILabel uILabel = NGUITools.FindInChild<UILabel>(gameObject, "name");
                if (recoList.Count > i)
                {
                    NGUITools.SetActive(uISprite2, false);
                    NGUITools.SetActive(uISprite, true);
                    SysPowerStarVo dataById = BaseDataMgr.instance.GetDataById<SysPowerStarVo>((uint)recoList[i]);
                    uISprite.spriteName = "Ball_" + dataById.res;
                    uILabel.text = dataById.name;
                    // i > index - 1 is the same as i >= index. With index 2, icons 0 and 1 are in
                    // colour and icon 2 is grey; with index 0, every filled icon is grey.
                    NGUITools.SetSpriteGray(uISprite, i > (int)(index - 1));
                }
                else
                {
                    NGUITools.SetActive(uISprite2, true);
                    NGUITools.SetActive(uISprite, false);
                    uILabel.text = LanguageManager.GetWord("PowerStarView_400") + (i + 1);
                }
            }
        }

        private void OnAddStarMapClick(GameObject go)
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            // No purchases left: show a message and stop.
            if (info.remBuyTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerStarView_500"), MessageManager.ShowType.NORMAL);
                return;
            }
            int[] stringToInt = StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)4201).diam);
            // Price entry 4201's diam list is indexed by 4 - remBuyTimes, so with 4 purchases left
            // the first price is used and with 1 left the fourth. The message shows that price and
            // the remaining count.
            string text = string.Format(LanguageManager.GetWord("PowerStarView_600"), stringToInt[4 - info.remBuyTimes], info.remBuyTimes);
            // The purchase request is sent only if the player confirms.
            ConfirmMgr.Instance.ShowOkCancelAlert(text, LanguageManager.GetWord("ConfirmView.Ok"), this.OnBuyStarMap, NGUIText.Alignment.Automatic);
        }

        private void OnBuyStarMap()
        {
            Singleton<PowerStarControl>.Instance.BuyStarMap();
        }

        /// <summary>
        /// Asks for confirmation before refreshing when the recoList entry at recoIndex is among
        /// the displayed slots; otherwise it refreshes at once. Nothing happens before the info has
        /// arrived.
        /// </summary>
        private void OnRefreshMap(GameObject go)
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            if (info == null)
            {
                return;
            }
            if ((int)info.recoIndex < info.recoList.Count)
            {
                ushort value = info.recoList[(int)info.recoIndex];
                if (info.showList.IndexOf(value) != -1)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerStarView_700"), LanguageManager.GetWord("ConfirmView.Ok"), delegate
                    {
                        Singleton<PowerStarControl>.Instance.Refresh();
                    });
                    return;
                }
            }
            Singleton<PowerStarControl>.Instance.Refresh();
        }

        /// <summary>
        /// Syncs the bag grid with PowerMode.bagList. Surplus cells are hidden, existing cells are
        /// reused by index, missing cells are cloned from the template, and each cell gets its
        /// power id and count before the grid lays them out again.
        /// </summary>
        private void OnBagUpdate()
        {
            List<PCustomDataType.PPower> bagList = Singleton<PowerMode>.Instance.bagList;
            for (int i = bagList.Count; i < this.bagItemList.Count; i++)
            {
                this.bagItemList[i].SetActive(false);
            }
            for (int j = 0; j < bagList.Count; j++)
            {
                PCustomDataType.PPower pPower = bagList[j];
                ItemContainer itemContainer;
                if (this.bagItemList.Count > j)
                {
                    itemContainer = this.bagItemList[j];
                }
                else
                {
                    GameObject gameObject = NGUITools.AddChild(this.bag.gameObject, this.bagItemTemp);
                    // AddMissingComponent returns the existing ItemContainer or adds one; the
                    // result of initContainer is what goes into the pool.
                    itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
                    this.bagItemList.Add(itemContainer);
                }
                // Clones come from the inactive template and reused cells may have been hidden, so
                // every cell is activated here.
                itemContainer.SetActive(true);
                itemContainer.setGoods(pPower.powerId, 0u, true);
                itemContainer.setItemCount(pPower.count, true, false);
                itemContainer.updateGoodsSprite();
                // Pads to two digits (0 becomes 00, 9 becomes 09, 10 stays 10), so name order
                // matches list order for indices up to 99.
                itemContainer.gameObject.name = ((j >= 10) ? j.ToString() : ("0" + j));
            }
            this.bag.Reposition();
        }

        /// <summary>
        /// While the button is held, shows the tip for the first recoList entry at the button's
        /// position, and closes it on release. Without info, or with an empty recoList, a press
        /// does nothing.
        /// </summary>
        private void OnShowSpeical(GameObject go, bool state)
        {
            if (state)
            {
                PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
                if (info != null && info.recoList.Count > 0)
                {
                    Singleton<PowerStarTips>.Instance.openViewByOrderID(info.recoList[0], PopupRule.Auto, go.transform.position.x, go.transform.position.y);
                    return;
                }
            }
            else
            {
                Singleton<PowerStarTips>.Instance.CloseView();
            }
        }

        public override void Destroy()
        {
        }

        /// <summary>
        /// Returns the click target of the first star slot, which relies on Init having built
        /// posList.
        /// </summary>
        public UIWidgetContainer GetGuideItem()
        {
            return this.posList[0].view.GetComponent<UIWidgetContainer>();
        }
    }
}
