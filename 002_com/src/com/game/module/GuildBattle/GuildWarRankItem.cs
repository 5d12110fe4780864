/*
 * Shows one guild's war rank row: the guild name, one extra reward and up to three regular reward
 * items, all read from a reward config row.
 */
namespace com.game.module.GuildBattle {
using SysGuildRankRewardVo = com.game.data.SysGuildRankRewardVo;
using StringUtils = com.game.utils.StringUtils;
using com.game.module.test;

    public class GuildWarRankItem : SimpleView {
        private UILabel lab_guildName;

        private PCustomDataType.PGuildWarRank rankVO;
        private SysGuildRankRewardVo rewardVo;
        private ItemContainer rewardObj;

        /// <summary>
        /// Three fixed slots under items/0 to items/2, which the goods string fills in pairs.
        /// </summary>
        private ItemContainer[] items = new ItemContainer[3];

        protected override void Init() {
            lab_guildName = this.FindInChild<UILabel>("name");

            for (int i = 0; i < items.Length; i++) {
                items[i] = FindChild("items/" + i).AddComponent<ItemContainer>().initContainer();
                items[i].SetActive(false);
            }

            rewardObj = FindChild("reward").AddComponent<ItemContainer>().initContainer();
            rewardObj.SetActive(false);
        }

        public void SetInfo(PCustomDataType.PGuildWarRank vo, SysGuildRankRewardVo reward) {
            rankVO = vo;
            rewardVo = reward;
            lab_guildName.text = vo.name;

            int[] rewardArr = StringUtils.GetStringToInt(reward.goods_extra);
            rewardObj.SetActive(true);
            // Element 0 of the parsed goods_extra is used as the goods id and element 1 as the
            // amount.
            rewardObj.setGoods((uint)rewardArr[0], 0, true);
            rewardObj.setItemCount((uint)rewardArr[1], true, false);
            rewardObj.updateGoodsSprite();

            int[] noviceGoods = StringUtils.GetArrayStringToInt(reward.goods);
            // goods is a flat list of id and count, so i/2 picks the slot: [101, 5, 102, 3] puts
            // 101 x5 in slot 0 and 102 x3 in slot 1. Slots without a pair are not touched here and
            // keep their earlier state.
            for (int i = 0; i < noviceGoods.Length; i += 2) {
                ItemContainer itemContainer = items[i / 2];
                itemContainer.setGoods((uint)noviceGoods[i], 0, true);
                itemContainer.setItemCount((uint)noviceGoods[i + 1], true, false);
                itemContainer.updateGoodsSprite();
                itemContainer.SetActive(true);
            }
        }

    }
}
