/*
 * Node of a dungeon tree: each row names its parent through parentId, so rows link into a
 * hierarchy, while list, icon, anim and allstars stay strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysDungeonTreeVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int parentId;
        public string list;
        public string name;
        public string icon;
        public string anim;
        public string remark;
        public string allstars;
    }
}
