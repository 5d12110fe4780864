/*
 * Renders one row of the roulette winners log. setInfo stores the entry and prefixes both labels
 * with an NGUI color tag, using a different tag when playerName equals the local player's name. It
 * builds the reward text from two localized words, the count and the item name looked up by
 * goodsID. RouletteRewardLogVO is the plain entry the model keeps.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.GiftLuckyRoulette
{
    public class RouletteRewardLogItem :SimpleView
    {
        private RouletteRewardLogVO vo;

        //custom

        private UILabel lab_name;
        private UILabel lab_reward;
        protected override void Init()
        {
            lab_name = FindInChild<UILabel>("name");
            lab_reward = FindInChild<UILabel>("reward");
        }
        public void setInfo(RouletteRewardLogVO vo)
        {
            this.vo = vo;
            string color = "[00ff00]";
            if (this.vo.playerName == MeVo.instance.Name)
            {
                color = "[fed600]";
            }
            lab_name.text = color + this.vo.playerName;

            SysItemVo goodsvo = BaseDataMgr.instance.getGoodsVo(vo.goodsID);
            lab_reward.text = color + LanguageManager.GetWord("RouletteRewardLogItem_100") + this.vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + goodsvo.name;
        }
    }

    public class RouletteRewardLogVO
    {
        public string playerName;
        public uint goodsID;
        public uint num;

        public RouletteRewardLogVO()
        {

        }
    }
}
