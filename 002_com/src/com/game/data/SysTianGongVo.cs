/*
 * TianGong row holding only id, name and level.
 */
using System;

namespace com.game.data
{
    public class SysTianGongVo
    {
        public uint unikey;
        public int id;
        public String name;
        public int lvl;
      
    }
}
