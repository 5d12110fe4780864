/*
 * Gift row: id and type, with the goods it holds stored as one unparsed string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGiftVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string goods;
    }
}
