/*
 * Holds one decoded map and answers lookups over its placed elements and teleport points. Each
 * query scans the elements or transfers array in stored order and returns the first match, so
 * among duplicates the earliest entry wins. The element queries need elements to be set, as
 * MapRead.Read does, while the transfer queries treat a null or empty array as no result. The
 * monster count and the transfer-kind lookups also fetch table rows from BaseDataMgr, using the
 * element or transfer id as the key.
 */
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.manager;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>
    /// Header fields are filled in file order by MapRead.Read; that method returns tile grids in a
    /// separate dictionary and does not set this tiles field.
    /// </summary>
    [Serializable]
    public class MapDataVo
    {
        public int map_id;
        public string name;
        public uint imageLinkId;
        public int tileRow;
        public int tileCol;
        public int offsetX;
        public int offsetY;
        public int width;
        public int height;

        public byte[,] tiles;

        public MapElementVo[] elements;
        public MapTransferVo[] transfers;

        public MapDataVo()
        {
        }

        /// <summary>
        /// Returns the first PLAYGROUND element whose id equals START_POINT, or null; an element of
        /// another type with that id is skipped.
        /// </summary>
        public MapElementVo getStartPointVo()
        {
            foreach (MapElementVo item in elements)
            {
                if (item.itemType == ItemTypeConstant.PLAYGROUND)
                {
                    if(item.id == BackGroundTypeConst.START_POINT){
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each MONSTER element is placed at (x, 0, z), but position keeps its own y, so height
        /// still adds to the distance: from (3,5,4) to a monster at x 0, z 0 gives sqrt(9+25+16) ≈
        /// 7.07. The strict &lt; keeps the earlier monster on ties, and with no monster the result
        /// is Vector3.zero.
        /// </summary>
        public Vector3 GetNearestMonsterPosition(Vector3 position)
        {
            float distance=float.MaxValue;
            Vector3 v3= Vector3.zero;
            for (int i = 0; i < elements.Length; i++)
            {
                if(elements[i].itemType== ItemTypeConstant.MONSTER)
                {
                    Vector3 p = new Vector3(elements[i].x,0,elements[i].z);
                    float d = Vector3.Distance(position, p);
                    if (d < distance) { v3 = p;distance = d; }
                }
            }
            return v3;
        }

        /// <summary>
        /// Only MONSTER elements whose SysMonsterVo row has must_kill set are counted, and with
        /// isExceptMyGroup true those with camp 1 are left out. For example, must_kill monsters of
        /// camps 1 and 2 plus one without must_kill give 1 when excluding and 2 otherwise. Every
        /// monster id must have a table row, since vo is used directly, and repeated ids count each
        /// time.
        /// </summary>
        public int getMonstersInMap(bool isExceptMyGroup)
        {
            int num = 0;
            for (int i = 0; i < elements.Length; i++)
            {
                MapElementVo evo = elements[i];
                if (evo.itemType == ItemTypeConstant.MONSTER)
                {
                    SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)evo.id);
                    if(!vo.must_kill)continue;
                    if (isExceptMyGroup)
                    {
                        if (vo.camp != 1)
                            num += 1;
                    }
                    else
                    {
                        num += 1;
                    }
                }

            }
            return num;
        }

        /// <summary>
        /// Same scan as the start point, matching END_POINT instead.
        /// </summary>
        public MapElementVo getEndPointVo()
        {
            foreach (MapElementVo item in elements)
            {
                if (item.itemType == ItemTypeConstant.PLAYGROUND)
                {
                    if (item.id == BackGroundTypeConst.END_POINT)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when no BACKGROUD element exists; the list is
        /// created on the first match.
        /// </summary>
        public List<MapElementVo> getMapBackGroundVos()
        {
            List<MapElementVo> vos = null;

            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i].itemType == ItemTypeConstant.BACKGROUD)
                {
                    if (vos == null) vos = new List<MapElementVo>();
                    vos.Add(elements[i]);
                }
            }

            return vos;
        }

        /// <summary>
        /// Picks the first transfer whose SysTransPosVo row has type 1; transfers without a row are
        /// skipped.
        /// </summary>
        public MapTransferVo getCopyPointVo()
        {
            if (transfers == null || transfers.Length <= 0) return null;

            for (int i = 0; i < transfers.Length; i++)
            {
                SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transfers[i].id);
                if (vo != null && vo.type == 1)
                    return transfers[i];
            }
            return null;
        }

        /// <summary>
        /// Same scan as getCopyPointVo, but matches type 2.
        /// </summary>
        public MapTransferVo getTransPointVo()
        {
            if (transfers == null || transfers.Length <= 0) return null;

            for (int i = 0; i < transfers.Length; i++)
            {
                SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transfers[i].id);
                if (vo != null && vo.type == 2)
                    return transfers[i];
            }
            return null;
        }

        /// <summary>
        /// Matches the transfer's own id directly, with no table lookup.
        /// </summary>
        public MapTransferVo getTransferVoById(int id)
        {
            if (transfers == null || transfers.Length <= 0) return null;

            for (int i = 0; i < transfers.Length; i++)
            {
                if(transfers[i].id==id)
                    return transfers[i];
            }
            return null;
        }

        /// <summary>
        /// The first BORN_POINT element wins whatever its id.
        /// </summary>
        public MapElementVo getBornPointVo()
        {
            foreach (MapElementVo item in elements)
            {
                if (item.itemType == ItemTypeConstant.BORN_POINT)
                {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// x and z are world positions already scaled by 0.001 from the stored integers, while tx and
    /// ty stay as read. For PLAYGROUND items, id is compared with BackGroundTypeConst values; for
    /// MONSTER items it is the SysMonsterVo key.
    /// </summary>
    [Serializable]
    public class MapElementVo
    {
        
        public int id;
        public int tx;
        public int ty;
        public float x;
        public float z;
        public int itemType; 
        public string avatarId;
        public int monsterGroup;
    }


    /// <summary>
    /// Values stored in MapElementVo.itemType.
    /// </summary>
    public class ItemTypeConstant
    {

        /** 背景图片 */
        public const int BACKGROUD = 0;
        /** 游戏区 */
        public const int PLAYGROUND = 1;
        public const int TURN_POINT = 2; 
        /** 出生点 */
        public const int BORN_POINT = 3;
        /** NPC */
        public const int NPC = 4;
        /** 怪物 */
        public const int MONSTER = 5;
    }

    /// <summary>
    /// Ids that mark special PLAYGROUND elements, such as the start and end points.
    /// </summary>
    public class BackGroundTypeConst
    {
        /** 开始点 */
        public const int START_POINT = 10000;
        /** 结束点 */
        public const int END_POINT = 10001;

        public const int ITEM_20000 = 20000;
        public const int ITEM_20001 = 20001;
    }
}
