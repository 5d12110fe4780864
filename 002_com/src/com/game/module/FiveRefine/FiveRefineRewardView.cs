/*
 * Shows the result of a trial run from a DungeonTrialRewardMsg_8_42: the energy cost, the wave
 * progress and up to three reward items. The player can claim with GetReward(0), or with
 * GetReward(1) after a diamond check against a price derived from the rewards. OpenView(msg) must
 * be used so that rewardMsg is set before HandleAfterOpenView reads it. Closing by any path clears
 * the cached damage info and reopens FiveRefineView. When there are no goods, the claim buttons
 * are hidden and clicking the mask claims the empty result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.fight;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net;
using Com.Game.Module;
using com.game.Public.Confirm;

using Proto;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineRewardView : BaseView<FiveRefineRewardView>
    {
        private DungeonTrialRewardMsg_8_42 rewardMsg;


        private UILabel labWave;
        private UILabel labWaveOver;
        private UILabel labWaveHead;
        private UILabel labEnergy;

        /// <summary>
        /// Three slots, item1 to item3; goods beyond the third are not shown.
        /// </summary>
        private List<ItemContainer> items;
        private Button btnFree;
        private Button btnDouble;
        private Button btnClose;
        private GameObject none;
        private UILabel labDesc;
        private Button btn_damage;

        public override string url
        {
            get { return "UI/FiveRefine/FiveRefineRewardView.assetbundle"; }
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

        protected override void Init()
        {
            items = new List<ItemContainer>();
            for (int index = 1; index <= 3; index++) {
                ItemContainer item = FindChild("top/rank_up/body/item" + index).AddMissingComponent<ItemContainer>().initContainer();
                items.Add(item);
            }

            btnClose = this.FindInChild<Button>("top/mask/mask1");
			btn_damage = this.FindInChild<Button> ("top/btn_damage");
			btn_damage.onClick = delegate(GameObject obj) {
					Singleton<com.game.module.DamageInfo.DamageInfoView>.Instance.OpenView ();
			};
		
            labEnergy = this.FindInChild<UILabel>("top/energy");
            labWave = this.FindInChild<UILabel>("top/wave");
            labWaveHead = this.FindInChild<UILabel>("top/wavehead");
            labDesc = this.FindInChild<UILabel>("top/desc");

            btnFree = this.FindInChild<Button>("top/rank_up/body/btn_danbei");
            btnDouble = this.FindInChild<Button>("top/rank_up/body/btn_duobei");

            none = FindChild("top/none");
            none.SetActive(false);

            btnFree.onClick = FreeOnClick;
            btnDouble.onClick = DoubleOnClick;

            btnClose.onClick = CloseOnClick;

            // Default price, kept until HandleAfterOpenView recomputes it from the goods.
            this.doubleDiam = 50;
        }
			

        private void FreeOnClick(GameObject go)
        {
            Singleton<FiveRefineMode>.Instance.GetReward(0);
            this.CloseView();
        }
        /// <summary>
        /// Diamond price checked by DoubleOnClick and shown on its button. It is recomputed on
        /// every open that has goods.
        /// </summary>
        private int doubleDiam;
        private void DoubleOnClick(GameObject go)
        {
            // With too few diamonds, an alert is shown whose confirm action opens UI guide 41, and
            // nothing is claimed.
            if ((MeVo.instance.diamond) < this.doubleDiam)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FiveRefineRewardView_100"), "BUY_VIGOUR", delegate() {
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(41);},LanguageManager.GetWord("FiveRefineRewardView_200"),null,LanguageManager.GetWord("FiveRefineRewardView_300"));
                return;
            }
            Singleton<FiveRefineMode>.Instance.GetReward(1);
            this.CloseView();
        }

        private void CloseOnClick(GameObject go)
        {
            // The mask closes the view only when there were no goods; with goods, the player must
            // pick one of the claim buttons. Here the view closes before GetReward(0) is sent.
            if (rewardMsg != null && rewardMsg.goods.Count == 0)
            {
                this.CloseView();
                Singleton<FiveRefineMode>.Instance.GetReward(0);
            }
        }


        protected override void HandleBeforeCloseView()
        {
            // Every close, whether from a claim or from the mask, clears the cached damage info
            // and returns to the trial list view.
            com.game.module.DamageInfo.DamageInfoView.ClearCacheDamage ();
            Singleton<FiveRefineView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            labEnergy.text = rewardMsg.cost.ToString();

            // Shows the wave as wave/waveSum, for example 3/5. A missing info or a wave past the
            // total shows a fixed word instead.
            if (rewardMsg.info != null && rewardMsg.info.wave <= rewardMsg.info.waveSum)
            {
                labWave.text = rewardMsg.info.wave + "/" + rewardMsg.info.waveSum;
            }
            else
            {
                labWave.text = LanguageManager.GetWord("FiveRefineRewardView_400");
            }

            // Slot i is filled from goods[i] with its id, count, icon and name; slots past the
            // goods count are hidden.
            for (int i = 0; i < items.Count; i++) {
                if (i < rewardMsg.goods.Count) {
                    items[i].SetActive(true);
                    uint goodsId = rewardMsg.goods[i].key;
                    items[i].setGoods(goodsId, 0, true);
                    items[i].setItemCount(rewardMsg.goods[i].val);
                    items[i].updateGoodsSprite();
                    NGUITools.FindInChild<UILabel>(items[i].gameObject, "name").text = BaseDataMgr.instance.getGoodsVo(goodsId).name;
                } else {
                    items[i].SetActive(false);
                }
            }

            if (rewardMsg.goods.Count > 0)
            {
                this.btnFree.SetActive(true);
                this.btnDouble.SetActive(true);
                this.btn_damage.SetActive(true);
                this.none.SetActive(false);
                NGUITools.SetActive(this.labDesc, true);
                uint total = 0;
                // Adds up the counts of all goods to price the GetReward(1) claim.
                for (int i = 0; i < rewardMsg.goods.Count; i++)
                {
                    total += rewardMsg.goods[i].val;
                }
				// The price is a fifth of the total, truncated, then clamped to 19..149. A total
				// of 300 gives 60; a total of 50 gives 10, which is raised to 19; a total of 1000
				// gives 200, which is lowered to 149.
				this.doubleDiam = (int)(total / 5);
                if (this.doubleDiam < 19)
                {
                    this.doubleDiam = 19;
                }

                else if (this.doubleDiam > 149)
                {
                    this.doubleDiam = 149;
					
                }
                this.FindInChild<UILabel>("top/rank_up/body/btn_duobei/reward/num").text = this.doubleDiam + "";
            }
            else
            {
                this.btnFree.SetActive(false);
                this.btnDouble.SetActive(false);
                this.btn_damage.SetActive(false);
                this.none.SetActive(true);
                NGUITools.SetActive(this.labDesc, false);            

            }
            
        }

        /// <summary>
        /// The message is stored first because HandleAfterOpenView uses rewardMsg without a null
        /// check.
        /// </summary>
        public void OpenView(DungeonTrialRewardMsg_8_42 msg)
        {
            this.rewardMsg = msg;
            base.OpenView();
        }
    }
}
