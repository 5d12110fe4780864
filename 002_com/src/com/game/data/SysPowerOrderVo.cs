/*
 * Power order row keyed by id: order, reward and description, all strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPowerOrderVo
    {
        public uint unikey;
        public int id;
        public string order;
        public string reward;
        public string desc;
    }
}
