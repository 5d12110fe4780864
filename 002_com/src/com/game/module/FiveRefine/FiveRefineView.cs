/*
 * Main trial panel, showing five FiveRefineItem entries, one per trial map, plus the player's
 * current energy. On open it closes ExperienceView, shows the energy, and either requests the
 * trial list or draws the cached one. While subscribed to FiveRefineMode.dataUpdated, it reacts to
 * the raised code. Depending on that code, it redraws the energy, redraws the list, or collects
 * sweep rewards into CommonNewItemsAlertView.
 */
using System.Collections.Generic;
using UnityEngine;

using com.game.manager;
using com.game;
using com.net;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using com.game.Public.Rules;

using Proto;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineView : BaseView<FiveRefineView>
    {
        private GameObject fiveReine;
        private List<FiveRefineItem> itemList;
        private UILabel labEnergy;

        public override string url
        {
            get { return "UI/FiveRefine/FiveRefineView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Panel id passed to RulesView when the rule button is clicked.
        /// </summary>
        public override int panelID
        {
            get { return 53; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("head/btn_close").onClick = delegate (GameObject obj)
            {
                this.CloseView();
            };

            labEnergy = this.FindInChild<UILabel>("head/info/jingli");

			// Sprites with no atlas, including inactive ones, are given the ExperienceAtlas;
			// sprites that already have an atlas keep it.
			UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas ("ExperienceAtlas");
			UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>(true);
			foreach (var item in sprites) {
				if(item.atlas == null)
					item.atlas = atlas;
			}

            fiveReine = FindChild("main/Items/Grid");
            InitItemList();
            this.FindInChild<UIWidgetContainer>("head/rule").onClick = (GameObject go) =>
                {
                    RulesView.instance.ShowWindow(panelID, null);
                };
        }

        protected override void HandleAfterOpenView()
        {
            ExperienceView.Instance.CloseView();
            UpdateEnergy();
            // With no cached list, the list is requested, and it is drawn only once dataUpdated
            // later raises UPDATE_REFINE_INFO.
            if (Singleton<FiveRefineMode>.Instance.refineList == null)
            {
                Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
            }
            else
            {
                UpdateRefineList();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += UpdateInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= UpdateInfoHandler;
        }

        /// <summary>
        /// Dispatches on the code raised by FiveRefineMode; any other code is ignored.
        /// </summary>
        private void UpdateInfoHandler(object sender, int code)
        {
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
            {
                UpdateEnergy();
            }
            else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO)
            {
                UpdateRefineList();
            }
            else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_SWEEP_INFO)
            {
                showSweepReward();
            }
        }

        private void InitItemList()
        {
            itemList = new List<FiveRefineItem>();
            // Looks up item1 to item5 under the grid, adding the component where it is missing.
            // UpdateRefineList relies on this order matching RefineMapIds.
            for (int index = 1; index <= 5; index++)
            {
                GameObject go = NGUITools.FindChild(this.fiveReine, "item" + index);
                FiveRefineItem item = NGUITools.AddMissingComponent<FiveRefineItem>(go);
                itemList.Add(item);
            }
        }

        private void UpdateEnergy()
        {
            // Shows the current energy over a fixed 200, for example 120/200.
            labEnergy.text =LanguageManager.GetWord("FiveRefineView_200") + "[03cc04]" + Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 200 + "[-]";
        
        }

        private void UpdateRefineList()
        {
            for(int i =0;i<this.itemList.Count;i++)
            {
                FiveRefineItem item = itemList[i];
                // Each item is reset first, so an entry with no info for its map stays in the
                // reset state instead of keeping old data.
                item.Init();
                // Entry i uses RefineMapIds[i] and RefineMonsterIds[i], so both must hold at least
                // as many entries as itemList. The item is given its 1-based position.
                PCustomDataType.PTrialInfo info = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i]);
                if (info != null){
                    item.Set(i + 1, Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i], info);
                }
            }
        }

        public override void Destroy()
        {
            // Destroys each item before dropping the list, then lets the base view clean up.
            if (itemList != null) {
                foreach (FiveRefineItem item in itemList) {
                    item.Destroy();
                }
                itemList = null;
            }
            base.Destroy();
        }

        private void showSweepReward(){
            // Adds every goods from each sweep reward, then the extra rewards, and only then calls
            // addComplete; a null SweepMsg does nothing.
            if(Singleton<FiveRefineMode>.Instance.SweepMsg != null){
                DungeonMopUpMsg_8_15 msg = Singleton<FiveRefineMode>.Instance.SweepMsg;
                for(int i = 0;i<msg.reward.Count; i++){
                    for(int j =0;j < msg.reward[i].goods.Count; j++){
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].goods[j].key,msg.reward[i].goods[j].val);
                    }
                }
                for(int i = 0;i<msg.extraReward.Count; i++){
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.extraReward[i].key,msg.extraReward[i].val);
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            }
        }
    }
}
