/*
 * Power item row: name, three icon ids, quality and color, type, an attribute string, self exp and
 * exp ratio, a suit int, and a formula string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPower
    {
        public uint unikey;
        public int id;
        public string name;
        public int big_icon;
        public int down_icon;
        public int icon;
        public int quality;
        public int color;
        public int type;
        public string attr;
        public int self_exp;
        public int exp_ratio;
        public int suit;
        /// <summary>
        /// formula is held as text; nothing in this record evaluates it.
        /// </summary>
        public string formula;
    }
}
