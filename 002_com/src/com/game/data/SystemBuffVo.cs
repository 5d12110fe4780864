/*
 * Serializable data row holding a buff's id, type, name and description.
 */
namespace com.game.data
{
    using System;

    [Serializable]
    public class SystemBuffVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string desc;
    }
}
