/*
 * Payment tier: type, name, money and diamond amounts, icon, hot, double bonus and bonus ints, and
 * a pay mode.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPay
    {
        public uint unikey;
        public int type;
        public string name;
        public int money;
        public int diamond;
        public int icon;
        public int hot;
        public int doublebonus;
        public int bonus;
        public int pay_mode;
    }
}
