/*
 * Shows why the dungeon failed and offers revive or return. OpenView stores the reason and revive
 * count before the base open. This lets HandleAfterOpenView pick the label and show the revive
 * button only for death.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Revive;
using Com.Game.Module.Role;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本失败：超时或死亡；可原地复活或回城。
    /// </summary>
    public class CopyFailView : BaseView<CopyFailView>
    {
        private CopyFailReason reason;
        private int reviveNum;
        private Button btnRevive;

        public override string url
        {
            get { return "UI/Copy/CopyFailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public void OpenView(CopyFailReason reason, int reviveNum)
        {
            this.reason = reason;
            this.reviveNum = reviveNum;
            OpenView();
        }

        protected override void Init()
        {
            btnRevive = FindInChild<Button>("btn_revive");
            btnRevive.onClick = delegate(GameObject go) { CloseView(); Singleton<ReviveView>.Instance.OpenView(reviveNum); };
            FindInChild<Button>("btn_return").onClick = ReturnOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            // The label key is built from the enum's numeric value.
            FindInChild<UILabel>("reason").text = LanguageManager.GetWord("CopyFailView_" + (int)reason);
            btnRevive.SetActive(reason == CopyFailReason.DEATH);
        }

        private void ReturnOnClick(GameObject go)
        {
            CloseView();
            // After a death, return means revive and go back to the city. Any other reason sends
            // the quit request instead.
            if (reason == CopyFailReason.DEATH)
            {
                ReviveReturnCity();
            }
            else
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
        }

        /// <summary>
        /// 复活并回主城
        /// </summary>
        public void ReviveReturnCity()
        {
            // Everything the hero's ContCutMgr runs is stopped before the relife call.
            AppMap.Instance.me.Controller.ContCutMgr.StopAll();
            Singleton<RoleMode>.Instance.ReLife(3);
        }
    }
}
