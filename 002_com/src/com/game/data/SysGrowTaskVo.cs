/*
 * Growth task row: name, icon, type and level, a next int, condition and reward strings, dec text
 * and a jump_ui int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGrowTaskVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int icon;
        public int type;
        public int level;
        public int next;
        public string condition;
        public string reward;
        public string dec;
        public int jump_ui;
    }
}
