/*
 * Shows the exploration panel: three item views built from fixed child paths, an entry counter, a
 * refresh price and a refresh button. Opening the panel subscribes to ExplorationMode updates and
 * draws from its cached data, and closing it unsubscribes. Each update code either redraws the
 * panel or, for a sweep, feeds every reward and extra reward into the new-items alert. A pending
 * update callback runs once after the next redraw, with the first item's fight button set as the
 * guide button.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.utils;
using Com.Game.Module.CommonNewItemsAlert;
using UnityEngine;

namespace Com.Game.Module.Exploration
{
    public class ExplorationView : BaseView<ExplorationView>
    {
        private Button btn_close;
        private Button btn_refresh;
        private UILabel txtPrice;

        private UILabel txtRule;
        private UILabel txtCount;



        override public string url
        {
            get
            {
                return "UI/Exploration/ExplorationView.assetbundle";
            }
        }
        override public ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        override public int panelID
        {
            get
            {
                return 40;
            }
        }
        override public bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private List<ExplorationItemView> copyList;
        override protected void Init()
        {
            copyList = new List<ExplorationItemView>();
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_1")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_2")));
            copyList.Add(new ExplorationItemView(NGUITools.FindChild(gameObject, "MianView/copy_3")));
            btn_close = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_close");
            btn_refresh = NGUITools.FindInChild<Button>(gameObject, "MianView/btn_refresh");
            txtPrice = NGUITools.FindInChild<UILabel>(gameObject, "MianView/jinbi/num");

            txtRule = NGUITools.FindInChild<UILabel>(gameObject, "MianView/rule");
            txtCount = NGUITools.FindInChild<UILabel>(gameObject, "MianView/count");
            // Clicking the rule label opens the rules window for this panel's id, 40.
            NGUITools.FindInChild<UIWidgetContainer>(txtRule.gameObject,string.Empty).onClick = delegate(GameObject go)
            {
                RulesView.instance.ShowWindow(panelID);
            };
        }
        public void updatePanel()
        {
            var msg = Singleton<ExplorationMode>.Instance.data;
            // Before the first 8_30 reply there is nothing to draw, so the panel keeps its
            // previous state.
            if (msg == null)
            {
                return;
            }
            // With 3 entries used this shows 3/10, and refresh stays enabled only while fewer than
            // 10 are used.
            txtCount.text = msg.enterCounter + "/" + Singleton<ExplorationMode>.Instance.enterCountMax;
            txtPrice.text = msg.price.ToString();
            NGUITools.SetButtonEnabled(btn_refresh, msg.enterCounter < Singleton<ExplorationMode>.Instance.enterCountMax);
            // Ids map to items by index, so the server list must hold no more than the three items
            // built in Init.
            for (int i = 0; i < msg.id.Count; i++)
            {
                copyList[i].updateView(msg.id[i]);
            }
            // guideButton is cleared on every redraw and set only when a callback is waiting. The
            // callback is cleared after one call, so it fires once.
            guideButton = null;
            if(updateCallback != null)
            {
                guideButton = copyList[0].btnFight;
                updateCallback();
                updateCallback = null;
            }
        }
        override protected void HandleAfterOpenView()
        {
            // Subscribing here and unsubscribing before close keeps one handler per opening. The
            // panel then draws at once from cached data and closes ExperienceView.
            Singleton<ExplorationMode>.Instance.dataUpdated += DataUpdated;
            btn_close.onClick = onCloseClick;
            btn_refresh.onClick = onRefreshClick;
            updatePanel();
            Singleton<ExperienceView>.Instance.CloseView();
        }

        override protected void HandleBeforeCloseView()
        {
            Singleton<ExplorationMode>.Instance.dataUpdated -= DataUpdated;
        }
        override public void DataUpdated(object sender, int code)
        {
            // UPDATE_INFO and UPDATE_LIST both redraw the whole panel, while UPDATE_SWEEP only
            // shows rewards.
            if (code == Singleton<ExplorationMode>.Instance.UPDATE_INFO)
            {
                updatePanel();
            }
            else if (code == Singleton<ExplorationMode>.Instance.UPDATE_LIST)
            {
                updatePanel();
            }
            else if (code == Singleton<ExplorationMode>.Instance.UPDATE_SWEEP)
            {
                showSweepReward();
            }
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void onRefreshClick(GameObject go)
        {
            Singleton<ExplorationMode>.Instance.ApplyExplorationRefresh();
        }

        override public void Destroy()
        {
            // Each item view created in Init is destroyed along with the panel.
            base.Destroy();
            foreach (var item in copyList)
            {
                item.destroy();
            }
        }

        private void showSweepReward()
        {
            // Rewards are added per reward entry and then the extra rewards, as key and count
            // pairs. addComplete is called once after all of them.
            if (Singleton<ExplorationMode>.Instance.SweepMsg != null)
            {
                for (int i = 0; i < Singleton<ExplorationMode>.Instance.SweepMsg.reward.Count; i++)
                {
                    for (int j = 0; j < Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].key, Singleton<ExplorationMode>.Instance.SweepMsg.reward[i].goods[j].val);
                    }
                }
                for (int i = 0; i < Singleton<ExplorationMode>.Instance.SweepMsg.extraReward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].key, Singleton<ExplorationMode>.Instance.SweepMsg.extraReward[i].val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
        }
    }
}
