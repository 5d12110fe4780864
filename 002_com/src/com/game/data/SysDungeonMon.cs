/*
 * Maps a dungeon map id to a monster list held as one unparsed string.
 */
using LuaInterface;
using com.game.module.core;
using com.game.utils;


namespace com.game.data
{
    public class SysDungeonMon
    {
        public uint unikey;
        public int map_id;
        public string list;
    }
}
