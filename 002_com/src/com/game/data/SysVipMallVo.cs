/*
 * VIP mall row: type, name, icon, prices, buy limit, order, gift, small type, avatar, buy group and show time.
 */
namespace com.game.data
{
    public class SysVipMallVo
    {
        public uint unikey;
        public int type;
        public int id;
        public string name;
        public int icon_big;
        public int money;
        public int former_price;
        public int curr_price;
        public int mark;
        public int buy_max;
        public int queue;
        public int giving;
        public int small_type;
        public string avatar;
        public string buy_group;
        public string show_time;
    }
}
