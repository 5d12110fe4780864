/*
 * NPC row: name, npcId, half-image atlas id and sprite name, model, towards, a function string,
 * title and fixed speech text.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysNpcVo
    {
        public uint unikey;
        public string name;
        public int npcId;
        public int halfImgAtlas;
        public string halfImgSprite;
        public int model;
        public int towards;
        public string function;
        public int title;
        public string fixspeak;
    }
}
