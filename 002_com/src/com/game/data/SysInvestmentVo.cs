/*
 * Investment row: group and order place it among the others, while need, goods, vip_limit and
 * price set its terms, with title, remark and two description strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysInvestmentVo
    {
        public uint unikey;
        public int id;
        public int group;
        public int order;
        public string need;
        public string goods;
        public int vip_limit;
        public int price;
        public string title;
        public string remark;
        public string desc_a;
        public string desc_b;
    }
}
