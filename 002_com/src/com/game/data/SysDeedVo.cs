/*
 * Deed row: level and level limit, the item it takes, its value string and the VIP level and money it needs.
 */
namespace com.game.data
{
    public class SysDeedVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int lvl_limit;
        public int item_id;
        public string name;
        public int type;
        public string val;
        public int vip_lvl;
        public int money;
    }
}
