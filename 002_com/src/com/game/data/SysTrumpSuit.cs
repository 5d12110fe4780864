/*
 * Trump suit row: name, icon, intro, type, a contents string and an effect skill id.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTrumpSuit
    {
        public uint unikey;
        public string name;
        public int icon;
        public string intro;
        public int type;
        public string contents;
        public int effect_skill;
    }
}
