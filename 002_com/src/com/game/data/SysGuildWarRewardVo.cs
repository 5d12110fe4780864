/*
 * Guild war reward row: an id and its goods as one string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuildWarRewardVo
    {
        public uint unikey;
        public int id;
        public string goods;
    }
}
