/*
 * VIP right row: a right type, a VIP level and its value as a string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysVipDroitVo
    {
        public uint unikey;
        public int type;
        public int vip;
        public string value;
    }
}
