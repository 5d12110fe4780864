/*
 * Holds a leaderboard row record and a comparer for challengers.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Arena
{
    public class RankVo
    {
        public ushort rank = 0;
        public string name = string.Empty;
        public uint level = 0;
        public uint fightNum = 0;
    }

    public class ICChallengerVo : IComparer<ChallengerVo>
    {
        public int Compare(ChallengerVo x, ChallengerVo y)
        {
            // Compares y to x, so larger rank numbers sort first: ranks 3 and 7 come out as 7, 3.
            return y.rank.CompareTo(x.rank);
        }
    }

}
