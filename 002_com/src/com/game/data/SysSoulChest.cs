/*
 * Serializable soul chest row: start and end times as strings, a special string, a week_hot int
 * and a today_hot string.
 */
using System;
using com.game.utils;


namespace com.game.data
{
    using System;

    [Serializable]
    public class SysSoulChest
    {
        public uint unikey;
        public int id;
        public string start_time;
        public string end_time;
        public string special;
        public int week_hot;
        public string today_hot;
    }
}
