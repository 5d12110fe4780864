/*
 * Media gift row: id, name and goods string; unlike several rows it is not marked Serializable.
 */
using UnityEngine;


namespace com.game.data
{
    public class SysMediaGiftVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string goods;
    }
}
