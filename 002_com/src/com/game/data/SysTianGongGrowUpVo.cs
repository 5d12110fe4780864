/*
 * Maps a TianGong level to exp and ratio ints, all zero until assigned.
 */
namespace com.game.data
{
    public class SysTianGongGrowUpVo
    {
        public uint unikey;
        public int level;
        public int exp;
        public int ratio;
    }
}
