/*
 * Queues received goods as ItemContainer components on a hidden holder object and shows them in a
 * popup with eight slots, laid out in a centred row with coloured names. Callers add goods with
 * addOneGoods or addPKeyValueList, or hand over a list with setGoodsList, and then call
 * addComplete. addComplete opens the view unless an unowned trump-type item was queued or the
 * treasure view is open. More than eight goods are shown eight at a time, and each click on the
 * mask moves to the next page. An optional countdown closes the view on its own, and closing
 * destroys the queued containers and clears the title.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.GetTrumpEffectView;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Trump;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.CommonNewItemsAlert
{
    public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
    {
        /// <summary>
        /// The number of slots built in Init, and the page size used when more goods are queued.
        /// </summary>
        public const int ITEM_MAX = 8;

        private UILabel lblTitle;

        private UILabel lblBottom;

        /// <summary>
        /// Custom title; when it is empty, the default title is shown on open.
        /// </summary>
        private string _strTitle = string.Empty;

        private readonly string TITLE_DEFAULT = LanguageManager.GetWord("CommonNewItemsAlertView_100");

        private List<ItemContainer> itemContainerList = new List<ItemContainer>();

        private List<UILabel> itemNameList = new List<UILabel>();

        /// <summary>
        /// Goods waiting to be shown; the first eight are drawn each time the view opens.
        /// </summary>
        private List<ItemContainer> needLoaddItemList = new List<ItemContainer>();

        /// <summary>
        /// Set when a queued item is trump-type and not yet owned; only addComplete and resetGoods
        /// clear it.
        /// </summary>
        private bool _hasTrumpItem;

        /// <summary>
        /// True when the current page left more than eight goods queued, so a mask click shows the
        /// next page instead of closing.
        /// </summary>
        private bool _needReShow;

        /// <summary>
        /// Never placed in the UI; it only carries the ItemContainer components created by
        /// addOneGoods. It is destroyed between batches and recreated when needed.
        /// </summary>
        private GameObject tempItemObj = new GameObject("itemObj");

        /// <summary>
        /// Seconds left before the view closes itself, where zero means no countdown. Only the
        /// countdown ticks lower it; closing does not reset it.
        /// </summary>
        private uint CountDown;

        /// <summary>
        /// Invoked on every close and never cleared, unlike updateCallback.
        /// </summary>
        public Action CallBack;

        public override string url
        {
            get
            {
                return "UI/CommonNewItemsAlert/CommonNewItemsAlertView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isShowTween
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Takes effect on the next open, which is where the countdown timer is started.
        /// </summary>
        public void SetCountDownClose(uint second = 5)
        {
            this.CountDown = second;
        }

        /// <summary>
        /// Set by addComplete when it holds the popup back instead of opening it; every open clears
        /// it.
        /// </summary>
        public bool ShowAfterTrumpEffect
        {
            get;
            private set;
        }

        protected override void Init()
        {
            this.lblTitle = this.FindInChild<UILabel>("win/title");
            this.lblBottom = this.FindInChild<UILabel>("down/hh");
            // Slot i+1 is the child grid/(i+1), with its label item_name_(i+1); an ItemContainer
            // is added there if the slot lacks one.
            for (int i = 0; i < 8; i++)
            {
                UILabel uILabel = this.FindInChild<UILabel>("grid/" + (i + 1).ToString() + "/item_name_" + (i + 1).ToString());
                this.itemNameList.Add(uILabel);
                uILabel.text = string.Empty;
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(this.FindInChild<Transform>("grid/" + (i + 1).ToString()).gameObject);
                itemContainer.initContainer();
                this.itemContainerList.Add(itemContainer);
            }
            this.FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject go)
            {
                // Paging example: with 11 queued goods, the first page shows 8. The click drops
                // those 8 and reruns the open logic, which shows the remaining 3 and sets
                // _needReShow to false, so the next click closes the view. RemoveRange(0, 8)
                // always has eight items to remove here, because _needReShow is only set when more
                // than eight were queued.
                if (this._needReShow)
                {
                    if (this.isShowTween)
                    {
                        this.showTween.PlayForward();
                    }
                    this.needLoaddItemList.RemoveRange(0, 8);
                    this.HandleAfterOpenView();
                }
                else
                {
                    this.CloseView();
                    // updateCallback runs once on close and is then cleared.
                    if (this.updateCallback != null)
                    {
                        this.updateCallback();
                        this.updateCallback = null;
                    }
                }
            };
            // The background effect loads asynchronously, and its callback attaches it once
            // loading finishes.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), new LoadAssetFinish<GameObject>(this.BgEffectCreatedCallback), null, true, true);
        }

        private void showBottomLabel()
        {
            if (this.lblBottom == null)
            {
                return;
            }
            if (this.CountDown > 0u)
            {
                this.lblBottom.text = string.Format(LanguageManager.GetWord("CommonNewItemsAlertView_200"), this.CountDown);
            }
            else
            {
                this.lblBottom.text = LanguageManager.GetWord("CommonNewItemsAlertView_300");
            }
        }

        private void BgEffectCreatedCallback(GameObject obj)
        {
            // The view may already have been destroyed (isDestroy is true) before the load
            // finished.
            if (this.gameObject == null)
            {
                return;
            }
            // Attaches a copy of the loaded effect under the view at a fixed offset and puts it on
            // the TopUI layer.
            GameObject gameObject = NGUITools.AddChild(this.gameObject, obj);
            CommonEffectControler.DoGameObject(gameObject, UrlUtils.GetUIEffectUrl("30017"));
            gameObject.transform.localPosition = new Vector3(-12.5f, 115.7f);
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));
            this.ShowAfterTrumpEffect = false;
            if (StringUtils.isEmpty(this._strTitle))
            {
                this.lblTitle.text = this.TITLE_DEFAULT;
            }
            else
            {
                this.lblTitle.text = this._strTitle;
            }
            // At most eight goods are drawn per open; if more are queued, _needReShow is set for
            // paging.
            int num = this.needLoaddItemList.Count;
            if (num > 8)
            {
                num = 8;
                this._needReShow = true;
            }
            else
            {
                this._needReShow = false;
            }
            // All slots are hidden first, so slots from a larger previous page do not stay
            // visible.
            for (int i = 0; i < this.itemContainerList.Count; i++)
            {
                this.itemContainerList[i].SetActive(false);
                NGUITools.SetActive(this.itemNameList[i], false);
            }
            // Centres the row with 110 units between slots. For 3 goods the start is -110, giving
            // positions -110, 0 and 110; 8 goods span -385 to 385.
            float num2 = -(float)(num - 1) * 55f;
            for (int j = 0; j < num; j++)
            {
                // The display slot copies the goods id and count from the queued container; the
                // queued container itself is not reused.
                this.itemContainerList[j].setGoods(this.needLoaddItemList[j].GoodsId, 0u, true);
                this.itemContainerList[j].setItemCount(this.needLoaddItemList[j].itemCount(), true, false);
                this.itemContainerList[j].updateGoodsSprite();
                this.itemContainerList[j].transform.localPosition = new Vector3(num2, 0f, 0f);
                this.itemContainerList[j].SetActive(true);
                // Names come from the item data when it exists, otherwise from SysPower for power
                // goods; in any other case the name label stays hidden.
                if (this.itemContainerList[j].ItemVo != null)
                {
                    this.itemNameList[j].text = this.itemContainerList[j].ItemVo.name;
                    this.itemNameList[j].color = GoodsConst.ConvertColor(this.itemContainerList[j].ItemVo.color);
                    NGUITools.SetActive(this.itemNameList[j], true);
                }
                else if (GoodsConst.IsPowerGoods(this.needLoaddItemList[j].GoodsId))
                {
                    SysPower dataById = BaseDataMgr.instance.GetDataById<SysPower>(this.needLoaddItemList[j].GoodsId);
                    this.itemNameList[j].text = dataById.name;
                    this.itemNameList[j].color = GoodsConst.ConvertColor(dataById.color);
                    NGUITools.SetActive(this.itemNameList[j], true);
                }
                num2 += 110f;
            }
            SoundMgr.Instance.PlayUIAudio("3006", 0f, false);
            // Switching the root off and on makes its components receive disable and enable again
            // after the slots have changed.
            base.gameObject.SetActive(false);
            base.gameObject.SetActive(true);
            if (this.CountDown > 0u)
            {
                // Ticks (int)CountDown times, one second apart, with the first tick after 0.1 s;
                // showBottomLabel below shows the starting value.
                vp_Timer.CancelAll("CountDownFunc");
                vp_Timer.In(0.1f, new vp_Timer.Callback(this.CountDownFunc), (int)this.CountDown, 1f, null);
            }
            this.showBottomLabel();
        }

        /// <summary>
        /// With CountDown at 5, the label first shows 5, the ticks then show 4, 3, 2 and 1, and the
        /// fifth tick reaches 0 and closes the view.
        /// </summary>
        private void CountDownFunc()
        {
            this.CountDown -= 1u;
            if (this.CountDown > 0u)
            {
                this.showBottomLabel();
            }
            else
            {
                this.CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The pending countdown is cancelled, so it cannot close the view after a later open.
            vp_Timer.CancelAll("CountDownFunc");
            this.removeAllItemContainers();
            this._strTitle = string.Empty;
        }

        private void removeAllItemContainers()
        {
            if (this.tempItemObj != null)
            {
                // Only containers on the holder are destroyed, including inactive ones; containers
                // passed in with setGoodsList are just dropped from the list.
                foreach (ItemContainer current in this.tempItemObj.GetComponentsInChildren<ItemContainer>(true))
                {
                    UnityEngine.Object.Destroy(current);
                }
            }
            this.needLoaddItemList.Clear();
            // The holder is destroyed as well; createTempObj makes a new one when the next goods
            // are added.
            UnityEngine.Object.Destroy(this.tempItemObj);
            this.tempItemObj = null;
        }

        private void createTempObj()
        {
            if (this.tempItemObj == null)
            {
                this.tempItemObj = new GameObject("itemObj");
            }
        }

        public void setTitle(string title = "")
        {
            // An empty title stores the default text; the label is updated at once only if Init
            // has already found it.
            if (title.Length == 0)
            {
                this._strTitle = this.TITLE_DEFAULT;
            }
            else
            {
                this._strTitle = title;
            }
            if (this.lblTitle != null)
            {
                this.lblTitle.text = this._strTitle;
            }
        }

        /// <summary>
        /// Drops the current queue and adopts the caller's list itself rather than a copy, so
        /// closing the view later clears that list.
        /// </summary>
        public void setGoodsList(List<ItemContainer> goodsList)
        {
            this.removeAllItemContainers();
            this.needLoaddItemList = goodsList;
            int num = 0;
            while (num < this.needLoaddItemList.Count)
            {
                uint goodsId = this.needLoaddItemList[num].GoodsId;
                int[] goodsOrEquipColorTypes = GoodsConst.GetGoodsOrEquipColorTypes((int)goodsId);
                // Same trump check as in addOneGoods; it only ever sets _hasTrumpItem and never
                // clears it.
                if (goodsOrEquipColorTypes[1] == 5 && goodsOrEquipColorTypes[2] == 6)
                {
                    SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    SysTrumpVo dataById2 = BaseDataMgr.instance.GetDataById<SysTrumpVo>((uint)StringUtils.GetStringToInt(dataById.other)[0]);
                    if (!TrumpLogic.IsOwn(dataById2))
                    {
                        this._hasTrumpItem = true;
                    }
                }
                num++;
            }
        }

        public void resetGoods()
        {
            this._hasTrumpItem = false;
            this.removeAllItemContainers();
        }

        /// <summary>
        /// Queues each pair as a goods id and a count; the caller still has to call addComplete.
        /// </summary>
        public void addPKeyValueList(List<PKeyValue> goods)
        {
            foreach (PKeyValue current in goods)
            {
                this.addOneGoods(current.key, current.val);
            }
        }

        public void addOneGoods(uint goodsId, uint count)
        {
            this.createTempObj();
            // Each goods gets its own ItemContainer on the holder object, used only as a data
            // record.
            ItemContainer itemContainer = this.tempItemObj.AddComponent<ItemContainer>();
            itemContainer.initContainer();
            itemContainer.setGoods(goodsId, count, true);
            itemContainer.setItemCount(count, true, false);
            this.needLoaddItemList.Add(itemContainer);
            int[] goodsOrEquipColorTypes = GoodsConst.GetGoodsOrEquipColorTypes((int)goodsId);
            // Only goods whose color types read 5 and 6 count as trump-type. Their trump id is the
            // first integer parsed from the item's other field.
            if (goodsOrEquipColorTypes[1] != 5 || goodsOrEquipColorTypes[2] != 6)
            {
                return;
            }
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            SysTrumpVo dataById2 = BaseDataMgr.instance.GetDataById<SysTrumpVo>((uint)StringUtils.GetStringToInt(dataById.other)[0]);
            if (!TrumpLogic.IsOwn(dataById2))
            {
                this._hasTrumpItem = true;
            }
        }

        public void addComplete()
        {
            // An unowned trump item or an open treasure view holds the popup back. The queue is
            // kept, and ShowAfterTrumpEffect marks the popup as pending.
            if (this._hasTrumpItem || Singleton<CommonGetTreasureView>.Instance.IsOpened)
            {
                this.ShowAfterTrumpEffect = true;
                this._hasTrumpItem = false;
            }
            else
            {
                this.OpenView();
            }
        }

        /// <summary>
        /// CallBack runs on every close path: mask click, countdown, and outside calls.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            if (this.CallBack != null)
            {
                this.CallBack();
            }
        }
    }
}
