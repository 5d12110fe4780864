/*
 * Binds one row of the daily-goal list UI to a static SysDailyGoalVo. The constructor finds the
 * row's widgets, fills in the fixed text, reward and icon, and wires the join button to
 * DailyGoalMode.GetReward and the go button to navigation by direction. Update is then called with
 * the server record and the server time and picks one of three displays: state 2 hides the row,
 * state 0 shows progress or hint text, and state 1 shows the claim button. Reward strings come in
 * two forms: under 20 characters they hold one item id and count; otherwise they hold triples of
 * vip threshold, item id and count.
 */
using com.game.data;
using UnityEngine;

using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.vo;
using com.game.utils;

namespace com.game.module.DailyGoal
{
    public class DailyGoalObj
    {
        public GameObject item;
        public Button join;
        public Button btnGo;
        /// <summary>
        /// numLabel shows progress or a hint; noLabel is shown in its place when there is no
        /// progress to show or the goal is claimed.
        /// </summary>
        private UILabel numLabel;
        private UILabel noLabel;
        private UILabel labName;
        private UILabel labLastDay;

        public SysDailyGoalVo dailyGoal { get; private set; }
        /// <summary>
        /// Window bounds use the same first*100+second encoding as DailyGoalMode, or -1 when the
        /// goal has no window.
        /// </summary>
        public float startTime;
        public float endTime;

        public DailyGoalObj(GameObject item, SysDailyGoalVo dailyGoal)
        {
            this.item = item;
            this.dailyGoal = dailyGoal;
            SetRewardLab(item);

            labName = NGUITools.FindInChild<UILabel>(item, "name");
            labName.text = dailyGoal.name;

            labLastDay = NGUITools.FindInChild<UILabel>(item, "lastDay");

            UILabel labInfo = NGUITools.FindInChild<UILabel>(item, "info");
            labInfo.text = dailyGoal.desc;

            join = NGUITools.FindInChild<Button>(item, "btn_join");
            // Shows the waiting view tied to this button and sends the claim request, with the
            // goal id cast to byte.
            join.onClick = delegate(GameObject obj)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(join);
                Singleton<DailyGoalMode>.Instance.GetReward((byte)dailyGoal.id);
            };
            join.SetActive(false);

            btnGo = NGUITools.FindInChild<Button>(item, "btn_go");
            // The list view is closed first. A direction of 85 opens the NPC shop directly, and
            // any other value is passed to UIGuideConst.openByUIGuideID.
            btnGo.onClick = delegate(GameObject obj)
            {
                Singleton<DailyGoalView>.Instance.CloseView();
                if (dailyGoal.direction == 85)
                {
                    Singleton<MallControl>.Instance.AutoRunOpenNpcShop();
                }
                else UIGuideConst.openByUIGuideID(dailyGoal.direction, null);
            };
            btnGo.SetActive(false);

            numLabel = NGUITools.FindInChild<UILabel>(item, "numlabel");
            noLabel = NGUITools.FindInChild<UILabel>(item, "noLabel");
            NGUITools.SetActive(numLabel, false);

            // The go button is visible only for a positive direction. The progress label starts as
            // need_times/need_times, for example 5/5, until Update replaces it.
            if (dailyGoal.direction > 0)
            {
                btnGo.SetActive(true);
            }
            if (dailyGoal.need_times > 0)
            {
                numLabel.text = dailyGoal.need_times + "/" + dailyGoal.need_times;
                NGUITools.SetActive(numLabel, true);
                NGUITools.SetActive(noLabel, false);
            }

            // Same parsing as DailyGoalMode.DGTimes: a start_time of 2 characters or fewer means
            // the goal has no window.
            if (dailyGoal.start_time.Length > 2)
            {
                int[] com = StringUtils.GetArrayStringToInt(dailyGoal.start_time);
                startTime = com[0] * 100 + com[1];

                com = StringUtils.GetArrayStringToInt(dailyGoal.end_time);
                endTime = com[0] * 100 + com[1];
            }
            else
            {
                startTime = -1;
                endTime = -1;
            }

