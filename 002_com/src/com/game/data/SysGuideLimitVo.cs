/*
 * Guide limit row: an ID with a level value, a name and a rules string for other code to parse.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuideLimitVo
    {
        public uint unikey;
        public int ID;
        public int lvl;
        public string name;
        public string rules;
    }
}
