/*
 * Lists the Facebook friends who can be invited, one toggle row per entry of
 * ActivityMode.GetInviteFriends, and passes the checked ones to MySDKManager. Rows come from a
 * pool that starts with the hidden template row and only grows. UpdateInviteInfo clones the
 * template until the pool covers the list, then fills and shows the first rows and hides the rest.
 * Opening the view resets paging to page 1. The "z" row loads the next page by raising
 * FbInviteCurPage and redrawing, and it is visible only while pages remain. Each shown row is
 * named after its list index, which InviteOnClick parses back to look up the friend's user id and
 * name.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game;
using com.game.manager;
using static com.game.Main;
using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;
using com.net;
using com.game.data;


namespace Com.Game.Module.Activity
{
    public class FbFriendListView : BaseView<FbFriendListView>
    {

        Button btnOk;
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Pool of row objects. Index 0 is the template itself, which becomes the first visible row
        /// once the list is drawn.
        /// </summary>
        List<GameObject> inviteFriends;

        Button btnClose;
        Button btnInvite;
        GameObject addMore;
        /// <summary>
        /// Set on open so that only the first draw snaps the scroll view back. Later "add more"
        /// draws keep the current scroll position.
        /// </summary>
        bool resetScrollView;
        #region 重写父类方法
        public override string url
        {
            get
            {
                return "UI/Activity/FbInviteFriendList.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            btnInvite = FindInChild<Button>("btn_ok");
            btnInvite.onClick = InviteOnClick;

            // The template row is found by its prefab name "1" and stays hidden until
            // UpdateInviteInfo renames it to item_0000 and shows it.
            baseGridItem = FindChild("right_invite/grid/1");
            baseGridItem.SetActive(false);
            baseGridItem.FindInChild<UIToggle>("ckbSelect").value = false;
            inviteFriends = new List<GameObject>();
            inviteFriends.Add(baseGridItem);

            scrollView = FindInChild<UIScrollView>("right_invite");
            grid = FindInChild<UIGrid>("right_invite/grid");
            addMore = FindChild("right_invite/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
        }
        /// <summary>
        /// No data-update subscription is made. The list is redrawn only on open and on "add more",
        /// so changes to the friend data while the view is open are not shown until one of those
        /// happens.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
           
        }
        public override void CancelUpdateHandler()
        {
        }

        protected override void HandleAfterOpenView()
        {
            resetScrollView = true;
            Singleton<ActivityMode>.Instance.FbInviteCurPage = 1;
            UpdateInviteInfo();
        }

        void UpdateInviteInfo()
        {
            List<InviteFriend> inviteInfos = Singleton<ActivityMode>.Instance.GetInviteFriends;
            // A null list leaves every row as it is and also skips the "add more" visibility, the
            // reposition and the scroll reset.
            if (inviteInfos == null) return;
     
            int friendCount = inviteInfos.Count;
            int diffCount = inviteFriends.Count;
     
            // Grows the pool by the shortfall. For example, 12 friends and a pool of 5 add 7
            // clones. When the pool is already as large as the list, the loop body never runs.
            for (int k = 0; k < friendCount - diffCount; k++)
            {
                GameObject newGridItem = Instantiate(baseGridItem) as GameObject;
                newGridItem.transform.parent = grid.transform;
                newGridItem.transform.localPosition = Vector3.zero;
                newGridItem.transform.localScale = Vector3.one;
                newGridItem.FindInChild<UIToggle>("ckbSelect").value = false;
                inviteFriends.Add(newGridItem);
            }
     
            for (int i = 0; i < inviteFriends.Count; i++)
            {
                if (i < friendCount)
                {
                    inviteFriends[i].SetActive(true);
                    // Four-digit zero padding keeps the text order of names the same as the index
                    // order, so item_0009 comes before item_0010. InviteOnClick parses the digits
                    // back, so the format must stay "item_" plus the number.
                    inviteFriends[i].name = "item_" + i.ToString().PadLeft(4, '0');
                    inviteFriends[i].FindInChild<UILabel>("ckbSelect/label").text = inviteInfos[i].name;
                }
                else
                {
                    inviteFriends[i].SetActive(false);
                }
            }

            // Shown only while the current page is below the total page count, so a single-page
            // list never offers "add more".
            addMore.SetActive(Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage);

            grid.Reposition();
            if (resetScrollView)
            {
                scrollView.ResetPosition();
                resetScrollView = false;
            }
        }
        /// <summary>
        /// The click repeats the page check, so a click that arrives after the last page is already
        /// loaded is ignored.
        /// </summary>
        void AddMoreOnClick(GameObject go)
        {
            if (Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage)
            {
                Singleton<ActivityMode>.Instance.FbInviteCurPage++;
                UpdateInviteInfo();
            }
        }
        /// <summary>
        /// Collects every active, checked row. If none is checked, it shows a message and stops.
        /// Otherwise it stores the names in ActivityMode, writes the user ids to a file, and
        /// triggers the SDK invite.
        /// </summary>
        void InviteOnClick(GameObject go)
        {
            string dataPath = Application.persistentDataPath + "/fb_to_invite_friend_list.txt";
            List<string> uids = new List<string>();
            List<string> userNames = new List<string>();
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                var tran = grid.transform.GetChild(i);
                // Hidden pool rows fail this active check, and children without a ckbSelect child
                // are dropped by the null check below.
                if (tran.gameObject.GetActive())
                {
                    GameObject ckbSelect = NGUITools.FindChild(tran.gameObject, "ckbSelect");
                    if (ckbSelect != null && ckbSelect.GetComponent<UIToggle>().value)
                    {
                        // Recovers the friend index from the row name, e.g. item_0007 gives 7,
                        // then reads the current list at that index.
                        int idx = int.Parse(tran.name.Replace("item_", string.Empty));
                        uids.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[idx].userid);
                        userNames.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[idx].name);
                    }
                }
            }
            if (uids.Count == 0)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("FbFriendListView_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }
            // Names are joined with the three-character separator "#@$" into a single string.
            Singleton<ActivityMode>.Instance.TempInviteUsers = string.Join("#@$", userNames.ToArray());
            // The comma-joined uid list overwrites the file under persistentDataPath on each
            // invite. The SDK call itself passes an empty argument, so the ids are handed over
            // only through this file.
            File.WriteAllText(dataPath, string.Join(",", uids.ToArray()));
            MySDKManager.extFunc("fb_invite_friends", string.Empty);
        }

        /// <summary>
        /// Writes the bytes to fileName, creating or truncating it, and returns true only when the
        /// write and flush complete.
        /// </summary>
        private static bool CreateFile(string fileName, byte[] bytes)
        {
            Stream fileStream = null;
            bool result = false;

            try
            {
                FileInfo file = new FileInfo(fileName);

                fileStream = new FileStream(file.FullName, FileMode.Create, FileAccess.Write);

                fileStream.Write(bytes, 0, bytes.Length);
                fileStream.Flush();

                result = true;
            }
            catch (IOException ex) {
                // Only IOException is caught; it is logged and false is returned. Other exceptions
                // propagate after the finally block closes the stream.
                Debug.LogError("写文件失败:" + ex.Message);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
            return result;
        }

        #endregion
    }
}
