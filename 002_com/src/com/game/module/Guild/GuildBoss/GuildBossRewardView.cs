/*
 * Shows the result of a guild boss fight from a stored reward message. It displays the gold reward
 * as an item with its count, the player's damage and the remaining entry count. Clicking the mask
 * closes the view.
 */
using com.game.manager;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.consts;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossRewardView : BaseView<GuildBossRewardView>
    {
        private GuildBossRewardMsg_31_31 rewardMsg;

        private UILabel labDamage;
        private UILabel labTime;
        private UILabel labItemName;
        private ItemContainer item;

        public GuildBossRewardView()
        { }
        public override string url
        {
            get { return "UI/Guild/GuildBossRewardView.assetbundle"; }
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

        public override void Destroy()
        {
            base.Destroy();
            // Clears the widget references after the base teardown so none of them outlive the
            // destroyed view.
            item = null;
            labItemName = null;
            labTime = null;
            labDamage = null;
        }

        protected override void Init()
        {
            FindInChild<Button>("mask").onClick = delegate { CloseView(); };
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/body/Award/item")).initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // The goods shown is always the gold goods id, whatever the boss type; only the count
            // comes from the message.
            uint goodsId = GoodsConst.GOLD_GOODS_ID;
            item.setGoods(goodsId, 0, true);
            item.setItemCount(rewardMsg.goldReward, true, false);
            item.updateGoodsSprite();
            labItemName.text = BaseDataMgr.instance.getGoodsVo(goodsId).name;
            labDamage.text = rewardMsg.myDamge.ToString();
            labTime.text = rewardMsg.restEnterTimes.ToString();
        }

        /// <summary>
        /// The message must be stored before opening, because HandleAfterOpenView reads rewardMsg
        /// when the view opens. The parameterless OpenView alone does not set it.
        /// </summary>
        public void OpenView(GuildBossRewardMsg_31_31 msg)
        {
            rewardMsg = msg;
            OpenView();
        }
    }
}
