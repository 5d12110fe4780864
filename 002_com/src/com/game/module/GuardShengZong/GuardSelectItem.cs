/*
 * Drives one row of the guard teammate selection list. Init looks up the row's labels, sprites,
 * buttons and four trump slots, and must run before SetItemInfo. SetItemInfo hides the row for
 * null or shows one of three states (chosen in GuardSelectView, flag 1, or selectable) and fills
 * text, head icon and trump slots. The fight button passes the teammate to
 * GuardSelectView.SelectRole, and the head button opens OtherInfoView for its role id.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Utils;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Role;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardSelectItem
    {
        public GameObject itemObejct;
        /// <summary>
        /// Teammate shown in this row; null while the row is hidden.
        /// </summary>
        private PDefendTeammate itemInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labFight;
        private Button btnFight;
        private UISprite headIcon;
        private Button headButton;
        private UISprite yesSprite;
        private UISprite graySprite;
        private UILabel summonedLabel;
        private UILabel summoningLabel;
        private UISprite neikuangIcon;

        private List<TrumpContainer> trumpObjs;

        public GuardSelectItem()
        {

        }

        public void Init(GameObject obj)
        {
            itemObejct = obj;
            initView();            
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(itemObejct, "juese/lv");
            labName = NGUITools.FindInChild<UILabel>(itemObejct, "juese/name");
            labFight = NGUITools.FindInChild<UILabel>(itemObejct, "juese/zhanli");
            btnFight = NGUITools.FindInChild<Button>(itemObejct, "btn_fight");
            headIcon = NGUITools.FindInChild <UISprite>(itemObejct, "juese/touxiang");
            headButton = NGUITools.FindInChild<Button>(itemObejct, "juese/touxiang");
            neikuangIcon = NGUITools.FindInChild<UISprite>(itemObejct, "neikuang3");
            headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            yesSprite = NGUITools.FindInChild<UISprite>(itemObejct, "yes2");
            graySprite = NGUITools.FindInChild<UISprite>(itemObejct, "gray");
            summonedLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoned");
            summoningLabel = NGUITools.FindInChild<UILabel>(itemObejct, "summoning");

            //初始化天书、灵宝容器
            trumpObjs = new List<TrumpContainer>();
            // Child objects frame/item1 to frame/item4, one trump container each, created empty.
            for (int i = 1; i <= 4; i++)
            {
                GameObject equipObj = NGUITools.FindChild(itemObejct, "frame/item" + i) ;
                TrumpContainer trcompnent = NGUITools.AddMissingComponent<TrumpContainer>(equipObj).initContainer(0);
                trcompnent.setTrumpVO(null, false);
                trumpObjs.Add(trcompnent);
            }

            // Click handlers are assigned through the UIWidgetContainer base type's onClick.
            UIWidgetContainer contain = btnFight;
            contain.onClick = FightOnClick;
            contain = headButton;
            contain.onClick = HeadOnClick;
        }

        public void SetItemInfo(PDefendTeammate info)
        {
            itemInfo = info;
            if (itemInfo == null)
            {
                itemObejct.SetActive(false);
                return;
            }
            itemObejct.SetActive(true);

            // A teammate already chosen in the view wins over flag 1, so a chosen row shows the
            // summoning state with the fight button hidden.
            if (Singleton<GuardSelectView>.Instance.CheckFighting(info.roleId))
            {
                NGUITools.SetActive(summonedLabel, false);
                NGUITools.SetActive(summoningLabel, true);
                NGUITools.SetActive(yesSprite, true);
                btnFight.gameObject.SetActive(false);
                NGUITools.SetActive(graySprite, false);
                NGUITools.SetActive(neikuangIcon, true);
            }
            else if (info.flag == 1)
            {
                NGUITools.SetActive(summonedLabel, true);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, false);
                btnFight.gameObject.SetActive(false);
                NGUITools.SetActive(graySprite, true);
                NGUITools.SetActive(neikuangIcon, false);
            }
            else
            {
                NGUITools.SetActive(summonedLabel, false);
                NGUITools.SetActive(summoningLabel, false);
                NGUITools.SetActive(yesSprite, false);
                btnFight.gameObject.SetActive(true);
                NGUITools.SetActive(graySprite, false);
                NGUITools.SetActive(neikuangIcon,false);
            }

            labLevel.text = itemInfo.level.ToString();
            labName.text = itemInfo.name;
            labFight.text = itemInfo.fightPoint.ToString();
            headIcon.spriteName = Singleton< RoleMode>.Instance.GetPlayerHeadSpriteName(itemInfo.job);

            // Every slot is emptied first so trumps from the teammate previously shown in a reused
            // row do not remain.
            for (int i = 0; i < trumpObjs.Count; i++)
            {
                //设置天书、灵宝
                trumpObjs[i].setTrumpVO(null, true);
                trumpObjs[i].setTipsData(null);
            }

            List<PTrumpSetSnapshot> trumpSetList = itemInfo.trumpList;
            for (int i = 0; i < trumpObjs.Count; i++)
            {
                // At most four sets are read, one per slot count.
                if (trumpSetList.Count > i)
                {
                    PTrumpSetSnapshot psetInfo = trumpSetList[i];
                    // The slot comes from the set's group and set, not from the loop index, and
                    // only the first trump in a non-empty set is shown.
                    int index = LingBaoGroupMode.GetGroupIndex(psetInfo.group, psetInfo.set);
                    if (psetInfo.list.Count > 0)
                    {
                        TrumpContainer trumpContainer = trumpObjs[index];
                        PTrumpSnapshot trumpInfo = psetInfo.list[0];
                        trumpContainer.setTrumpVO(TrumpLogic.CreateTrumpVo(trumpInfo), true);
                        trumpContainer.setTipsData(psetInfo);
                    }
                }
            }
        }

        private void FightOnClick(GameObject go)
        {
            Singleton<GuardSelectView>.Instance.SelectRole(itemInfo);
        }

        private void HeadOnClick(GameObject go)
        {
            // Opens the detail view only when the row has a teammate.
            if (itemInfo != null)
            {
                Singleton<OtherInfoView>.Instance.OpenView(itemInfo.roleId);
            }
        }
    }
}
