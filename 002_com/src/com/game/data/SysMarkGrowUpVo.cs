/*
 * Per-level mark growth row with one int for each of four qualities, quality_1 through quality_4.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMarkGrowUpVo
    {
        public uint unikey;
        public int level;
        public int quality_1;
        public int quality_2;
        public int quality_3;
        public int quality_4;
    }
}
