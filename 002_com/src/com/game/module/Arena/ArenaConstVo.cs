/*
 * Holds the fixed daily cap on arena challenges.
 */
namespace Com.Game.Module.Arena
{
    public class ArenaConstVo
    {
        public static readonly int CHALLENGE_TIMES_MAX = 10;
    }
}
