/*
 * Guides equipment enhancement: from the alchemy button in the main bottom-right view to the
 * equipment at position 1 in EquipList, and then to AlchemyView's btnCer. When
 * GuideManager.CheckFisrtTrigger reports a first trigger, the alchemy button's open status is
 * refreshed and a flying-button pointer is used. On the official English SDK types, the English
 * Android SDK manager is also told the tutorial is complete. Later runs use a plain down pointer.
 * EquipList's AfterOpenGuideDelegate starts the in-view steps.
 */
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.start;
using com.game.consts;

namespace com.game.module.Guide.GuideLogic
{
    /// <summary>
    /// 装备强化
    /// EquipStren1
    /// </summary>
    public class GuideEquipStren1 : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenAlchemy();
        }

        void GuideOpenAlchemy()
        {
            if (GuideManager.Instance.CheckFisrtTrigger())
            {
                // The button's open status is refreshed before it is pointed at, and only on this
                // first-trigger path.
                Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<MainBottomRightView>.Instance.btnLianbaolu);
                SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, BeforeClickMainViewRoleButton);
                Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren1_100"), true);

                if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH || AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD)
                {
                    EngAndroidSDKManager.GetInstance().CompleteTutorial();
                }

            }
            else
            {
                SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, BeforeClickMainViewRoleButton);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren1_200"));
            }
        }

        void BeforeClickMainViewRoleButton()
        {
            // The delegate is set in the click handler, so the equipment step runs only when
            // EquipList invokes it.
            Singleton<EquipList>.Instance.AfterOpenGuideDelegate = AfterOpenEquipView;

            Singleton<GuideView>.Instance.CloseView();
        }

        void AfterOpenEquipView()
        {
            // Returns with no pointer when AlchemyView has no game object or it is not active in
            // the hierarchy. The equipment step therefore runs only while that view is shown.
            if (Singleton<AlchemyView>.Instance.gameObject == null ||!Singleton<AlchemyView>.Instance.gameObject.activeInHierarchy)
            {
                return;
            }
            var equip = Singleton<EquipList>.Instance.GetEquipByPos(1); //获取第一位置
            if (equip != null && !equip.isEmpty())
            {
                SetCurrentGuideButton(equip, BeforeClickEquipItem);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren1_300"));
            }
        }

        //武器位的装备
        void BeforeClickEquipItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            // btnCer is pointed at only while its game object is active. Otherwise the guide ends
            // after the equipment click, with the guide view closed.
            if (Singleton<AlchemyView>.Instance.btnCer.gameObject.activeSelf)
            {
                SetCurrentGuideButton(Singleton<AlchemyView>.Instance.btnCer, BeforeClickCerButton);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren1_400"));

            }

        }



        /// <summary>
        /// Waits 0.5 s before GuideEquipButton, which opens a down pointer on whatever
        /// CurrentGuideButton holds at that moment.
        /// </summary>
        void AfterOpenEquipTips()
        {
            vp_Timer.In(0.5f, GuideEquipButton);
        }

        void GuideEquipButton()
        {
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren1_500"));
        }

        void BeforeClickCerButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        //点击关闭按钮之前
        void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
