/*
 * Tips row by level: interval, content and tips, all strings.
 */
using System;

namespace com.game.data
{
    public class SysTipsVo
    {
        public uint unikey;
        public int lvl;
        public String interval;
        public String content;
        public String tips;
    }
}
