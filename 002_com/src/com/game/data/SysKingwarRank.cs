/*
 * Kingwar rank tier: a name, credit change and credit int arrays, and single and rank awards as
 * jagged int arrays, all null until filled.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysKingwarRank
    {
        public uint unikey;
        public int rank;
        public string name;
        public int[] credits_change;
        public int[] credits;
        public int[][] single_awards;
        public int[][] rank_awards;
    }
}
