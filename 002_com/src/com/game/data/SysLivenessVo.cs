/*
 * Holds only a reward string under its unikey.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysLivenessVo
    {
        public uint unikey;
        public string reward;
    }
}
