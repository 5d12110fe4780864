/*
 * Holds the player's current spirit id and spirit point count as set from server replies. On each
 * change it raises the data-update event with a code that tells listeners which value changed. It
 * also adds up the attribute bonus of every spirit table row up to the current id and turns the
 * totals into a fight-point value.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

namespace com.game.module.PrimordialSpirit
{
    public class PrimordialSpiritModel : BaseMode<PrimordialSpiritModel>
    {
        /// <summary>
        /// These are the codes passed to DataUpdate. Listeners compare the code they receive
        /// against these fields to decide what to refresh.
        /// </summary>
        public readonly int UPDATE_SPIRIT_ID = 1;
        public readonly int UPDATE_SPIRIT_POINT = 2;
        
        public uint spiritPoint
        {
            get;
            set;
        }

        public uint currentSpiritId
        {
            get;
            set;
        }
        
        public void updateSpiritId(uint spiritId)
        {
            currentSpiritId = spiritId;
            DataUpdate (UPDATE_SPIRIT_ID);
        }

        public void updateSpiritPoint(uint point)
        {
            spiritPoint = point;
            DataUpdate (UPDATE_SPIRIT_POINT);
        }

        public uint GetFightPoint()
        {
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysSpiritVo>();
            Dictionary<PropertyConst, int> dicProp = new Dictionary<PropertyConst, int>()
            {
                {PropertyConst.hp, 0},
                {PropertyConst.att, 0},
                {PropertyConst.def, 0},
                {PropertyConst.hit, 0},
                {PropertyConst.dodge, 0},
                {PropertyConst.crit, 0},
                {PropertyConst.flex, 0},
            };
            
            foreach (var kv in dic)
            {
                var data = kv.Value as SysSpiritVo;
                // The loop stops at the first row that fails this test, so the sum is correct only
                // when rows are enumerated in ascending id order.
                if (data != null && data.id <= currentSpiritId)
                {
                    // attr parses to a property id followed by its bonus. Rows with an empty attr
                    // add nothing.
                    int[] pros = StringUtils.GetStringToInt(data.attr);
                    if (pros.Length > 0)
                    {
                        dicProp[(PropertyConst)pros[0]] += pros[1];
                    }
                }
                else
                {
                    break;
                }
            }

            return GoodsConst.CalcFightPoint(dicProp);
        }       
    }
}
