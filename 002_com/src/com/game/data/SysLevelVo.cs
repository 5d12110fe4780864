/*
 * Level row: level name, title and item rewards, then one int each for spirit, equipment,
 * medicine, trump and equip, each with a matching string field named with the suffix _award, and a
 * map id.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysLevelVo
    {
        public uint unikey;
        public int id;
        public string lvl_name;
        public int reward_title;
        public string reward_item;
        public int spirit;
        public int equipment;
        public int medicine;
        public int trump;
        public int equip;
        public string spirit_award;
        public string equipment_award;
        public string medicine_award;
        public string trump_award;
        public string equip_award;
        public int map;
    }
}
