/*
 * Shows a tooltip for either a star entry or an order entry, each loaded by id from its data
 * table. The two open methods set the mode, load the record, store the click position and call
 * OpenView. HandleAfterOpenView then fills the icon, name, info and description in the way that
 * mode needs. CloseView clears both records before the base close.
 */
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace com.game.module.PowerStar
{
    public class PowerStarTips : BaseView<PowerStarTips>
    {
        private UISprite img_icon;
        private UILabel lab_name;
        private UILabel lab_info;
        private UILabel lab_desc;

        /// <summary>
        /// Only one of these two records is used per open, as chosen by type; CloseView resets both
        /// to null.
        /// </summary>
        public SysPowerStarVo starVO;
        public SysPowerOrderVo orderVO;

        private UISprite background;
        /// <summary>
        /// Set by the open method that was called last; STAR uses starVO, and any other value uses
        /// orderVO.
        /// </summary>
        private PowerStarTipsType type;

        public override string url
        {
            get { return "UI/Tips/PowerStarTips/PowerStarTips.assetbundle"; }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            img_icon = FindInChild<UISprite>("img_icon");
            lab_name = FindInChild<UILabel>("lab_name");
            lab_info = FindInChild<UILabel>("lab_info");
            lab_desc = FindInChild<UILabel>("lab_desc");

            background = FindInChild<UISprite>("background");
        }

        protected override void HandleAfterOpenView()
        {
            if (type == PowerStarTipsType.STAR)
            {
                // A null record skips the whole refresh, so the labels keep whatever the last tip
                // showed.
                if (starVO != null)
                {
                    img_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    // The star icon comes from the common atlas as "Ball_" plus the record's res
                    // value, sized 136×84.
                    img_icon.spriteName = "Ball_" + starVO.res;
                    img_icon.SetDimensions(136, 84);
                    lab_name.text = starVO.name;
                    lab_info.text = starVO.info;
                    lab_desc.text = starVO.desc;
                }
            }
            else
            {
                if (orderVO != null)
                {
                    // Every order tip uses the same fixed icon and localized title at 80×80, with
                    // the info line cleared.
                    img_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    img_icon.spriteName = "610019";
                    img_icon.SetDimensions(80, 80);
                    lab_name.text = LanguageManager.GetWord("PowerStarTips_100");
                    lab_info.text = string.Empty;
                    lab_desc.text = orderVO.desc;
                }
            }  
        }

        public void openViewByStarID(uint starId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.type = PowerStarTipsType.STAR;
            // The record is loaded before OpenView, so HandleAfterOpenView finds it already set.
            starVO = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(starId);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public void openViewByOrderID(uint orderId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.type = PowerStarTipsType.ORDER;
            orderVO = BaseDataMgr.instance.GetDataById<SysPowerOrderVo>(orderId);
            SetClickWorldPos(clickX, clickY);
            OpenView();

        }

        public override void CloseView()
        {
            // Both records are cleared before the base close, so a later open whose lookup fails
            // shows nothing new instead of refilling from stale data.
            this.starVO = null;
            this.orderVO = null;
            base.CloseView();
        }


        public override float GetPanelWidth()
        {
            return background.width;
        }

        public override float GetPanelHeight()
        {
            return background.height;
        }

    }
}
