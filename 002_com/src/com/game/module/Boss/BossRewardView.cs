/*
 * Shows the end-of-event reward screen: the reward item and its count, the player's total damage
 * and BossMode's remaining times. The reward message must be passed through OpenView(msg), because
 * the open handler reads it. Clicking the mask leaves or revives, depending on hp. The screen also
 * closes itself on one MapMode update code.
 */
using com.game.Public.Confirm;
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.game.manager;
using com.game.vo;
using Proto;
using com.game.Public.Message;
using Com.Game.Module.Copy;


namespace Com.Game.Module.Boss
{
    public class BossRewardView : BaseView<BossRewardView>
    {

        WorldBossRewardMsg_22_5 rewardMsg;
        //返回：击杀boss及参与奖励[p=22,c=5]
        UILabel labDamage, labTime, labItemName;

        ItemContainer item;

        public override string url
        {
            get { return "UI/Boss/WorldBossRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // A living player applies to quit the copy, while a dead one goes through
            // CopyFailView's revive-and-return path; the view closes in both cases.
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject obj)
            {
                if (MeVo.instance.CurHp > 0)
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
                else
                {
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
                }
                CloseView();
            };
            item = FindChild("window/body/Award/item").AddMissingComponent<ItemContainer>().initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // The displayed item is always this fixed goods id, and its count comes from the
            // message's expReward; the same id also supplies the name label.
            uint goods = 900003;
            item.setGoods(goods);
            item.setItemCount(rewardMsg.expReward);
            item.updateGoodsSprite();

            labItemName.text = BaseDataMgr.instance.getGoodsVo(goods).name;
            labDamage.text = rewardMsg.myTotalDamge.ToString();

            // RestTimes is read from BossMode when the view opens and is not refreshed while the
            // view stays up.
            labTime.text = Singleton<BossMode>.Instance.RestTimes.ToString();
        }

        /// <summary>
        /// The message is stored before the base OpenView runs, because HandleAfterOpenView reads
        /// rewardMsg.
        /// </summary>
        public void OpenView(WorldBossRewardMsg_22_5 msg)
        {
            rewardMsg = msg;
            OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            // Unsubscribing mirrors RegisterUpdateHandler, so a closed view no longer reacts to
            // MapMode updates.
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Only MapMode code 40000 closes the view; all other codes are passed to the base
            // handler alone.
            if (code == 40000)
            {
                CloseView();
            }
        }

    }
}
