/*
 * Fills one row of the upcoming-boss list from a PRandomBoss entry and keeps it tied to the
 * BossRandomMode selection. InitItemData builds four strings (round number, spawn time, reward and
 * state) and writes them to the row's labels. It then syncs the row's toggle. When the row is the
 * selected one, or when it is toggled on, it records its id in the mode and requests that boss's
 * data and right-panel info.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;


namespace Com.Game.Module.SummonBoss
{
    public class BossLeftItem
    {
        private GameObject item;
        private ushort num;
        private string time;
        private string reward;
        private string state;
        private PRandomBoss p_ranboss;

        public BossLeftItem(GameObject item, PRandomBoss p_ranboss)
        {
            this.item = item;
            this.p_ranboss = p_ranboss;
        }

        public void InitItemData(bool isAutoUpdate) {
            num = p_ranboss.id;
            // Pads hour and minute to two digits, so bornHour 9 and bornMin 5 give "09:05"
            // followed by the localized suffix.
            time = string.Format("{0:D2}", p_ranboss.bornHour) + ":" + string.Format("{0:D2}", p_ranboss.bornMin) + LanguageManager.GetWord("BossLeftItem_100");
            // The boss name replaces the reward text only when the state is not 1 and a born boss
            // id is set. Otherwise the reward info is shown in green.
            if (p_ranboss.bossState != 1 && p_ranboss.bornBoss > 0) {
                SysMonsterVo sysMonsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(p_ranboss.bornBoss);
                reward="BOSS: " + sysMonsterVo.name;
            } else {
                reward ="[03cc04]"+LanguageManager.GetWord("BossLeftItem_200")+ p_ranboss.rewardInfo + "[-]";
            }

            switch (p_ranboss.bossState)
            {
                // In state 1, a non-zero betRate switches both the state and the reward lines to
                // white text with different wording.
                case 1:
                    if (p_ranboss.betRate == 0)
                    {
                        state = "[03cc04]"+LanguageManager.GetWord("BossLeftItem_300")+"[-]";
                    }
                    else
                    {
                        state = "[FFFFFF]"+LanguageManager.GetWord("BossLeftItem_400")+"[-]";
                        reward ="[FFFFFF]"+LanguageManager.GetWord("BossLeftItem_500") + p_ranboss.rewardInfo + "[-]";
                    }
                    break;
                case 2:
                    state = "[03cc04]"+LanguageManager.GetWord("BossLeftItem_600")+"[-]";
                    break;
                default:
                    state = "[db0d0d]"+LanguageManager.GetWord("BossLeftItem_700")+"[-]";
                    break;
            }

            NGUITools.FindInChild<UILabel>(item, "num").text = num.ToString();
            NGUITools.FindInChild<UILabel>(item, "time").text = time;
            NGUITools.FindInChild<UILabel>(item, "reward").text = reward;
            NGUITools.FindInChild<UILabel>(item, "state").text = state;

            // When the mode's selected id matches this row, the toggle is turned on and this
            // boss's data is requested.
            if (num== Singleton<BossRandomMode>.Instance.SelectedBossId())
            {
                item.GetComponent<UIToggle>().value = true;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
            // With isAutoUpdate, a row whose toggle is already on becomes the mode's current id
            // and asks for fresh data.
            item.GetComponent<UIToggle>().onStateChange = CheckBoxStateChange;
            if (item.GetComponent<UIToggle>().value&& isAutoUpdate) {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        /// <summary>
        /// Only a switch to on acts; turning a row off sends nothing.
        /// </summary>
        private void CheckBoxStateChange(bool state)
        {
            if (state)
            {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        public void updateBetInfo() {

        }
    }
}
