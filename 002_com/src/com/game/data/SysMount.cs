/*
 * Mount row: uint id and model, resource, head picture, ratio, speed and effect arrays, byte type
 * and soul counts, a name, soul id, and bone path.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMount
    {
        public uint unikey;
        public uint id;
        public uint model;
        public uint[] mount_res;
        public uint[] head_pic;
        public int[] model_ratio;
        /// <summary>
        /// The byte fields type, compound_soul and resolve_soul can only hold 0 to 255.
        /// </summary>
        public byte type;
        public string name;
        public uint soul_id;
        public byte compound_soul;
        public byte resolve_soul;
        /// <summary>
        /// att is a jagged uint array, one inner array per entry, and is null until filled.
        /// </summary>
        public uint[][] att;
        public int[] speed;
        public string bone_path;
        public uint[] effect;
    }
}
