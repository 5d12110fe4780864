/*
 * Maps a power level to an exp int.
 */
using LuaInterface;
using com.game.module.core;
using com.game.utils;


namespace com.game.data
{
    public class SysPowerGrowUp
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
