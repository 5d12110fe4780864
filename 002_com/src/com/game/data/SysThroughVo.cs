/*
 * Through row per map: name, show, stage and layer, next, a goods string, spirit and soul points,
 * and rec_ability.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysThroughVo
    {
        public uint unikey;
        public int id;
        public int map_id;
        public string name;
        public int show;
        public int stage;
        public int layer;
        public int next;
        public string goods;
        public int spirit_point;
        public int soul_point;
        public int rec_ability;
    }
}
