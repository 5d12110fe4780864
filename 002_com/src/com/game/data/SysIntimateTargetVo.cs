/*
 * Intimacy target row: an intimate value paired with attribute and attribute-sum strings, the same
 * shape as the flower target row.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysIntimateTargetVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string att_sum;
        public int intimate;
    }
}
