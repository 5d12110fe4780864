/*
 * Shows the Facebook invite reward tiers with the player's invite count and lets the player claim
 * reached tiers or send an invite share. Opening the view asks ActivityMode for fresh invite data
 * and draws whatever is cached at once. While the view is open, a dataUpdated event with code 14
 * redraws it. Rows come from a growing pool seeded with the hidden template row. Each shown row is
 * named after its tier id, which the claim handler reads back from the button's parent to request
 * that tier. Every grid reposition also resets the scroll view.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game;
using static com.game.Main;
using com.game.utils;
using System;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.net;


namespace Com.Game.Module.Activity {
    public class FbInviteView : BaseView<FbInviteView>
    {
        UILabel labInviteNum;
        Button btnShare;

        Button btnInvite;
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Pool of row GameObjects. It is distinct from the local list of the same name in
        /// UpdateInviteInfo, which holds the tier data.
        /// </summary>
        List<GameObject> inviteRewards;

        Button btnClose;
        #region
        public override string url
        {
            get
            {
                return "UI/Activity/FbInviteView.assetbundle";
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
        protected override void Init()
        {
            btnClose = gameObject.FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject obj)
            {
                CloseView();
            };
            labInviteNum = FindInChild<UILabel>("invitehead/num");
            btnShare = FindInChild<Button>("invitehead/btn_share");
            // The share button starts hidden; SetShareInfo is the only code in this view that can
            // show it again.
            btnShare.SetActive(false);
            btnInvite = FindInChild<Button>("invitehead/btn_invite");

            baseGridItem = FindChild("right_invite/grid/1");
            baseGridItem.SetActive(false);
            inviteRewards = new List<GameObject>();
            inviteRewards.Add(baseGridItem);

            scrollView = FindInChild<UIScrollView>("right_invite");
            grid = FindInChild<UIGrid>("right_invite/grid");
            // Because every Reposition also resets the scroll view, each redraw jumps the list
            // back to its start.
            grid.onReposition = scrollView.ResetPosition;
            btnInvite.onClick = inviteOnClick;
        }
        public override void RegisterUpdateHandler()
        {
            // Paired with the removal in CancelUpdateHandler, so a closed view stops receiving
            // redraw events.
            Singleton<ActivityMode>.Instance.dataUpdated += updateInviteInfoHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= updateInviteInfoHandler;
        }

        void updateInviteInfoHandler(object sender, int code)
        {
            // Only update code 14 triggers a redraw; other ActivityMode codes are ignored here.
            if (code == 14)
            {
                UpdateInviteInfo();
            }
        }
        protected override void HandleAfterOpenView()
        {
            // The reply to this request arrives later through dataUpdated. The draw right after it
            // uses whatever is cached, and returns early if that is still null.
            Singleton<ActivityMode>.Instance.ApplyFbInviteInfo();
            UpdateInviteInfo();
        }
        void SetShareInfo()
        {
            // Visible only when the share reward has not been taken and CheckTodayFbShare returns
            // true.
            btnShare.SetActive(Singleton<ActivityMode>.Instance.IsFbShareReward == false && Singleton<ActivityMode>.Instance.CheckTodayFbShare());
        }
        void UpdateInviteInfo()
        {
            // This local list holds the tier data, while this.inviteRewards below is the pool of
            // rows.
            List<PFbInviteGoods> inviteRewards = Singleton<ActivityMode>.Instance.FbInviteRewards;
            if (inviteRewards == null) return;
            // The count comes from ActivityMode.InviteNum, the same value initGridItem compares
            // each tier against.
            labInviteNum.text = string.Format("Invited Friends: {0}", Singleton<ActivityMode>.Instance.InviteNum);
            int rewardCount = inviteRewards.Count;
            int diffCount = this.inviteRewards.Count;

            // Adds clones for the shortfall only. For example, 6 tiers and a pool of 1 add 5 rows,
            // and a pool that is already large enough adds none.
            for (int k = 0; k < rewardCount - diffCount; k++)
            {
                GameObject newGridItem = Instantiate(baseGridItem) as GameObject;
                newGridItem.transform.parent = grid.transform;
                newGridItem.transform.localPosition = Vector3.zero;
                newGridItem.transform.localScale = Vector3.one;
                this.inviteRewards.Add(newGridItem);
            }

            for (int i = 0; i < this.inviteRewards.Count; i++)
            {
                if (i < rewardCount)
                {
                    initGridItem(this.inviteRewards[i], inviteRewards[i]);
                }
                else
                {
                    this.inviteRewards[i].SetActive(false);
                }
            }

            grid.Reposition();
        }
        private void initGridItem(GameObject go, PFbInviteGoods data)
        {
            UILabel lab = go.FindInChild<UILabel>("desc");
            // The tier id doubles as the invite-count threshold. It is shown in the label and
            // compared with InviteNum below.
            lab.text = String.Format("เชิญ{0}คนจะได้รับ",data.id);
            GameObject itemObj = go.FindChild("item");
            ItemContainer itemContainer = itemObj.GetComponent<ItemContainer>();
            if (itemContainer == null)
            {
                itemContainer = itemObj.AddComponent<ItemContainer>();
                itemContainer.initContainer();
            }
            // Only the first goods entry of the tier is shown, and an empty goodsList throws here.
            itemContainer.setGoods((uint)data.goodsList[0].key, 0, true);
            itemContainer.setItemCount((uint)data.goodsList[0].val, true, false);
            itemContainer.updateGoodsSprite();

            // InviteGetReward parses this name back as a ushort, so tier ids must fit in 0 to
            // 65535.
            go.name = data.id.ToString();

            Button btnGet = go.FindInChild<Button>("btn_get");
            btnGet.isEnabled = false;
            // State 0 shows the claimed text with the button disabled. Any other state enables the
            // button only when the tier is reached. For example, tier 5 stays disabled with
            // InviteNum 3 and becomes enabled with InviteNum 5.
            if (data.state == 0)
            {
                btnGet.label.text = "ได้รับแล้ว";
            }
            else
            {
                if (data.id <= Singleton<ActivityMode>.Instance.InviteNum)
                {
                    btnGet.isEnabled = true;
                    btnGet.label.text = "รับ";
                }
                else
                {
                    btnGet.label.text = "ยังไม่ถึง";
                }
            }
            // Assigned rather than added, so a reused row keeps exactly one click handler across
            // redraws.
            btnGet.onClick = InviteGetReward;

            go.SetActive(true);
        }

        void InviteGetReward(GameObject go)
        {
            // go is the button, so its parent is the row whose name holds the tier id set in
            // initGridItem.
            ushort idLv = ushort.Parse(go.transform.parent.name);
            Singleton<ActivityMode>.Instance.GetFbInviteReward(idLv);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(go.GetComponent<Button>());
        }

        public void FacebookShare()
        {
            string str_URL = "https://mobile.game-portal.example/links/mw";
            string str_Subject = "1สงครามจอมยุทธ์สุดมัน";
            // The share link and the image link are sent together as one string, separated by "|".
            str_URL += "|https://mw.game-portal.example/share/myth_wars_share.png";
            string str_Message = "เกมแรกเกมเดียวในมือถือ ที่มีระบบแต่งงาน , PVP , ตะลุมบอล , PVP ข้ามเซิร์ฟ แบบ Real-Time ในเกมเดียว";
            MySDKManager.FacebookShare(str_Subject, str_URL, str_Message);
        }
        void inviteOnClick(GameObject go)
        {
            var title = "2Myth Wars";
            var desc = "play Myth Wars";
            var datetime = TimeUtil.GetServerDateTime();
            // The link argument joins the player id and the server month with "|". For example,
            // player 123 in March sends "123|3".
            MySDKManager.FacebookShare(title, MeVo.instance.Id + "|" + datetime.Month, desc);
        }
        void px(GameObject obj)
        {
            CloseView();
        }
        #endregion
        
    }
}
