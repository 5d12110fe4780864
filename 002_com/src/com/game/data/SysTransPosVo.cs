/*
 * Transfer position row: type, sub type, a towards int array, level and name.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTransPosVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int sub_type;
        public int[] towards;
        public int level;
        public string name;
    }
}
