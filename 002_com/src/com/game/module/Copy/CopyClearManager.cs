/*
 * Tracks progress toward a dungeon's clear condition and fires a single completion once it is met.
 * Callers report events through addCopyClearData, which reads the clear type, the target list and
 * the monster count from AppMap.Instance.mapParser. It updates either a local kill counter or the
 * currentValue fields of the parser's clear data in place, then calls CopyClearedOver when the
 * rule for that clear type holds. Completion sets HasOvered, which makes every later report return
 * at once, records the map id, notifies MapMode and briefly slows time. Reports stay ignored until
 * clearCopyClearData resets the flags.
 */
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.map;
using UnityEngine;

namespace com.game.module.copy
{
    public class CopyClearManager
    {
        /// <summary>
        /// Created on the first Instance access and reused afterwards.
        /// </summary>
        private static CopyClearManager _instance = null;

        /// <summary>
        /// Map id captured at completion; clearCopyClearData leaves it unchanged.
        /// </summary>
        public uint overMapId = 0;
        private bool _hasOvered = false;
        /// <summary>
        /// Counts every TYPE_KILL_MONSTER report since the last reset, whatever the clear type;
        /// only clear types 1 and 3 compare it with the map's monster count.
        /// </summary>
        private int _killedMonsters = 0;

        public static CopyClearManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CopyClearManager();
                }
                return _instance;
            }
            private set { }
        }

        /// <summary>
        /// True from completion until the delayed timer restores normal speed 0.4 s later.
        /// </summary>
        public bool IsStartOverEffect { get; set; }

        private void CopyClearedOver()
        {
            // _hasOvered is set first, so any later addCopyClearData call returns at its first
            // check.
            _hasOvered = true;
            IsStartOverEffect = true;
            overMapId = AppMap.Instance.mapParser.MapId;
            Singleton<MapMode>.Instance.SendMapFinish();
            // Slows the game to a fifth of normal speed; the timer callback sets it back to 1 and
            // clears IsStartOverEffect.
            Time.timeScale = 0.2f;
            vp_Timer.In(0.4f, () =>
            {
                Time.timeScale = 1;
                IsStartOverEffect = false;
            });
        }

        /// <summary>
        /// While true, addCopyClearData ignores every report; clearCopyClearData sets it back to
        /// false.
        /// </summary>
        public bool NotComputeData { get; set; }

        /// <summary>
        /// 判断副本是否完成
        /// </summary>
        public bool HasOvered
        {
            get { return _hasOvered; }
        }

        /// <summary>
        /// Resets the kill counter and both blocking flags for a new run; the currentValue counts
        /// stored in the map parser's clear data and overMapId are not touched here.
        /// </summary>
        public void clearCopyClearData()
        {
            _killedMonsters = 0;
            _hasOvered = false;
            NotComputeData = false;
        }

        /// <summary>
        /// 能用常量时不要用自订的
        /// type的值参照 CopyClearDataType枚举
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public void addCopyClearData(CopyClearDataType type, uint value, uint value2 = 0)
        {
            if (_hasOvered || NotComputeData)
            {
                return;
            }

            if (type == CopyClearDataType.TYPE_KILL_MONSTER)
            {
                _killedMonsters++;
            }
            // clearData is the parser's own list, so the increments below change its entries in
            // place.
            var clearData = AppMap.Instance.mapParser.ClearData;
            switch (AppMap.Instance.mapParser.ClearType)
            {
                case 1:
                case 3:
                    // Types 1 and 3 finish on the exact kill that makes the count equal
                    // MonsterNum: with MonsterNum 5 the fifth kill completes, and a MonsterNum of
                    // 0 never matches because the count must be nonzero.
                    if (_killedMonsters != 0 && _killedMonsters == AppMap.Instance.mapParser.MonsterNum)
                    {
                        CopyClearedOver();
                    }
                    break;
                case 2:
                    if (type == CopyClearDataType.TYPE_KILL_MONSTER)
                    {
                        // Here value is the killed monster's id; every target entry with that id
                        // gains one, so duplicate entries for one id advance together.
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].id == value)
                            {
                                clearData[i].currentValue++;
                            }
                        }

                        // Completes only when every entry has reached its num; an empty list
                        // counts as complete on the first kill report.
                        bool isOver = true;
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].currentValue < clearData[i].num)
                            {
                                isOver = false;
                                break;
                            }
                        }
                        if (isOver)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                case 4:
                    if (type == CopyClearDataType.TYPE_CONTINUE_CUT)
                    {
                        // Type 4 compares the reported value with the first entry's num and
                        // completes only on an exact match: num 10 completes for value 10, not for
                        // 9 or 11.
                        if (clearData.Count >= 1)
                        {
                            if (clearData[0].num == value)
                            {
                                CopyClearedOver();
                            }
                        }
                    }
                    break;
                case 5:
                    if (type == CopyClearDataType.TYPE_COLLECT_ITEM)
                    {
                        // Same counting as type 2, but driven by TYPE_COLLECT_ITEM reports whose
                        // value is the collected item id.
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].id == value)
                            {
                                clearData[i].currentValue++;
                            }
                        }
                        bool isOK = true;
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].currentValue < clearData[i].num)
                            {
                                isOK = false;
                                break;
                            }
                        }
                        if (isOK)
                        {
                            CopyClearedOver();
                        }
                    }
                    break;
                case 6:
                    if (type == CopyClearDataType.TYPE_LIVE_TIME)
                    {
                        if (clearData.Count >= 1)
                        {
                            // Type 6 completes when value does not exceed the first entry's id and
                            // value2 does not exceed its num: with id 60 and num 3, a report of
                            // (45, 2) completes and (61, 2) does not.
                            if (clearData[0].id >= value && clearData[0].num >= value2)
                            {
                                CopyClearedOver();
                            }

                        }
                    }
                    break;
            }
        }
    }
}
