/*
 * Shows up to three attack targets in a city-level window. Opening the view asks ZiFuControl for
 * the attack list. The result arrives later as a ZiFuMode dataUpdated event with UPDATE_CODE_3,
 * which calls updateView to fill the role slots from zifuAttackInfo. updateView also shows the
 * remaining attack count and the gold cost of a refresh. The refresh button asks the control for a
 * new list, and every slot item is destroyed before the view closes.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.utils;
using com.net;
using com.game.sound;

namespace Assets.Scripts.com.game.module.ZiFu
{
    internal class ZiFuAttackView : BaseView<ZiFuAttackView>
    {
        private List<ZiFuRoleItemView> roleList = new List<ZiFuRoleItemView>();
        private UILabel txtCount;
        private UILabel txtFreshCost;
        private GameObject noneGo;

        private Button btnRefresh;

        public override string url
        {
            get
            {
                return "UI/ZiFu/ZiFuAttackView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        protected override void Init()
        {
            // The list is rebuilt on every Init, so items from an earlier build are dropped and
            // the three slots are always recreated.
            roleList = new List<ZiFuRoleItemView>();
            // Slot 1 is the item already in the prefab at "window/1". Slots 2 and 3 are clones of
            // it under the same parent. For example, when i is 2, roleList[0] is cloned, moved to
            // the local position of the placeholder "window/2" and stored at index 1.
            for (int i = 1; i <= 3; i++)
            {
                if (i == 1)
                {
                    roleList.Add(new ZiFuRoleItemView(NGUITools.FindChild(gameObject, "window/1"),ZifuRoleItemType.attack));
                }
                else
                {
                    roleList.Add(new ZiFuRoleItemView(NGUITools.AddChild(roleList[0].gameObject.transform.parent.gameObject, roleList[0].gameObject), ZifuRoleItemType.attack));
                    roleList[i - 1].gameObject.transform.localPosition = NGUITools.FindChild(gameObject, "window/" + i).transform.localPosition;
                }
                // Every slot starts hidden until list data arrives.
                roleList[i - 1].gameObject.SetActive(false);
            }
            FindInChild<Button>("window/btn_close").onClick = (go1) =>
            {
                CloseView();
            };

            btnRefresh = FindInChild<Button>("window/btn_refresh");
            txtCount = FindInChild<UILabel>("window/count");
            // Both labels stay blank until updateView runs.
            txtCount.text = string.Empty;
            txtFreshCost = FindInChild<UILabel>("window/jinbi/num");
            txtFreshCost.text = string.Empty;
            noneGo = FindChild("window/none");
            noneGo.SetActive(false);
            btnRefresh.onClick = onBtnRefreshClick;
        }

        protected override void HandleAfterOpenView()
        {
            // The list arrives asynchronously, so the slots are filled later in DataUpdated and
            // not here.
            Singleton<ZiFuControl>.Instance.RequestAttackList();
        }

        protected override void HandleBeforeCloseView()
        {
            for (int i = 0; i < roleList.Count; i++)
            {
                roleList[i].destroy();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only events from ZiFuMode itself with code UPDATE_CODE_3 redraw the view; any other
            // sender or code is ignored.
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_3)
                {
                    updateView();
                }
            }
        }

        public void updateView()
        {
            ZifuAttackListMsg_60_8 info = Singleton<ZiFuMode>.Instance.zifuAttackInfo;
            // The placeholder shows only when the list is empty.
            noneGo.SetActive(info.list.Count <= 0);
            for (int i = 0; i < roleList.Count; i++)
            {
                // Entries past the third are not shown. If the list has two entries, slots 1 and 2
                // are filled and slot 3 is hidden.
                if (i < info.list.Count)
                {
                    roleList[i].updateView(info.list[i],ZifuRoleItemType.none);
                }
                else
                {
                    roleList[i].gameObject.SetActive(false);
                }
            }
            // Shows the attacks left. For example, attackMax 5 and attackNum 2 display "3".
            txtCount.text = (info.attackMax - info.attackNum).ToString();
            // The gold field of price record 4402 is parsed into integers, and only the first one
            // is shown as the cost.
            txtFreshCost.text = StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysPriceVo>(4402).gold)[0].ToString();
        }

        private void onBtnRefreshClick(GameObject go)
        {
            Singleton<ZiFuControl>.Instance.RequestRefreshAttackList();
        }
    }
}
