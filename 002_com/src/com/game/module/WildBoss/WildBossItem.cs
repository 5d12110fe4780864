/*
 * Displays one field boss on a boss list row. Awake finds the child widgets, wires the enter
 * button and hides the reward template. setInfo then merges the server's PFieldBoss state with the
 * SysWildBossVo and SysMonsterVo config records. setInfo depends on Awake having run first, and
 * clicking enter switches the scene to the boss's map.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Manager;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.WildBoss
{
    public class WildBossItem : MonoBehaviour
    {
        UILabel lab_mapPNum;
        UILabel lab_guildPNum;
        UILabel lab_title;
        UISprite redPoint;

        ItemAsynCreater rewardList;
        Button btn_enter;

        /// <summary>
        /// The server record from the latest setInfo call.
        /// </summary>
        PCustomDataType.PFieldBoss pBoss;

        public SysWildBossVo bossVO;
        private UISprite bossIcon;
        private UISprite kill;

        void Awake()
        {
            lab_mapPNum = NGUITools.FindInChild<UILabel>(gameObject, "lab_mapPNum");
            lab_title = NGUITools.FindInChild<UILabel>(gameObject, "lab_title");
            lab_guildPNum = NGUITools.FindInChild<UILabel>(gameObject, "lab_guildPNum");
            redPoint = NGUITools.FindInChild<UISprite>(gameObject, "redPoint");
            btn_enter = NGUITools.FindInChild<Button>(gameObject, "btn_enter");
            bossIcon = NGUITools.FindInChild<UISprite>(gameObject, "bossIcon");
            kill = NGUITools.FindInChild<UISprite>(gameObject, "kill");
            btn_enter.onClick = OnEnterClick;

            // A reward container is added to "reward" if none exists. Its template is hidden so
            // that only the clones made from it are visible.
            rewardList = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "reward"));
            rewardList.itemTemplete = NGUITools.FindChild(gameObject, "reward/item");
            rewardList.itemTemplete.SetActive(false);
        }

        public void setInfo(PFieldBoss pBoss)
        {
            this.pBoss = pBoss;
            // The config row is keyed by the server boss id, and the monster row is keyed by that
            // config's monster field, which supplies the head icon.
            bossVO = BaseDataMgr.instance.GetDataById<SysWildBossVo>(pBoss.id);
            SysMonsterVo monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossVO.monster);
            bossIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            bossIcon.spriteName = monsterVO.icon.ToString();
            // Only state 1 counts as alive. Any other state greys the icon and shows the kill
            // mark.
            NGUITools.SetSpriteGray(bossIcon, pBoss.state != 1);
            NGUITools.SetActive(kill, pBoss.state != 1);
            lab_title.text = bossVO.name;
            lab_mapPNum.text = string.Format(LanguageManager.GetWord("WildBossItem_100"), pBoss.curNum, pBoss.maxNum);
            lab_guildPNum.text = string.Format(LanguageManager.GetWord("WildBossItem_200"), pBoss.curGuildNum, pBoss.maxGuildNum);
            NGUITools.SetActive(redPoint, false);
            // Stars and rewards are built only while the reward list is empty, so later calls
            // refresh just the labels and the state.
            if (rewardList.itemList.Count == 0)
            {
                setStar((int)bossVO.hard);
                InitReward();
            }
        }

        void InitReward()
        {
            uint [] reward = bossVO.show_reward;
            for (int i = 0; i < reward.Length; i++)
            {
                // The id is copied to a local on each iteration so that every deferred callback
                // keeps its own goods id.
                uint goodsID = reward[i];
                rewardList.Add<ItemContainer>((e) =>
                {
                    e.initContainer();
                    e.setGoods(goodsID, 0, true);
                    e.updateGoodsSprite();
                });
            }
            // Repositions once, after all the reward items have been queued.
            rewardList.Reposition();
        }

        void setStar(int star)
        {
            // Needs children "star/1" to "star/5". A hard value of 3 shows stars 1 to 3 and hides
            // 4 and 5, and any value of 5 or more shows all five.
            for (int i = 1; i <= 5; i++)
            {
                NGUITools.FindChild(gameObject, "star/" + i).SetActive(i <= star);
            }
        }

        void OnEnterClick(GameObject go)
        {
            Singleton<MapMode>.Instance.changeScene((uint)bossVO.map, false, 0f, 0f);
        }
    }
}
