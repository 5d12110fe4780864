/*
 * Fills one row of a trump selection list. Init binds the element sprite, three star sprites, the
 * name and fight labels, and an item container whose click is routed to FaboOnClick. SetTrumpInfo
 * stores the trump and the SelectFromMode it was given. It then shows the icon, a name chosen by
 * that mode, fight power, the element sprite and the star count; a null trump hides the row
 * instead. Clicks report the trump id to TrumpSelectView only in RentSelectVieMode and are ignored
 * in every other mode.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.Public.UICommon;
using com.game.manager;
using Com.Game.Module.Tips;
using com.game.module.test;

namespace Com.Game.Module.Guild
{
    public class TrumpSelectItem
    {
        public GameObject trumpExpGameObejct;
        private TrumpVo trumpInfo;

        private ItemContainer item;

        private UILabel labName;
        private UILabel labLevel;

        private UISprite fiveIcon;
        private List<UISprite> starIcons;

        private UISlider sldExp;

        private UILabel labFight;

        private SelectFromMode fromMode;

        private UILabel labLevelUp;

        private int num;
        private bool isPress;
        private int totalExp;

        public TrumpSelectItem()
        {
        }

        public void Init(GameObject obj)
        {
            trumpExpGameObejct = obj;
            initView();
        }

        private void initView()
        {

            fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/icon");
            starIcons = new List<UISprite>();
            // Exactly three star sprites, star0 to star2, are bound here, and SetTrumpInfo indexes
            // this list from 0 to 2.
            for (int i = 0; i < 3; i++)
            {
                UISprite starIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/stars/star" + i);
                starIcons.Add(starIcon);
            }

            labName = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "name");

            labFight = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "fight");

            labLevel = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "level");
            fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/icon");
           
            sldExp = NGUITools.FindInChild<UISlider>(trumpExpGameObejct, "psb_exp");

            GameObject itemObj = NGUITools.FindChild(trumpExpGameObejct, "wupin");
            item = itemObj.AddMissingComponent<ItemContainer>();
            item.initContainer();
            Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            item.onClick = FaboOnClick;
        }

        private void FaboOnClick(GameObject go)
        {
            // fromMode comes from the last SetTrumpInfo call; before the first call it holds the
            // enum's default value.
            if (SelectFromMode.RentSelectVieMode == fromMode)
            {
                Singleton<TrumpSelectView>.Instance.trumpOnClick(trumpInfo.pTrump.id);
            }
        }

        public void SetTrumpInfo(TrumpVo info, SelectFromMode mode)
        {
            fromMode = mode;
            this.trumpInfo = info;
            // A null trump hides the row and returns before any widget is touched, but the mode
            // and the null trumpInfo are still stored.
            if (null == trumpInfo)
            {
                trumpExpGameObejct.SetActive(false);
                return;
            }

            Singleton<ItemManager>.Instance.InitItem(item, trumpInfo.SysTrump.id, ItemType.Trump);
            if (SelectFromMode.RentSelectVieMode == fromMode)
            {
                labName.text = trumpInfo.pTrump.ownerName;
            }
            else
            {
                labName.text = trumpInfo.Name.ToString();
            }
            labFight.text = LanguageManager.GetWord("TrumpSelectItem_100") + trumpInfo.fight;
            fiveIcon.spriteName = UIUtils.GetFiveImageName(trumpInfo.SysTrump.title);
            // Fills the three stars from the left: a star of 2 gives star02, star02, star01. Any
            // value above 3 still shows only three filled stars.
            for (int i = 0; i < 3; i++)
            {
                if (i < trumpInfo.pTrump.star)
                {
                    starIcons[i].spriteName = "star02";
                }
                else
                {
                    starIcons[i].spriteName = "star01";
                }
            }

            trumpExpGameObejct.SetActive(true);
           
        }
    }
}
