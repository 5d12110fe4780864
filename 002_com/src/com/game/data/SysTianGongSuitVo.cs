/*
 * TianGong suit row: name, group and effect strings and a fight point int; System.String is the
 * same type as string.
 */
using System;

namespace com.game.data
{
    public class SysTianGongSuitVo
    {
        public uint unikey;
        public int id;
        public String name;
        public String group;
        public String effect;
        public int fight_point;
    }
}
