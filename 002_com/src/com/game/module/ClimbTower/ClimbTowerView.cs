/*
 * Hosts the tower screen loaded from its asset bundle and owns the Main, Info and Reward
 * sub-views. They are bound to their children on the first Update after loading, with Main
 * initialised and opened and the other two hidden. Destroy clears them and resets isInit so a
 * later load binds again. OpenView records whether the open is a refresh and requests tower status
 * when it is not, while closing clears that flag and closes every sub-view.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.ClimbTower;
using com.game.utils;
using com.game.manager;
using com.game.sound;
using com.game.vo;
using com.game.data;
using com.u3d.bases.display.character;
using com.game.module.map;


namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerView : BaseView<ClimbTowerView>
    {

        private bool isInit;

        public override string url
        {
            get
            {
                return "UI/ClimbTower/ClimbTowerView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override com.game.module.test.ViewType viewType
        {
            get
            {
                return com.game.module.test.ViewType.CityView;
            }
        }

        public override int panelID
        {
            get
            {
                return Assets.Scripts.com.game.consts.UIGuideConst.UI_GUIDE_CLIMB_TOWER;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void Update()
        {
            if (!isInit)
            {
                // Main is set up before Info and Reward, and its Init already applies the current
                // tower status.
                Singleton<ClimbTowerMainView>.Instance.gameObject = FindChild("Main");
                Singleton<ClimbTowerMainView>.Instance.Init();
                Singleton<ClimbTowerMainView>.Instance.OpenView();

                Singleton<ClimbTowerInfoView>.Instance.gameObject = FindChild("Info");
                Singleton<ClimbTowerInfoView>.Instance.gameObject.SetActive(false);
                Singleton<ClimbTowerInfoView>.Instance.Init();

                Singleton<ClimbTowerRewardView>.Instance.gameObject = FindChild("Reward");
                Singleton<ClimbTowerRewardView>.Instance.gameObject.SetActive(false);
                Singleton<ClimbTowerRewardView>.Instance.Init();
                isInit = true;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // Resetting isInit lets the next Update rebind the sub-views to a newly loaded object.
            isInit = false;
            Singleton<ClimbTowerMainView>.Instance.Destroy();
            Singleton<ClimbTowerMainView>.Instance.Clear();
            Singleton<ClimbTowerInfoView>.Instance.Clear();
            Singleton<ClimbTowerRewardView>.Instance.Clear();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ExperienceView>.Instance.CloseView();
        }

        protected override void HandleBeforeCloseView()
        {
           // Clearing isUpdate on close stops TryOpen from requesting status once the screen is
           // gone.
           Singleton<ClimbTowerMode>.Instance.isUpdate = false;
            Singleton<ClimbTowerMainView>.Instance.CloseView();
            Singleton<ClimbTowerInfoView>.Instance.CloseView();
            Singleton<ClimbTowerRewardView>.Instance.CloseView();
        }

        public void OpenView(bool isUpdate = false)
        {
            // With isUpdate true no request is sent here; TryOpen sends it later while the flag is
            // still set.
            Singleton<ClimbTowerMode>.Instance.isUpdate = isUpdate;
            base.OpenView();
            if (!isUpdate)
                Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
        }

        public void TryOpen()
        {
            if (Singleton<ClimbTowerMode>.Instance.isUpdate)
            {
                Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
            }
        }
    }
}
