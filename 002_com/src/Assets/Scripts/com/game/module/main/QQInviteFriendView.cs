/*
 * Shows an invite message with its reward items and sends the player out to an app-store page to
 * invite friends or see invite progress. ShowInfo stores the server message and opens the view.
 * HandleAfterOpenView then fills the text, the reward grid and the progress button from that
 * message, so ShowInfo has to come before the view is shown. Both buttons first scan the installed
 * packages for YYBPackageName. If it is missing, they show a localized error and keep the popup
 * open; otherwise they close it and open a link through AppNet.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.module.main;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.cmd;
using com.game;

namespace Assets.Scripts.com.game.module.main
{
    class QQInviteFriendView: BaseView<QQInviteFriendView>
    {
        private UILabel content;
        private UIGrid grid;
        private GameObject rewardTemp;
        private Button goBtn;
        private Button btnProgress;
        /// <summary>
        /// This is read each time the view opens to show or hide the progress button, so it has to
        /// be set before ShowInfo.
        /// </summary>
        public bool bShowProgress = false;
        private GiftQqInviteFriendMsg_29_39 _showData;
        public string YYBPackageName = "com.tencent.android.qqdownloader";
        public override string url
        {
            get { return "UI/Main/QQInviteAlert.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsFullUI
        {
            get
            {
                return false;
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
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            content = FindInChild<UILabel>("name");
            content.text = string.Empty;
            grid = FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The grid's first item serves only as a template: it stays hidden, and each reward
            // gets an active clone of it.
            rewardTemp.SetActive(false);
            goBtn = FindInChild<Button>("btn_invite");
            btnProgress = FindInChild<Button>("btn_progress");

            goBtn.onClick = inviteOnClick;
            btnProgress.onClick = progressOnClick;
        }

        private void inviteOnClick(GameObject temp)
        {
            bool isInstalled = false;
            List<string> appList = AppNet.main.GetInstalledPackages();
            for (int i = 0; i < appList.Count;i++)
            {
                if (appList[i] == YYBPackageName)
                {
                    isInstalled = true;
                    break;
                }
            }
            if (!isInstalled)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_100"));
                return;
            }

            // Only the invite path records the local invite value on MainTopRightView; the
            // progress path skips that step.
            CloseView();
            Singleton<MainTopRightView>.Instance.SetQQInviteLocalValue();
            AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fgameopt.qq.com%2fGetMyappInviteForApp%3faction%3dgetInviteList%26pkgname%3dcom.tencent.tmgp.dz");
        }

        private void progressOnClick(GameObject temp)
        {
            bool isInstalled = false;
            List<string> appList = AppNet.main.GetInstalledPackages();
            for (int i = 0; i < appList.Count; i++)
            {
                if (appList[i] == YYBPackageName)
                {
                    isInstalled = true;
                    break;
                }
            }
            if (!isInstalled)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_200"));
                return;
            }

            CloseView();
            AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fappicsh.qq.com%2fcgi-bin%2fappstage%2fmyapp_welfare_center%3ftpl%3d1%26cmd%3dinvite%26pkgname%3dcom.tencent.tmgp.dz%26entr%3dyybgameinvite");
        }

        /// <summary>
        /// _showData is kept for HandleAfterOpenView, and if the view opens without it, reading its
        /// content throws.
        /// </summary>
        public void ShowInfo(GiftQqInviteFriendMsg_29_39 msg)
        {
            _showData = msg;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.CloseView();
            content.text = _showData.content;
            btnProgress.SetActive(bShowProgress);
            // Each goods entry supplies an item id as key and a count as val. Each clone is
            // initialised, given the id and count and redrawn, and the grid then lays out all
            // clones at once.
            foreach (PKeyValue keyVal in _showData.goodsList)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, rewardTemp);
                obj.SetActive(true);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                ic.setGoods(keyVal.key, 0, true);
                ic.setItemCount(keyVal.val, true);
                ic.updateGoodsSprite();
            }
            grid.Reposition();
        }
    }
}
