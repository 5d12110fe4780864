/*
 * Base role info: JobId, name, a model string, a print int, and the skill list kept as one string.
 */
using com.game.Public.Message;
using com.game.utils;


namespace com.game.data
{
    public class SysRoleBaseInfoVo
    {
        public uint unikey;
        public int  JobId;
        public string Name;
        public string Model;
        public int print;
        public string SkillList;
    }
}
