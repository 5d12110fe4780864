/*
 * Title row: type, name, intro, resource id, border color and attribute strings, capacity, a
 * condition string and a last_time int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTitleVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string intro;
        public int res_id;
        public string border_color;
        public string attr;
        public int capacity;
        public string condition;
        public int last_time;
    }
}
