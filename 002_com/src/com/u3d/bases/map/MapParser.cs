/*
 * The current map: its config row (MapVo), its placed elements and tiles (mapDataVo, from the map
 * data that MapRead decodes, loaded once through Init) and the map kinds the modules ask about:
 * by map id where the modules name one, else by the type 6 (activity) or 3 (copy) and subtype.
 * Tiles are world units times TileConstant.TILE_SIZE3D; a tile can be walked when the Astar of
 * AutoRoad says so, and shows roles half transparent when its value has the alpha bit.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.u3d.bases.map
{
    public class MapParser
    {
        public const string MAP_DATA_URL = "Data/MapData.assetbundle";

        private static Dictionary<uint, MapDataVo> _mapDataVos;

        public SysMapVo MapVo;
        public MapDataVo mapDataVo;
        public uint MapId;
        public int Phase;
        public List<CopyClearData> ClearData = new List<CopyClearData>();

        public static bool IsDataLoaded
        {
            get { return _mapDataVos != null; }
        }

        /// <summary>
        /// Keeps the maps of a MapRead buffer, each with the tile grid its imageLinkId names.
        /// </summary>
        public static void Init(byte[] data)
        {
            Dictionary<string, object> read = MapRead.Read(data);
            Dictionary<uint, byte[,]> tiles = (Dictionary<uint, byte[,]>)read["tile"];
            _mapDataVos = (Dictionary<uint, MapDataVo>)read["map"];
            foreach (MapDataVo vo in _mapDataVos.Values)
            {
                byte[,] tile;
                if (tiles.TryGetValue(vo.imageLinkId, out tile))
                    vo.tiles = tile;
            }
        }

        /// <summary>
        /// The data of a map; every phase of a map shares it.
        /// </summary>
        public static MapDataVo GetMapDataVo(uint mapId, uint phase)
        {
            MapDataVo vo;
            return _mapDataVos != null && _mapDataVos.TryGetValue(mapId, out vo) ? vo : null;
        }

        public void Init(uint mapId, int phase)
        {
            MapId = mapId;
            Phase = phase;
            MapVo = BaseDataMgr.instance.GetMapVo(mapId);
            mapDataVo = GetMapDataVo(mapId, (uint)phase);
            AutoRoad.intance.Init(mapDataVo);
            ClearData.Clear();
            int[] through = MapVo == null || string.IsNullOrEmpty(MapVo.through_data) ? new int[0] : StringUtils.GetArrayStringToInt(MapVo.through_data);
            for (int i = 0; i + 1 < through.Length; i += 2)
            {
                CopyClearData data = new CopyClearData();
                data.id = through[i];
                data.num = through[i + 1];
                ClearData.Add(data);
            }
        }

        public bool NeedSyn
        {
            get { return MapVo != null && MapVo.need_synchronization; }
        }

        public bool IsShowMount
        {
            get { return MapVo != null && MapVo.can_ride; }
        }

        public int ClearType
        {
            get { return MapVo != null ? MapVo.through_con : 0; }
        }

        public int MonsterNum
        {
            get { return mapDataVo != null ? mapDataVo.getMonstersInMap(true) : 0; }
        }

        public MapTransferVo transPointVo
        {
            get { return mapDataVo != null ? mapDataVo.getTransPointVo() : null; }
        }

        /// <summary>
        /// The direction the map is looked at from: the main camera's.
        /// </summary>
        public Transform FarLayer1
        {
            get { return Singleton<MapControl>.Instance.MyCamera.MainCamera.transform; }
        }

        public bool isCanMoveByTile(int x, int z)
        {
            return mapDataVo != null && AutoRoad.intance.GetAstar().getTileWalkable(x, z);
        }

        public bool isCanMove(float x, float z)
        {
            return isCanMoveByTile((int)(x * TileConstant.TILE_SIZE3D), (int)(z * TileConstant.TILE_SIZE3D));
        }

        public bool isHalf_Transparent(float x, float z)
        {
            if (mapDataVo == null || mapDataVo.tiles == null)
                return false;
            int tx = (int)(x * TileConstant.TILE_SIZE3D);
            int tz = (int)(z * TileConstant.TILE_SIZE3D);
            if (tx < 0 || tz < 0 || tz >= mapDataVo.tiles.GetLength(0) || tx >= mapDataVo.tiles.GetLength(1))
                return false;
            return (mapDataVo.tiles[tz, tx] & TileConstant.alpha) != 0;
        }

        private bool IsType(int type, int subtype)
        {
            return MapVo != null && MapVo.type == type && MapVo.subtype == subtype;
        }

        public bool IsMarryMap
        {
            get { return MapId == 41000; }
        }

        public bool IsShenMoDian
        {
            get { return MapId == 62000; }
        }

        public bool IsZiFuSelf
        {
            get { return MapId == 96101; }
        }

        public bool IsZiFuFight
        {
            get { return MapId == 96102; }
        }

        public bool IsZiFu
        {
            get { return IsZiFuSelf || IsZiFuFight; }
        }

        public bool IsLuanDou
        {
            get { return IsType(6, 4); }
        }

        public bool IsKingWarFinals
        {
            get { return IsType(6, 9); }
        }

        public bool IsKingWarRank
        {
            get { return IsType(6, 10); }
        }

        public bool IsPVPMap
        {
            get { return IsType(6, 1); }
        }

        public bool IsWildBoss
        {
            get { return IsType(6, 5); }
        }

        public bool IsStarMaze
        {
            get { return IsType(3, 9); }
        }
    }
}
