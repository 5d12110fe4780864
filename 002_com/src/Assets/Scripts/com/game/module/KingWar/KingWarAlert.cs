/*
 * Shows a small popup announcing a King War finals placement. OpenView takes the result role and
 * its rank from KingWarMode, and the popup does not open when KingWarMode has none.
 * HandleAfterOpenView then fills the name, level, a two-colour rank line, the head icon and up to
 * two reward slots from the SysKingwarFinals row for that rank. The flower button passes the shown
 * role's id to FlowerView and closes the popup; closing clears the cached role.
 */
using com.game.Public.Message;
using com.game.utils;
using com.game.consts;
using com.game.sound;
using com.game.manager;
using com.game.data;
using com.game.vo;
using PCustomDataType;
using Assets.Scripts.com.game.module.Flower;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

using com.game.module.test;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarAlert : BaseView<KingWarAlert>
    {
        public override string url
        {
            get
            {
                return "UI/KingWar/KingWarAlertView.assetbundle";
            }
        }
        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.MiddleLayer;
            }
        }
        public override global::com.game.module.test.ViewType viewType
        {
            get
            {
                return global::com.game.module.test.ViewType.CityView;
            }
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



        private UILabel txtName;
        private UILabel txtLv;
        private UILabel txtFightPoint;
        private UILabel txtDesc;
        private UILabel txtRank;
        private UISprite spHeadIcon;
        private Button btnClose;
        private Button btnFlower;
        private Button btnVip;
        private ItemContainer reward1;
        private ItemContainer reward2;
        /// <summary>
        /// Winning role and its placement, both set in OpenView; HandleAfterOpenView reads both of
        /// them, and HandleBeforeCloseView sets playerVo back to null.
        /// </summary>
        private PKwFinalRole playerVo;
        private byte rank;
        protected override void Init()
        {
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            txtLv = NGUITools.FindInChild<UILabel>(gameObject, "window/head/lv");
            txtFightPoint = NGUITools.FindInChild<UILabel>(gameObject, "window/zhanli/zhanliTxt");
            txtRank = NGUITools.FindInChild<UILabel>(gameObject, "window/rank");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
            spHeadIcon = NGUITools.FindInChild<UISprite>(gameObject, "window/head/icon");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
            btnVip = NGUITools.FindInChild<Button>(gameObject, "window/btn_vip");
            btnFlower = NGUITools.FindInChild<Button>(gameObject, "window/btn_flower");
            // Both reward slots are drawn at 70% size; the zero z scale flattens them, which does
            // not affect a flat UI sprite.
            reward1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/item1")).initContainer();
            reward1.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            reward2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/item2")).initContainer();
            reward2.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            btnFlower.onClick = onFlowerClick;
            btnClose.onClick = onCloseClick;
        }

        protected override void HandleAfterOpenView()
        {
            txtName.text = playerVo.name;
            txtLv.text = playerVo.lvl.ToString();
            txtDesc.text = LanguageManager.GetWord("KingWarAlert_200");// "恭喜你获得";

            // Only ranks 1 to 3 have text here; for any other rank, txtRank keeps whatever text it
            // held before.
            switch (rank)
            {
                case 1:
                    // Each rank line joins a white lead-in word with a gold rank word, both taken
                    // from LanguageManager.
                    txtRank.text = global::com.game.utils.ColorUtils.GetColorText("[FFFFFF]", LanguageManager.GetWord("KingWarAlert_300")) + global::com.game.utils.ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("KingWarAlert_400"));//"第一名";
                    break;
                case 2:
                    txtRank.text = ColorUtils.GetColorText("[FFFFFF]", LanguageManager.GetWord("KingWarAlert_600"))
                        + ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("KingWarAlert_700"));//"第二名";
                    break;
                case 3:
                    txtRank.text = ColorUtils.GetColorText("[FFFFFF]", LanguageManager.GetWord("KingWarAlert_900")) + ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("KingWarAlert_1000"));// "第三名";
                    break;
            }

            // The finals table is keyed by rank, so rank 2 reads the row with id 2. Each
            // server_awards entry is a pair of goods id and count.
            SysKingwarFinals kingwarFinals = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysKingwarFinals>(rank);
            // The slots are filled only when there are at least two award entries. A single entry
            // leaves both slots untouched.
            if (kingwarFinals.server_awards.Length > 1)
            {
                // Each entry needs both a goods id and a count. A shorter entry leaves its slot
                // showing earlier content.
                if (kingwarFinals.server_awards[0].Length > 1)
                {
                    reward1.setGoods((uint)kingwarFinals.server_awards[0][0], 0, true);
                    reward1.updateGoodsSprite();
                    reward1.setItemCount((uint)kingwarFinals.server_awards[0][1], false, true);
                }
                if (kingwarFinals.server_awards[1].Length > 1)
                {
                    reward2.setGoods((uint)kingwarFinals.server_awards[1][0], 0, true);
                    reward2.updateGoodsSprite();
                    reward2.setItemCount((uint)kingwarFinals.server_awards[1][1], false, true);
                }

            }


            spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The head sprite is chosen by the role's job, not by the role's own id.
            spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);

        }

        protected override void HandleBeforeCloseView()
        {
            playerVo = null;
        }

        /// <summary>
        /// The winner is fetched before base.OpenView so that rank and playerVo are set when
        /// HandleAfterOpenView reads them. A null result ends the call without opening the view.
        /// </summary>
        public override void OpenView()
        {
            PKwWinner vo = Singleton<KingWarMode>.Instance.GetKingWarResultTipsRole();
            if (vo == null) return;
            rank = vo.rank;
            playerVo = vo.role;
            base.OpenView();
        }


        private void onFlowerClick(GameObject go)
        {
            // playerVo.id is read before CloseView, because HandleBeforeCloseView clears playerVo.
            Singleton<FlowerView>.Instance.OpenView(playerVo.id);
            this.CloseView();

        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
