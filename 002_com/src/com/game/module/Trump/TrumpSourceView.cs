/*
 * A popup that shows one item, or a trump's fragment item, with its name, description and bag
 * count, plus up to three stages that drop it. show picks the item from the id and opens the view;
 * Init then caches widgets, fills both sections and wires the buttons. While the view is open,
 * data events from GoodsMode and CopyMode refresh those sections. Closing goes through a close
 * flag: the close buttons set it and call Close, and the TweenPlay finish event also calls Close,
 * which acts only while the flag is set. HandleAfterOpenView scales the popup down on screens too
 * short for it.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpSourceView : BaseView<TrumpSourceView>
    {
        public override string url
        {
            get
            {
                return "UI/Trump/TrumpSource.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        private ItemContainer ic;
        private UILabel nameLabel;
        private UILabel txtDesc;
        private UILabel numLabel;
        private List<GameObject> fbList;
        private UIScrollView scrollView;
        private UIGrid grid;
        public TweenPlay play;
        /// <summary>
        /// True only between a close click and CloseView; Close does nothing otherwise.
        /// </summary>
        private bool close;
        /// <summary>
        /// Added once to the tween finish event in Init and then cleared, so it must be set before
        /// the view initializes.
        /// </summary>
        public EventDelegate.Callback AfterOpenViewGuideDelegate = null;
        public Button OkButton;

        private SysItemVo currentItem;
        private SysTrumpVo currentTrump;
        /// <summary>
        /// The item whose count and drop stages are shown: either the goods id itself or the
        /// trump's fragment id.
        /// </summary>
        private int itemId;

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/top/item")).initContainer();
            nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/top/name");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "info/top/dsc");
            NGUITools.SetActive(txtDesc, false);
            numLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/fb/num");
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "info/fb/ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "info/fb/ScrollView/Grid");
            fbList = new List<GameObject>();
            fbList.Add(NGUITools.FindChild(gameObject, "info/fb/ScrollView/Grid/1"));
            fbList.Add(NGUITools.FindChild(gameObject, "info/fb/ScrollView/Grid/2"));
            fbList.Add(NGUITools.FindChild(gameObject, "info/fb/ScrollView/Grid/3"));
            UIWidgetContainer container1 = NGUITools.FindInChild<Button>(fbList[0], string.Empty);
            container1.onClick = OnFbClick;
            UIWidgetContainer container2 = NGUITools.FindInChild<Button>(fbList[1], string.Empty);
            container2.onClick = OnFbClick;
            UIWidgetContainer container3 = NGUITools.FindInChild<Button>(fbList[2], string.Empty);
            container3.onClick = OnFbClick;
            play = NGUITools.FindInChild<TweenPlay>(gameObject, "info");
            // Close is also hooked to the info tween's finish event; the close flag decides
            // whether it actually closes.
            EventDelegate.Add(play.onFinished, Close);
            UIWidgetContainer container4 = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "mask");
            container4.onClick = OnCloseClick;
            OkButton = NGUITools.FindInChild<Button>(gameObject, "info/button");
            OkButton.onClick = OnCloseClick;
            // Both fill calls read itemId, so show must run before Init.
            SetItmeInfo();
            SetFBInfo();
            if (AfterOpenViewGuideDelegate != null)
            {
                EventDelegate.Add(play.onFinished, AfterOpenViewGuideDelegate);
                AfterOpenViewGuideDelegate = null;
            }
        }

        public void show(uint id)
        {
            close = false;
            SysTrumpVo vo = BaseDataMgr.instance.GetSysTrump(id);
            // An id that matches no trump is treated as a goods id, and getGoodsVo must then find
            // it.
            if (vo == null)
            {
                SysItemVo goodsvo = BaseDataMgr.instance.getGoodsVo((uint)id);
                currentItem = goodsvo;
                currentTrump = null;
                itemId = goodsvo.id;
            }
            else
            {
                currentItem = null;
                currentTrump = vo;
                itemId = vo.soul_id;
            }
           OpenView();
        }

        private void SetItmeInfo()
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemId);
            ic.setGoods((uint)itemId, 0, true);
            ic.updateGoodsSprite();
            // The count comes back boxed and is unboxed as an int.
            object obj = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemId);
            int num = (int)obj;
            // For a trump, the needed count depends on the owned trump's current star, or on its
            // birth star when the player does not own it.
            if (currentTrump != null)  //碎片
            {
                txtDesc.text = currentTrump.desc;
                TrumpVo trumpvo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrump.id);
                int needNum = 0;
                if (trumpvo != null)
                {
                    nameLabel.text = trumpvo.Name;
                    needNum = TrumpLogic.GetNeedStone(trumpvo.trumpId, trumpvo.pTrump.star, true);
                }
                else
                {
                    nameLabel.text = currentTrump.name;
                    needNum = TrumpLogic.GetNeedStone(currentTrump, (uint)currentTrump.born_star, false);
                }
                NGUITools.SetActive(numLabel, true);
                // Count and need appear as (num/need), red while short and green once enough; 3 of
                // 10 shows (3/10) in red.
                numLabel.text = string.Format(num < needNum ? "[db0d0d]{0}[-]" : "[03cc04]{0}[-]", "(" + num + "/" + needNum + ")");
            }
            else  //可装备道具 法宝卡等
            {
                // Items other than trump fragments hide the count label.
                Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(gameObject, "info/top"), (uint)itemId, ItemType.BaseGoods);
                nameLabel.text = currentItem.name;
                txtDesc.text = currentItem.desc;
                NGUITools.SetActive(numLabel, false);
            }
        }

        private void SetFBInfo()
        {

            // TrumpLogic fills the three stage slots and the tip label for itemId and binds
            // OnFbClick. The scroll view and grid are then reset to lay out the result.
            TrumpLogic.SetFBInfo(fbList, itemId, FindInChild<UILabel>("info/fb/tips"), OnFbClick, new List<int>() { 1 });
            scrollView.ResetPosition();
            grid.Reposition();
        }

        private void OnFbClick(GameObject obj)
        {
            // Stage slot objects are named by stage id.
            uint instanceId = uint.Parse(obj.name);
            // Only stages that are already open show their details; the others show a message.
            if (Singleton<CopyControl>.Instance.IsCopyOpened(instanceId))
            {
                Singleton<CopyControl>.Instance.OpenCopyDetailsView(instanceId);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpSourceView_100"));
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            close = true;
            // Sets the flag first so that Close goes through.
            Close();
        }

        private void Close()
        {
            if (close)
            {
                CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // 960 times height divided by width uses integer math before becoming a float. At
            // 1280x720 it is 540, giving a scale of (540-35)/540, about 0.935, and y -17.5. At
            // 1024x768 it is 720, the scale is capped at 1 and the position stays.
            float height = 960 * Screen.height / Screen.width;
            float scale = (height - 35) / 540;
            scale = Mathf.Min(scale, 1);
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
            Vector3 pos = gameObject.transform.localPosition;
            if (scale < 1)
            {
                // Moves the popup down by half of 540 plus 35 minus the usable height.
                pos.y = -(540 - height + 35) / 2;
            }
            gameObject.transform.localPosition = pos;

        }


        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {
            // The subscriptions added here must match the removals in CancelUpdateHandler.
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<CopyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<CopyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Goods changes refresh the item only for code 1; any CopyMode change refreshes the
            // stage list.
            if (sender == Singleton<GoodsMode>.Instance && code == 1)
            {
                SetItmeInfo();
            }
            else if (sender == Singleton<CopyMode>.Instance)
            {
                SetFBInfo();
            }
        }

        public override void CloseView()
        {
            // Resets the flag so that a later tween finish does not close the view again.
            close = false;
            base.CloseView();
        }

        public override void Destroy()
        {
           
            base.Destroy();
        }
    }
}
