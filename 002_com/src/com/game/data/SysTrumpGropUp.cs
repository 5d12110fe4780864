/*
 * Maps a trump level to an exp int.
 */
using LuaInterface;
using com.game.module.core;
using com.game.utils;


namespace com.game.data
{
    public class SysTrumpGropUp
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}
