/*
 * Holds a single damage ratio int under its unikey, with no other fields.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysJobDamageRatioVo
    {
        public uint unikey;
        public int ratio;
    }
}
