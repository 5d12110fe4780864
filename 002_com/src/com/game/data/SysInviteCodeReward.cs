/*
 * Invite code reward row in which every number is unsigned; reward is a jagged array of uint
 * arrays and condition is a flat array, both null until filled.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysInviteCodeReward
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] reward;
        public uint[] condition;
        public string desc;
    }
}
