/*
 * VIP right row: a right type, a VIP level and its value as a string.
 */
using LuaInterface;
using com.game.module.core;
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
