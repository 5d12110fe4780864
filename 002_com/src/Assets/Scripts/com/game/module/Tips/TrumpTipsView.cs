/*
 * Shows a tooltip for one trump (the main trump) and, when one is given, the group of trumps that
 * goes with it. Callers pick an openView overload, which stores the popup rule and the main
 * TrumpVo and, for group sources, fills trumpVOList, then opens the view. HandleAfterOpenView
 * fills the labels, stars and icon, and clones one grid item per group member. CloseView destroys
 * those clones and empties the list, so the next open starts clean. The panel size reported to the
 * base class is the background sprite's size, which changes with whether a group is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.game.utils;
using com.game.Public.UICommon;
using PCustomDataType;
namespace Assets.Scripts.com.game.module.Tips
{
    class TrumpTipsView : BaseView<TrumpTipsView>
    {
		public override string url { get { return "UI/Tips/TrumpTips/TrumpTipsView.assetbundle"; } }
        public override bool IsAdaptive { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        /// <summary>
        /// The trump shown in the header; every openView overload sets it before OpenView, and
        /// HandleAfterOpenView reads it without a null check.
        /// </summary>
        public TrumpVo trumpVo;
        /// <summary>
        /// Extra trumps shown in the grid row; only the LingBaoGroupItemVO and PTrumpSetSnapshot
        /// overloads fill it, and CloseView empties it.
        /// </summary>
        public List<TrumpVo> trumpVOList = new List<TrumpVo>();
        /// <summary>
        /// Grid clones made for trumpVOList, kept so CloseView can destroy them.
        /// </summary>
        public List<GameObject> trumpItemList = new List<GameObject>();

        UILabel txtTitle;
        UILabel txtName;
        UILabel txtSkillName;
        UILabel txtSkillDesc;
        UILabel txtFightPoint;
        UILabel txtLv;
        UISprite spTrumpType;
        GameObject headGo;
        Button btnClose;

        UISprite tipsbg; //背景

        GameObject trumpGO;
        GameObject trumpItemTemp;
        UIGrid trumpGrid;

        protected override void Init()
        {
            headGo = NGUITools.FindChild(gameObject, "window/top/head");
            tipsbg = FindInChild<UISprite>("window/bg/diban");
            txtTitle = FindInChild<UILabel>("window/bg/title");
            txtName = FindInChild<UILabel>("window/top/name");
            txtFightPoint = FindInChild<UILabel>("window/top/label_power_value");
            txtSkillName = FindInChild<UILabel>("window/skill/name");
            txtSkillDesc = FindInChild<UILabel>("window/skill/desc");
            spTrumpType = FindInChild<UISprite>("window/top/typeIcon");
            txtLv = FindInChild<UILabel>("window/top/head/lv");
            btnClose = FindInChild<Button>("window/btn_close");
            btnClose.onClick = CloseView;
            // The close button starts hidden, and HandleAfterOpenView shows it only under the
            // manual rule; clicking the mask closes the view under either rule.
            btnClose.SetActive(false);

            FindInChild<UIWidgetContainer>("mask").onClick += this.CloseView;
        }
        protected override void HandleAfterOpenView()
        {
            // Under the auto rule the tip closes when the press is released, so only the manual
            // rule needs a visible close button.
            btnClose.SetActive(this.popupRule == Com.Game.Module.Tips.PopupRule.B_ManualRule);

            txtName.text = TrumpLogic.GetGradeDes(trumpVo.pTrump.quality, trumpVo.Name, true);
            txtFightPoint.text = trumpVo.fight.ToString();
            txtLv.text = "Lv." + trumpVo.pTrump.level;

            SysSkillBaseVo tSkill = BaseDataMgr.instance.GetSysSkillBaseVo(trumpVo.talentSkill);

            txtSkillName.text = trumpVo.SysTrump.control ? LanguageManager.GetWord("TrumpTipsView_100") :
                 LanguageManager.GetWord("TrumpTipsView_200");
            txtSkillDesc.text = tSkill.name + "：\n" + tSkill.desc;
            txtTitle.text = trumpVo.SysTrump.control ? LanguageManager.GetWord("TrumpTipsView_300") :
                    LanguageManager.GetWord("TrumpTipsView_400");

            spTrumpType.spriteName = UIUtils.GetFiveImageName(trumpVo.SysTrump.title);

            // Star children are named 1 to 7, and the first pTrump.star of them stay visible; star
            // = 3 shows 1, 2 and 3 and hides 4 to 7.
            for (int i = 1; i <= 7; i++)
            {
                FindChild("window/top/stars/" + i).SetActive(i <= trumpVo.pTrump.star);
            }
            Singleton<ItemManager>.Instance.InitItem(headGo, trumpVo.trumpId, ItemType.Trump);
            NGUITools.FindInChild<UISprite>(headGo, "pzk").spriteName = TrumpLogic.GetTrumpColorBorder(trumpVo.pTrump.quality);

            // The fight label shows the main trump plus every group member; main 1000 with members
            // 500 and 300 displays 1800.
            uint fightPoint = trumpVo.fight;
            trumpGO = FindChild("window/trump");
            trumpGO.SetActive(trumpVOList.Count > 0);
            if (trumpVOList != null && trumpVOList.Count > 0)
            {
                // The background grows to 435 to make room for the group row; without a group it
                // is set to 350, and GetPanelHeight reports whichever was chosen.
                tipsbg.height = 435;
                trumpGrid = this.FindInChild<UIGrid>("window/trump/grid");
                trumpItemTemp = this.FindChild("window/trump/grid/item");
                // The template stays hidden, and only its clones are shown, so it never appears as
                // an empty extra slot.
                trumpItemTemp.SetActive(false);
                // This loop variable shadows the trumpVo field, so inside the loop trumpVo means
                // the group member, not the header trump.
                foreach (TrumpVo trumpVo in trumpVOList)
                {
                    GameObject trumpItem = NGUITools.AddChild(trumpGrid.gameObject, trumpItemTemp);
                    trumpItem.SetActive(true);
                    // Each clone gets a TrumpContainer at scale 0.5 if it has none, and is added
                    // to trumpItemList so that CloseView can remove it.
                    TrumpContainer trumpContainer = trumpItem.AddMissingComponent<TrumpContainer>().initContainer(0.5f);
                    trumpContainer.setTrumpVO(trumpVo, true);
                    trumpItemList.Add(trumpItem);
                    fightPoint += trumpVo.fight;
                }
                txtFightPoint.text = fightPoint.ToString();
                trumpGrid.Reposition();
            }
            else
            {
                tipsbg.height = 350;
            }
        }

        /// <summary>
        /// Builds the TrumpVo from a config id; trumpVOList is left as it is, and CloseView empties
        /// it, so after a close no group row appears.
        /// </summary>
        public void openViewByTrumpId(uint trumpId, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.popupRule = rule;
            this.trumpVo = TrumpLogic.CreateTrumpVo(trumpId);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }
        public void openViewByTrumpVo(TrumpVo trumpVo, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.popupRule = rule;
            this.trumpVo = trumpVo;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }
        public void openViewByTrumpVo(PTrump ptrump, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.popupRule = rule;
            this.trumpVo = TrumpLogic.CreateTrumpVo(ptrump);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// The group's own lingbaoID becomes the header trump and each id in trumpIDList becomes a
        /// grid member, all looked up with the same groupType.
        /// </summary>
        public void openViewByTrumpVo(LingBaoGroupItemVO groupItem, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.popupRule = rule;
            this.trumpVo = TrumpChoiceMode.Instance.getTrumpVoById(groupItem.lingbaoID, groupItem.groupType);
            this.trumpVOList.Clear();
            if (groupItem.trumpIDList.Count > 0)
            {
                foreach (uint id in groupItem.trumpIDList)
                {
                    TrumpVo vo = TrumpChoiceMode.Instance.getTrumpVoById(id, groupItem.groupType);
                    this.trumpVOList.Add(vo);
                }
            }
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }
        /// <summary>
        /// The first snapshot entry becomes the header trump, and entries 1 to Count-1 become the
        /// group; a one-entry snapshot gives no group row.
        /// </summary>
        public void openViewByTrumpVo(PTrumpSetSnapshot pTrumpSetSnapshot, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            this.popupRule = rule;
            this.trumpVo = TrumpLogic.CreateTrumpVo(pTrumpSetSnapshot.list[0]);
            trumpVOList.Clear();
            if (pTrumpSetSnapshot.list.Count > 1)
            {
                for (int i = 1; i < pTrumpSetSnapshot.list.Count; i++)
                {
                    this.trumpVOList.Add(TrumpLogic.CreateTrumpVo(pTrumpSetSnapshot.list[i]));
                }
            }

            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        void CloseView(GameObject go)
        {
            CloseView();
        }

        public override void CloseView()
        {
            trumpVOList.Clear();
            foreach (GameObject item in trumpItemList)
            {
                // Destroy only takes effect at the end of the frame, so the clone is detached
                // first; that way it no longer sits under the grid.
                item.transform.parent = null;
                UnityEngine.Object.Destroy(item);
            }
            trumpItemList.Clear();
            base.CloseView();
        }

        /// <summary>
        /// Both sizes come from the background sprite, so they reflect the height chosen in
        /// HandleAfterOpenView.
        /// </summary>
        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
