/*
 * Lists the timed exchanges as a scrolling grid of ActExchangeItem rows built from one template
 * row. Opening shows the cached list from ExchangeMode at once and asks the server for a fresh
 * one; the list is rebuilt whenever ExchangeMode reports new exchange data or a finished exchange.
 * Rows are created only as needed and never removed: surplus rows are hidden. Update forwards each
 * frame to every row so countdowns and held step buttons keep working.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Exchange
{
    internal class ActExchangeView : BaseView<ActExchangeView>
    {
        public enum OpenType
        {
            Pay,
            FirstPay,
        }

        private Button btn_close;
        public UIToggle btn_pay;
        public UIToggle btn_firstpay;
        public UIToggle btn_otherPay;
        private UILabel labTitle;
        private UIGrid grid;
        private UIScrollView scrollView;

        private List<ActExchangeItem> itemList;
        private GameObject itemObj;
        private GameObject noneObj;

        public override string url
        {
            get { return "UI/Exchange/ActExchangeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 97; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            itemList.Clear();
        }

        /// <summary>
        /// The template row in the grid becomes the first row, so itemList is never empty after
        /// Init.
        /// </summary>
        protected override void Init()
        {
            btn_close = FindInChild<Button>("all/btn_close");
            btn_close.onClick = onCloseClick;

            grid = FindInChild<UIGrid>("all/scrollView/grid");
            scrollView = FindInChild<UIScrollView>("all/scrollView");
            itemObj = FindChild("all/scrollView/grid/item");
            // Each grid reposition also resets the scroll position.
            grid.onReposition = scrollView.ResetPosition;
            noneObj = FindChild("all/none");
            noneObj.SetActive(false);
            itemList = new List<ActExchangeItem>();
            ActExchangeItem temp = new ActExchangeItem();
            temp.Init(itemObj);
            itemList.Add(temp);
        }

        public override void Update()
        {
            if (itemList == null)
            {
                return;
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Update();
            }
        }

        /// <summary>
        /// Shows cached data right away; the server reply then arrives through DataUpdated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateActExchange();
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (ExchangeMode.UPDATE_ACT_EXCHANGE == code)
            {
                UpdateActExchange();
            }
            else if (ExchangeMode.UPDATE_DO_ACT_EXCHANGE == code)
            {
                // After an exchange the rows are rebuilt so holdings, colours and maximum
                // quantities reflect the spent items.
                UpdateActExchange();
            }
        }

        private void UpdateActExchange()
        {
            List<PExchange> list = Singleton<ExchangeMode>.Instance.ActExchanges;
            int count1 = itemList.Count;
            int count2 = list.Count;
            noneObj.SetActive(count2==0);
            // Clones the template only for entries beyond the current row count; with 2 rows and 5
            // entries, 3 rows are added. When the list shrinks no row is destroyed.
            for (int i = 0; i < count2 - count1; i++)
            {
                GameObject item = (GameObject) UnityEngine.Object.Instantiate(itemObj);
                ActExchangeItem actItem = new ActExchangeItem();
                actItem.Init(item);
                item.gameObject.name = itemObj.gameObject.name;
                item.transform.parent = itemObj.transform.parent;
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                // Clones are set to the NGUI layer and reset to identity transforms under the
                // template's parent so the grid lays them out like the template.
                NGUITools.SetLayer(item, LayerMask.NameToLayer("NGUI"));
                itemList.Add(actItem);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i<count2)
                {
                    itemList[i].SetExchangeInfo(list[i]);
                }
                else
                {
                    // Rows past the list's end are hidden rather than destroyed, to be reused when
                    // the list grows.
                    itemList[i].SetExchangeInfo(null);
                }
            }
            grid.Reposition();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

    }
}
