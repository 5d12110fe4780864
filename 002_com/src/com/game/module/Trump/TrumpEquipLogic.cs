/*
 * Holds a static uint-to-uint dictionary, ProPertyDic, shared by every user of the class, and a
 * static getEquipAttrDic method that takes a PTrump.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.consts;

namespace Com.Game.Module.Trump
{
    class TrumpEquipLogic
    {
        public TrumpEquipLogic()
        {

        }

        public static System.Collections.Generic.Dictionary<uint, uint> ProPertyDic = new Dictionary<uint, uint>();
        public static void getEquipAttrDic(PTrump trump)
        {
        }
    }
}
