/*
 * Shows a popup with one daily activity's details: name, time, required level, activity reward,
 * description and reward item icons. A caller passes the activity record to openViewByVO, which
 * stores it, records the click position and opens the view. HandleAfterOpenView then fills the
 * labels from that record. The background sprite's size is reported as the panel size, and
 * clicking the mask closes the popup.
 */
using System;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Confirm;
using PCustomDataType;
using com.game.vo;
using com.game.utils;

namespace com.game.module.Tips
{
    public class ActivityTipsView: BaseView<ActivityTipsView>
    {

        private UISprite background;
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel lab_level;
        private UILabel lab_activeReward;
        private UILabel lab_Desc;

        private SysDailyActivityVo actVO;
        /// <summary>
        /// Spawns reward icons from the "grid/item" template.
        /// </summary>
        private ItemAsynCreater itemList;

        public ActivityTipsView() : base()
        {
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Tips/ActivityTips/ActivityTipsView.assetbundle"; }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = e => { CloseView(); };
            background = FindInChild<UISprite>("bg");

            lab_name = FindInChild<UILabel>("lab_name");
            lab_time = FindInChild<UILabel>("lab_time");
            lab_level = FindInChild<UILabel>("lab_level");
            lab_activeReward = FindInChild<UILabel>("lab_activeReward");
            lab_Desc = FindInChild<UILabel>("lab_Desc");

            itemList = FindChild("grid").AddComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("grid/item");
        }

        protected override void HandleAfterOpenView()
        {
            lab_name.text = actVO.name;
            // An info value of exactly "0" gets fixed localized text; any other value is appended
            // after a prefix with line breaks turned into spaces.
            if (actVO.info.Equals("0"))
            {
                lab_time.text = LanguageManager.GetWord("ActivityTipsView_100");
            }
            else
            {
                lab_time.text = LanguageManager.GetWord("ActivityTipsView_200") + actVO.info.Replace("\n"," ");
            }
            // The required level is looked up in SysGuideLimitVo by the same id as the activity.
            SysGuideLimitVo levelVO = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)actVO.id);
            lab_level.text = string.Format(LanguageManager.GetWord("ActivityTipsView_300"), levelVO.lvl);
            lab_activeReward.text = LanguageManager.GetWord("ActivityTipsView_400") + actVO.max;
            lab_Desc.text = actVO.des;

            // Parses the rewards string into item ids, and each id gets one icon created with a
            // count of 0.
            int[] rewardItemIDs = StringUtils.GetStringToInt(actVO.rewards);
            for (int i = 0; i < rewardItemIDs.Length; i++)
            {
                ItemContainer item = itemList.Add<ItemContainer>();
                item.initContainer();
                item.setGoods((uint)rewardItemIDs[i], 0, true);
                item.updateGoodsSprite();
            }
            // Lays out the icons once they have all been added.
            itemList.Reposition();
            
        }

        public void openViewByVO(SysDailyActivityVo vo, float clickX = 0, float clickY = 0)
        {
            // The record is stored before the null check, so a null record leaves the view
            // unopened.
            actVO = vo;
            if (actVO == null)
            {
                return;
            }
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Reports the background sprite's width as the panel width, and the height below works the
        /// same way.
        /// </summary>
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
