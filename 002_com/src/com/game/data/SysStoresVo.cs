/*
 * Store row by type and level: a cell_number int, talk text, and twelve cell strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysStoresVo
    {
        public uint unikey;
        public int type;
        public int lvl;
        public int cell_number;
        public string talk;
        /// <summary>
        /// Cells are twelve named fields rather than an array, so code must read them by name, and
        /// a thirteenth cell would need a new field.
        /// </summary>
        public string cell_1;
        public string cell_2;
        public string cell_3;
        public string cell_4;
        public string cell_5;
        public string cell_6;
        public string cell_7;
        public string cell_8;
        public string cell_9;
        public string cell_10;
        public string cell_11;
        public string cell_12;
    }
}
