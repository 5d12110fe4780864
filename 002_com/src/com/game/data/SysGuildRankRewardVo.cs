/*
 * Guild rank reward row keyed by id, with base goods and extra goods in separate strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuildRankRewardVo
    {
        public uint unikey;
        public int id;
        public string goods_extra;
        public string goods;
    }
}