            UISprite icon = NGUITools.FindInChild<UISprite>(item, "item/icon");
            icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = dailyGoal.icon.ToString();
        }

        /// <summary>
        /// A short reward string is read as item id then count. A long one is scanned in triples,
        /// and the first triple whose threshold is at least the player's vip is used. Example:
        /// [0,101,1,5,102,2] with vip 3 skips the first triple (3 &lt;= 0 fails) and shows item 102
        /// x 2. If no triple matches, the label is left unchanged.
        /// </summary>
        private void SetRewardLab(GameObject item)
        {
            UILabel reward = NGUITools.FindInChild<UILabel>(item, "reward");
            if (dailyGoal.item_reward.Length > 2)
            {
                if (dailyGoal.item_reward.Length < 20)
                {
                    int[] com = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                    uint itemId = (uint)com[0];
                    string item_name = null;
                    // Equipment ids are named from the equip table, and all other ids from the
                    // goods table.
                    if (GoodsConst.IsEquip(itemId))
                    {
                        item_name = BaseDataMgr.instance.getEquipVo(itemId).name;
                    }
                    else item_name = BaseDataMgr.instance.getGoodsVo(itemId).name;
                    reward.text = LanguageManager.GetWord("DailyGoalObj_100") + item_name + " X " + com[1];
                }
                else
                {
                    int[] com = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                    for (int i = 0; i < com.Length; i += 3)
                    {
                        if (MeVo.instance.vip <= com[i])
                        {
                            uint itemId = (uint)com[i + 1];
                            string item_name = null;
                            if (GoodsConst.IsEquip(itemId))
                            {
                                item_name = BaseDataMgr.instance.getEquipVo(itemId).name;
                            }
                            else item_name = BaseDataMgr.instance.getGoodsVo(itemId).name;
                            reward.text = LanguageManager.GetWord("DailyGoalObj_200") + item_name + " X " + com[i + 2];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same reward selection as SetRewardLab, but fills an ItemContainer on the child
        /// "item", adding the component if it is missing.
        /// </summary>
        private void SetItem(GameObject item)
        {
            if (dailyGoal.item_reward.Length > 2)
            {
                if (dailyGoal.item_reward.Length < 20)
                {
                    int[] com = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                    
                    ItemContainer itemC = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
                    itemC.initContainer();
                    itemC.setGoods((uint)com[0] );
                    itemC.setItemCount((uint)com[1], true);
                    itemC.updateGoodsSprite();
                }
                else
                {
                    int[] com = StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                    for (int i = 0; i < com.Length; i += 3)
                    {
                        if (MeVo.instance.vip <= com[i])
                        {
                            ItemContainer itemC = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
                            itemC.initContainer();
                            itemC.setGoods((uint)com[i + 1]);
                            itemC.setItemCount((uint)com[i + 2], true);
                            itemC.updateGoodsSprite();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same selection without touching any UI. The long form yields 0 and 0 when no
        /// triple's threshold is reached.
        /// </summary>
        public static void getReward(uint id, out uint itemId, out uint itemNum)
        {
            SysDailyGoalVo dg = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(id);
            int[] com = StringUtils.GetArrayStringToInt(dg.item_reward);
            if (dg.item_reward.Length < 20)
            {
                itemId = (uint)com[0];
                itemNum = (uint)com[1];
            }
            else
            {
                int[] com1 = StringUtils.GetArrayStringToInt(dg.item_reward);
                for (int i = 0; i < com1.Length; i += 3)
                {
                    if (MeVo.instance.vip <= com1[i])
                    {

                        itemId = (uint)com1[i + 1];
                        itemNum = (uint)com1[i + 2];
                        return;
                    }
                }
                itemId = 0;
                itemNum = 0;
            }
        }

        /// <summary>
        /// Writes this goal's name and reward icon into another row object, such as a reward popup
        /// row.
        /// </summary>
        public void SetReRewardView(GameObject item)
        {
            UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
            name.text = dailyGoal.name;
            SetItem(item);
        }

        public void SetActive(bool isActive)
        {
            item.SetActive(isActive);
        }

        /// <summary>
        /// Writes state changes back into the shared server record. For goals with an id below 4,
        /// an incoming state 1 is reset to 0 and raised again only while the server time is inside
        /// the window; otherwise the row stays hidden. Example: with window 1200–1400, a time of
        /// 1300 leads to the claim display, and 1500 leaves the row hidden.
        /// </summary>
        public void Update(PCustomDataType.PDailyGoal pdg, float severTime)
        {
            NGUITools.SetActive(labLastDay, false);
            if (dailyGoal.id < 4)
            {
                if (pdg.state == 1)
                {
                    pdg.state = 0;
                }
            }

            // Goals with an id of 4 or higher in state 0 are shown so their progress is visible.
            if (pdg.state == 0)
            {
                if (dailyGoal.id < 4)
                {
                    item.SetActive(false);

                    if (severTime >= startTime && severTime <= endTime)
                    {
                        pdg.state = 1;
                    }
                }
                else
                {
                    item.SetActive(true);
                }
            }

            // Claimed goals are hidden, and noLabel is switched on in case the row is shown
            // elsewhere.
            if (pdg.state == 2)
            {
                item.SetActive(false);
                join.SetActive(false);
                NGUITools.SetActive(noLabel, true);
                item.name = (2000 + dailyGoal.id) + "";
            }
            else if (pdg.state == 0)
            {
                // With a positive direction, the progress label shows value/need_times when a
                // count is needed, or fixed text for id 17 or for ids 1 to 3. Without a direction,
                // noLabel shows text chosen the same way by id.
                join.SetActive(false);
                if (dailyGoal.direction > 0)
                {
                    if (dailyGoal.need_times > 0)
                    {
                        numLabel.text = pdg.value + "/" + dailyGoal.need_times;
                    }
                    else if (pdg.id == 17)
                    {
                        numLabel.text = LanguageManager.GetWord("DailyGoalObj_300");
                    }
                    else if (pdg.id == 1 || pdg.id == 2 || pdg.id == 3)
                    {
                        numLabel.text = LanguageManager.GetWord("DailyGoalObj_400");
                    }
                    else
                    {
                        numLabel.text = LanguageManager.GetWord("DailyGoalObj_500");
                    }
                        NGUITools.SetActive(numLabel, true);
                        NGUITools.SetActive(noLabel, false);
                }
                else
                {
                    NGUITools.SetActive(numLabel, false);
                    NGUITools.SetActive(noLabel, true);
                    if (pdg.id == 1 || pdg.id == 2 || pdg.id == 3)
                    {
                        noLabel.text = LanguageManager.GetWord("DailyGoalObj_600");
                    }
                    else
                    {
                        noLabel.text = LanguageManager.GetWord("DailyGoalObj_700");
                    }
                }
                item.name = (2000 + dailyGoal.id) + "";
            }
            else if (pdg.state == 1)
            {
                // For goal 17, the remaining days from MallMode.mouthCardLeftDay are placed 30
                // pixels right of the name's right edge. MakePixelPerfect runs first so the width
                // used matches the current text.
                if (dailyGoal.id == 17)
                {
                    labLastDay.text = LanguageManager.GetWord("DailyGoalObj_800") + Singleton<MallMode>.Instance.mouthCardLeftDay + LanguageManager.GetWord("DailyGoalObj_900");
                    NGUITools.SetActive(labLastDay, true);

                    Vector3 vol = labLastDay.transform.localPosition;
                    labName.MakePixelPerfect();
                    vol.x = labName.transform.localPosition.x + labName.width + 30;
                    labLastDay.transform.localPosition = vol;
                }

                item.SetActive(true);
                NGUITools.SetActive(numLabel, false);
                NGUITools.SetActive(noLabel, false);
                btnGo.SetActive(false);
                join.SetActive(true);
                // A claimable goal's row is named 1000+id and any other state is named 2000+id, so
                // id 5 becomes "1005" or "2005".
                item.name = (1000 + dailyGoal.id) + "";
            }
        }
    }
}
