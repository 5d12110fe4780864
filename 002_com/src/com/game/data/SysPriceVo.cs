/*
 * Price row that holds diamond and gold prices as strings, not numbers.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPriceVo
    {
        public uint unikey;
        public int id;
        public string diam;
        public string gold;
    }
}
