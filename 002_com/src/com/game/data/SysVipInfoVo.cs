/*
 * VIP info row: vip level, description, an exp int and a reward string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysVipInfoVo
    {
        public uint unikey;
        public int id;
        public int vip;
        public string describe;
        public int exp;
        public string reward;
    }
}
