/*
 * Hosts the adventure screen, loaded from its asset bundle into the middle layer as a city view,
 * with waiting false and isDestroy true. Init binds the MainView, InfoView and ChestView children
 * to their singleton views and initializes them. It opens only the main panel and hides the other
 * two and then the root. The root is shown later by AdventureMode.SetMyAdventureInfo. Destroy
 * clears the three child views along with the base teardown, and a reconnect closes the screen
 * through AdventureControl.
 */
using UnityEngine;
using com.game.data;
using com.game.vo;
using com.game;
using com.game.manager;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.Role;

namespace Com.Game.Module.Adventure
{
    public class AdventureView : BaseView<AdventureView>
    {
        #region AdventureView override

        public override string url
        {
            get
            {
                return "UI/Adventure/AdventureView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)PANELID.CITY_ADVENTURE;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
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

        public override void Destroy()
        {
            base.Destroy();
            // Each child view set up in Init is cleared together with this screen.
            Singleton<AdventureMainView>.Instance.Clear();
            Singleton<AdventureInfoView>.Instance.Clear();
            Singleton<AdventureShowChestView>.Instance.Clear();
        }

		protected override void HandleAfterOpenView ()
		{
			// Opening this screen closes ExperienceView.
			Singleton<ExperienceView>.Instance.CloseView();
		}
		#endregion

        #region Function

        protected override void Init()
        {
            //init mainview
            Singleton<AdventureMainView>.Instance.gameObject = FindChild("MainView");
            Singleton<AdventureMainView>.Instance.Init();
            Singleton<AdventureMainView>.Instance.OpenView();

            Singleton<AdventureInfoView>.Instance.gameObject = FindChild("InfoView");
            Singleton<AdventureInfoView>.Instance.gameObject.SetActive(false);
            Singleton<AdventureInfoView>.Instance.Init();

            Singleton<AdventureShowChestView>.Instance.gameObject = FindChild("ChestView");
            Singleton<AdventureShowChestView>.Instance.gameObject.SetActive(false);
            Singleton<AdventureShowChestView>.Instance.Init();

            // The root stays hidden until AdventureMode.SetMyAdventureInfo activates it once data
            // arrives.
            gameObject.SetActive(false);
        }

        public override void OnReConnect()
        {
            // A reconnect closes the screen through AdventureControl instead of refreshing it.
            Singleton<AdventureControl>.Instance.CloseAdventureView();
        }
        #endregion
    }
}
