/*
 * Activity ranking row: an activity type and rank with a reward string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysListActivityVo
    {
        public uint unikey;
        public int type;
        public int rank;
        public string reward;
    }
}
