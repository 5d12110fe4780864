/*
 * The fight state the battle views show: full or half automatic fighting, and the goods just
 * picked up (GoodsList is item id, count; GoodsPos the UI point they fly from).
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.battle
{
    public class BattleMode : BaseMode<BattleMode>
    {
        public const int UPDATE_AUTO = 1;
        public const int UPDATE_GOODS = 2;

        private bool _isAutoSystem;
        private bool _isHalfAutoSystem;
        private List<uint> _goodsList;
        public Vector3 GoodsPos;

        public bool IsAutoSystem
        {
            get { return _isAutoSystem; }
            set
            {
                _isAutoSystem = value;
                DataUpdate(UPDATE_AUTO);
            }
        }

        public bool IsHalfAutoSystem
        {
            get { return _isHalfAutoSystem; }
            set
            {
                _isHalfAutoSystem = value;
                DataUpdate(UPDATE_AUTO);
            }
        }

        public List<uint> GoodsList
        {
            get { return _goodsList; }
            set
            {
                _goodsList = value;
                DataUpdate(UPDATE_GOODS);
            }
        }
    }
}
