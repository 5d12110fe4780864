/*
 * Popup listing the players of both sides at one guild stronghold. OpenView stores the stronghold
 * id before opening, and the open hook requests that stronghold's roles. When the guild battle
 * model raises update code 2012, the view fills the left grid with its own side and the right grid
 * with the enemy side. The OK button sends an undo request for the same stronghold id.
 */
namespace com.game.module.GuildBattle.view {
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

    public class GuildStrongholdInfoView : BaseView<GuildStrongholdInfoView> {
        private ItemAsynCreater myItemList;
        private ItemAsynCreater enemyItemList;

        private Button btn_close;
        private Button btn_ok;
        public override string url {
            get { return "UI/GuildBattle/GuildStrongholdInfoView.assetbundle"; }
        }
        public override bool isDestroy {
            get { return true; }
        }
        public override ViewLayer layerType {
            get { return ViewLayer.TopLayer; }
        }
        public override void CloseView() {
            base.CloseView();
        }

        protected override void Init() {
            // Each grid gets an async creator that clones the grid's hidden item child as its
            // template and parents new rows under the grid itself.
            myItemList = FindChild("leftGrid").AddComponent<ItemAsynCreater>();
            myItemList.parent = myItemList.gameObject;
            myItemList.itemTemplete = FindChild("leftGrid/item");
            myItemList.itemTemplete.SetActive(false);

            enemyItemList = FindChild("rightGrid").AddComponent<ItemAsynCreater>();
            enemyItemList.parent = enemyItemList.gameObject;
            enemyItemList.itemTemplete = FindChild("rightGrid/item");
            enemyItemList.itemTemplete.SetActive(false);

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (GameObject e) => {
                CloseView();
            };
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOKClick;
        }

        protected override void HandleAfterOpenView() {
            Singleton<GuildBattleControl>.Instance.RequestFootHoldInfo(footHoldId);
        }

        public override void RegisterUpdateHandler() {
            // This subscription and the removal in CancelUpdateHandler must stay paired, or
            // DataUpdated keeps being called for this view after it closes.
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler() {
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code) {
            // Only code 2012 triggers a redraw; SetInfo then reads footholdRoleInfo from the
            // model.
            if (code == 2012) {
                SetInfo();
            }
        }

        private void SetInfo() {
            Proto.GuildWarFootholdRoleInfoMsg_55_23 info = Singleton<GuildBattleMode>.Instance.footholdRoleInfo;
            List<PCustomDataType.PFootholdRoleInfo> myInfoList = info.myInfo;
            foreach (PCustomDataType.PFootholdRoleInfo myInfo in myInfoList) {
                GuildStrongholdInfoItem item = myItemList.Add<GuildStrongholdInfoItem>();
                item.SetInfo(myInfo);
            }
            myItemList.Reposition();
            List<PCustomDataType.PFootholdRoleInfo> enemyInfoList = info.youInfo;
            foreach (PCustomDataType.PFootholdRoleInfo enemyInfo in enemyInfoList) {
                GuildStrongholdInfoItem item = enemyItemList.Add<GuildStrongholdInfoItem>();
                item.SetInfo(enemyInfo);
            }
            enemyItemList.Reposition();
            //my guild List is null
            if (myInfoList.Count == 0) {
                // With no own-side players the undo button is disabled; nothing in this view
                // enables it again.
                btn_ok.isEnabled = false;
            }
        }

        /// <summary>
        /// Set by OpenView before base.OpenView, so HandleAfterOpenView and OnOKClick both use the
        /// same stronghold.
        /// </summary>
        private ushort footHoldId;

        public void OpenView(ushort footHoldId) {
            this.footHoldId = footHoldId;
            base.OpenView();
        }

        private void OnOKClick(GameObject go) {
            Singleton<GuildBattleControl>.Instance.UnDoFoothold(footHoldId);
        }
    }
}
