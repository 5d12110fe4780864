/*
 * Monster adapt rule for one level: fight capacity, core combat stats, hurt reduction, exp and
 * gold, all ints, so each is zero when unset.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMonsterAdaptRuleVo
    {
        public uint unikey;
        public int lvl;
        public int fight_capacity;
        public int att;
        public int def;
        public int hp;
        public int hit;
        public int dodge;
        public int crit;
        public int flex;
        public int hurt_re;
        /// <summary>
        /// Elemental attack and defence each use five separate ints, ordered fire, gold, wood,
        /// water, earth here rather than grouped in an array.
        /// </summary>
        public int att_fire;
        public int att_gold;
        public int att_wood;
        public int att_water;
        public int att_earth;
        public int def_fire;
        public int def_gold;
        public int def_wood;
        public int def_water;
        public int def_earth;
        public int exp;
        public int gold;
    }
}
