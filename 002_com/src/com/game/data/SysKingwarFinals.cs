/*
 * Kingwar finals row for one ranking: description, a title id, and personal and server awards as
 * jagged int arrays.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysKingwarFinals
    {
        public uint unikey;
        public int ranking;
        public string desc;
        public int[][] awards;
        public int title;
        public int[][] server_awards;
    }
}
