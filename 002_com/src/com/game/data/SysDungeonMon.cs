/*
 * Maps a dungeon map id to a monster list held as one unparsed string.
 */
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
