/*
 * Maps a guide type number to a guide_to string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuideProduct
    {
        public uint unikey;
        public int guide_type;
        public string guide_to;
    }
}
