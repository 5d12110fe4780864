/*
 * Per-level trump mark growth with one int for each of four qualities, the same shape as
 * SysMarkGrowUpVo.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTrumpMarkGrowUpVo
    {
        public uint unikey;
        public int level;
        public int quality_1;
        public int quality_2;
        public int quality_3;
        public int quality_4;
    }
}
