/*
 * Holds shared field-boss state: the sorted boss list, a boss-state table, the icon flag and the
 * activity hours. It also defines the update codes that WildBossControl raises and WildBossView
 * listens for. GetDownCountStr builds the countdown text to the next activity hour.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.utils;
using PCustomDataType;
using com.game.module.test;
using com.game.module.SystemData;
namespace com.game.module.WildBoss
{
    public class WildBossMode : BaseMode<WildBossMode>
    {
        public const int UPDATE_INFO_LIST = 1000;
        public const int UPDATE_HURT_RATE = 1001;
        public const int UPDATE_ROLE_NUM = 1002;
        public const int UPDATE_BOSS_STATE = 1003;

        public List<PFieldBoss> infoList;
        public int[] actTimes;
        public bool isShowIcon;

        public Dictionary<uint, uint> bossStateDic = new Dictionary<uint, uint>();

        public string GetDownCountStr()
        {
            if (actTimes == null)
            {
                // When no view has set the hours, the first config entry's time array is used.
                actTimes = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>()[0].time;
            }
            DateTime t = TimeUtil.GetTime(ServerTime.Instance.Timestamp);

            int time = 0;
            // Picks the first listed hour later than the current hour, counting midnight as 24. If
            // none is later, time ends as the last entry. Example: hours {12, 20, 24} at 15:30
            // pick 20, giving 4 h 30 m.
            for (int i = 0; i < actTimes.Length; ++i)
            {
                time = actTimes[i];
                int curTime = t.Hour;
                if (curTime == 0)
                {
                    curTime = 24;
                }
                if (time > curTime)
                {
                    break;
                }
            }
            DateTime t2;
            if (time == 24)
            {
                t2 = new DateTime(t.Year, t.Month, t.Day, 23, 0, 0);
                t2 = t2.AddHours(1);
            }
            else
            {
                t2 = new DateTime(t.Year, t.Month, t.Day, time, 0, 0);
            }
            TimeSpan sp = t2 - t;
            // Under one hour, only minutes and seconds are shown. TimeSpan.Hours leaves out whole
            // days.
            if (sp.Hours == 0)
            {
                return sp.Minutes + LanguageManager.GetWord("WildBossMode_100") + sp.Seconds + LanguageManager.GetWord("WildBossMode_200");
            }
            return sp.Hours + LanguageManager.GetWord("WildBossMode_300") + sp.Minutes + LanguageManager.GetWord("WildBossMode_400") + sp.Seconds + LanguageManager.GetWord("WildBossMode_500");
        }
    }
}
