/*
 * Maps a mount level to an exp int.
 */
using LuaInterface;
using com.game.module.core;
using com.game.utils;


namespace com.game.data
{
    public class SysMountGrow
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
