/*
 * Decodes a packed map buffer into tile grids and map records, reading strictly in sequence from
 * one stream, so any change in field order must match whatever wrote the file. The buffer holds a
 * ushort count of tile grids, each with a uint key, ushort rows and cols and then the cell bytes,
 * followed by a ushort count of maps. Each map has header fields, a ushort-counted element list
 * and a ushort-counted transfer list. Both results come back in one dictionary under the keys
 * "map" and "tile".
 */
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class MapRead
    {
        public MapRead()
        {
        }

        /// <summary>
        /// The bytes are copied into a fresh MemoryStream that is rewound to position 0; without
        /// the rewind, reads would start at the end. A duplicate tile key or map id makes
        /// Dictionary.Add throw, which abandons the whole read.
        /// </summary>
        public static Dictionary<string, object> Read(byte[] data)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
            Dictionary<string, object> dict = new Dictionary<string, object>();
            Dictionary<uint, byte[,]> tiles = new Dictionary<uint, byte[,]>();
            Dictionary<uint, MapDataVo> vos = new Dictionary<uint, MapDataVo>();

            dict.Add("map", vos);
            dict.Add("tile", tiles);
            
            byte[,] tileData;
            int numTile = proto_util.readUShort(stream);
            for (int j = 0; j < numTile; j++)
            {
                uint tileNum = proto_util.readUInt(stream);
                int rows = proto_util.readUShort(stream);
                int cols = proto_util.readUShort(stream);
                
                // Cells are indexed [row, col] and filled row by row; rows 2 and cols 3 read six
                // bytes into [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
                tileData = new byte[rows, cols];
                for (int k = 0; k < rows; k++)
                {
                    for (int i = 0; i < cols; i++)
                    {
                        tileData[k, i] = proto_util.readUByte(stream);
                    }
                }
                tiles.Add(tileNum, tileData);
            }

            MapDataVo vo;
            int numMap = proto_util.readUShort(stream);
            for (int j = 0; j < numMap; j++)
            {
                vo = new MapDataVo();
                // Header fields must be read in exactly this order, because each read advances the
                // shared stream.
                vo.map_id = proto_util.readInt(stream);
                vo.name = proto_util.readString(stream);
                vo.imageLinkId = proto_util.readUInt(stream);
                vo.tileRow = proto_util.readInt(stream);
                vo.tileCol = proto_util.readInt(stream);
                vo.offsetX = proto_util.readInt(stream);
                vo.offsetY = proto_util.readInt(stream);
                vo.width = proto_util.readInt(stream);
                vo.height = proto_util.readInt(stream);
                
                int numEle = proto_util.readUShort(stream);
                vo.elements = new MapElementVo[numEle];

                for (int k = 0; k < numEle; k++)
                {
                    MapElementVo vovo = new MapElementVo();
                    vo.elements[k] = vovo;
                    vovo.id = proto_util.readInt(stream);
                    vovo.tx = proto_util.readInt(stream);
                    vovo.ty = proto_util.readInt(stream);
                    // Positions are stored as integers in thousandths, so a stored 12500 becomes x
                    // = 12.5.
                    vovo.x = (proto_util.readInt(stream)*0.001f);
                    vovo.z = (proto_util.readInt(stream)*0.001f);
                    vovo.itemType = proto_util.readInt(stream);
                    vovo.avatarId = proto_util.readString(stream);
                    vovo.monsterGroup = proto_util.readInt(stream);
                }

                // numEle is reused for the transfer count, which starts right after the last
                // element record.
                numEle = proto_util.readUShort(stream);
                vo.transfers = new MapTransferVo[numEle];
                for (int k = 0; k < numEle; k++)
                {
                    MapTransferVo vovo = new MapTransferVo();
                    vo.transfers[k] = vovo;

                    vovo.id = proto_util.readInt(stream);
                    vovo.tx = proto_util.readInt(stream);
                    vovo.ty = proto_util.readInt(stream);
                    vovo.x = (proto_util.readInt(stream)*0.001f);
                    vovo.z = (proto_util.readInt(stream) * 0.001f);
                    vovo.tar_Map = proto_util.readInt(stream);
                    vovo.tar_tx = proto_util.readInt(stream);
                    vovo.tar_ty = proto_util.readInt(stream);
                    // Target positions use the same 0.001 scale as the source position.
                    vovo.tar_x = (proto_util.readInt(stream) * 0.001f);
                    vovo.tar_z = (proto_util.readInt(stream) * 0.001f);
                    vovo.hw = proto_util.readInt(stream);
                    vovo.yl = proto_util.readInt(stream);
                    vovo.wl = proto_util.readInt(stream);
                    vovo.minLevel = proto_util.readInt(stream);
                    vovo.maxLevel = proto_util.readInt(stream);
                    vovo.avatarId = proto_util.readString(stream);
                }

                // Maps are keyed by map_id cast to uint, so an id of -1 becomes the key
                // 4294967295.
                vos.Add((uint)vo.map_id, vo);
            }
            return dict;
        }


    }
    /// <summary>
    /// One teleport point: its own tile and world position, then the target map, tile and world
    /// position. x, z, tar_x and tar_z are scaled by 0.001, and the other fields are kept as read.
    /// </summary>
    [Serializable]
    public class MapTransferVo
    {

        public int id;
        public int tx;
        public int ty;
        public float x;
        public float z;
        public int tar_Map;
        public int tar_tx;
        public int tar_ty;
        public float tar_x;
        public float tar_z;
        public int hw;
        public int yl;
        public int wl;
        public int minLevel;
        public int maxLevel;
        public string avatarId;
    }
}
