/*
 * Takes the player from the head button on the main screen into RoleView, then through two
 * toggles: ckb_lightWeapon and then ckb_fashion. A toggle that is already on is skipped, so only
 * the steps still needed are shown. Each toggle handler is added with SetCurrentGuideToggle and
 * removed with RemoveToggleDelegate the first time it runs.
 */
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.module.main;
using com.game.module.fight.vo;
using Com.Game.Module.Role;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideGodWeaponFashion : GuideBase
    {

        public int guideSkillIndex = 0;

        public GuideGodWeaponFashion()
        {

        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainTopLeftView>.Instance.btn_head, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGodWeaponFashion_100"));
        }

        // Click角色按钮
        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<RoleView>.Instance.AfterOpenGuideDelegate = () =>{
                // The 0.3 second delay means the toggle values are read after RoleView has called
                // the delegate, not during that call.
                vp_Timer.In(0.3f, AfterOpenRoleView);
            };
        }

        // 角色界面
        void AfterOpenRoleView()
        {
            // If the weapon toggle is already on, the guide skips straight to the fashion step.
            if (!Singleton<RoleView>.Instance.ckb_lightWeapon.value)
            {
                SetCurrentGuideToggle(Singleton<RoleView>.Instance.ckb_lightWeapon, AfterClickWeaponButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGodWeaponFashion_200"));
            }
            else
            {
                ShowFashionGuide();
            }
        }

        //AndWeaponButton
        void AfterClickWeaponButton()
        {
            // The handler is removed first, so it acts only once even if the weapon toggle changes
            // again later.
            RemoveToggleDelegate(Singleton<RoleView>.Instance.ckb_lightWeapon, AfterClickWeaponButton);

            Singleton<GuideView>.Instance.CloseView();
            ShowFashionGuide();
        }

        //guide时装
        void ShowFashionGuide()
        {
            // If ckb_fashion is already on, no bubble opens and the guide ends after the weapon
            // step.
            if (!Singleton<RoleView>.Instance.ckb_fashion.value)
            {
                SetCurrentGuideToggle(Singleton<RoleView>.Instance.ckb_fashion, AfterClickFashionButton);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGodWeaponFashion_300"));
            }
        }

        //Click时装按钮
        void AfterClickFashionButton()
        {
            // Removing this handler leaves no guide handlers on either toggle, which ends the
            // guide.
            RemoveToggleDelegate(Singleton<RoleView>.Instance.ckb_fashion, AfterClickFashionButton);

            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
