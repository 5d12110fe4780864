/*
 * Plain record for one arena opponent: identity, rank, level, fight number and appearance ids with
 * their star levels; all default to zero or empty.
 */
namespace Com.Game.Module.Arena
{
    public class ChallengerVo
    {
        public ulong roleId = 0;
        public uint weapon = 0;
        public ushort rank = 0;
        public string name = string.Empty;
        public uint level = 0;
        public uint fightNum = 0;
        public byte job = 0;
        public byte sex = 0;
        public uint fashion = 0;
        public uint wing = 0;
        public byte weaponStar = 0;
        public byte fashionStar = 0;
        public byte wingStar = 0;
    }
}
