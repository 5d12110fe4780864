/*
 * Plain data holder with four public fields: a goods id, experience text, name and count.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.consts;

namespace com.game.module.Alchemy
{
    public class MedicineItemInfo
    {
        public uint goodsId;

        public string exp;

        public string name;

        public int count;
    }
}
