/*
 * Walks roles along the map's tiles. moveTo finds a tile path with the Astar of the current map, up
 * to the target itself (the player's controller stops in reach of a clicked display), and hands it
 * to the role's controller as a move path (world units times 100). A target on
 * another map first walks the player to the map point leading there (or asks for the map), and
 * ContinueRoad resumes the walk once that map is entered.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using PCustomDataType;
using UnityEngine;

namespace com.game.autoroad
{
    public class AutoRoad
    {
        public static AutoRoad intance = new AutoRoad();

        public bool isRoading;
        public List<Vector2> roadPaths = new List<Vector2>();
        private Astar _astar = new Astar();
        private RunPathVo _target;
        private MoveEndCallback _targetCallback;

        public Astar GetAstar()
        {
            return _astar;
        }

        public void Init(MapDataVo vo)
        {
            _astar = new Astar();
            if (vo != null)
                _astar.Init(vo);
            roadPaths.Clear();
        }

        public bool moveTo(ActionControler controler, Vector3 target, MoveEndCallback callback = null, bool isRoad = true)
        {
            if (controler == null)
                return false;
            Vector3 pos = controler.transform.position;
            Vector2 start = new Vector2((int)(pos.x * TileConstant.TILE_SIZE3D), (int)(pos.z * TileConstant.TILE_SIZE3D));
            Vector2 end = new Vector2((int)(target.x * TileConstant.TILE_SIZE3D), (int)(target.z * TileConstant.TILE_SIZE3D));
            List<Vector2> tiles = _astar.FindPath(start, end, 0);
            if (tiles == null || tiles.Count == 0)
                return false;
            List<PPath> paths = new List<PPath>();
            for (int i = 0; i < tiles.Count; i++)
            {
                bool last = i == tiles.Count - 1 && end == tiles[i];
                PPath path = new PPath();
                path.x = (ushort)((last ? target.x : (tiles[i].x + 0.5f) * TileConstant.TILE_SIZE) * 100);
                path.y = (ushort)((last ? target.z : (tiles[i].y + 0.5f) * TileConstant.TILE_SIZE) * 100);
                paths.Add(path);
            }
            if (controler.GetMeVo() == MeVo.instance)
            {
                roadPaths = tiles;
                isRoading = isRoad;
            }
            controler.SetMovePath(paths, callback);
            return true;
        }

        /// <summary>
        /// Walks the player to a display; reaching it calls the map's hit callback.
        /// </summary>
        public void moveTo(BaseDisplay display)
        {
            if (display == null || display.GoBase == null || AppMap.Instance.me == null)
                return;
            AppMap.Instance.clicker.SaveClicker(display);
            moveTo(AppMap.Instance.me.Controller as ActionControler, display.GoBase.transform.position);
        }

        /// <summary>
        /// Walks the player to a target given by map and tile (or by an NPC of that map).
        /// </summary>
        public void moveTo(RunPathVo vo, MoveEndCallback callback = null)
        {
            _target = vo;
            _targetCallback = callback;
            if (vo.MapId == 0 || vo.MapId == AppMap.Instance.mapParser.MapId)
            {
                ContinueRoad();
                return;
            }
            MapTransferVo transfer = AppMap.Instance.GetMapPointByMapid(vo.MapId);
            if (transfer != null && AppMap.Instance.me != null)
            {
                moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(transfer.x, 0, transfer.z));
            }
            else
            {
                Singleton<MapMode>.Instance.changeScene(vo.MapId);
            }
        }

        /// <summary>
        /// Walks on to the target kept by moveTo(RunPathVo) once the player is on its map.
        /// </summary>
        public void ContinueRoad()
        {
            RunPathVo vo = _target;
            if (vo == null || AppMap.Instance.me == null || (vo.MapId != 0 && vo.MapId != AppMap.Instance.mapParser.MapId))
                return;
            _target = null;
            BaseDisplay display = vo.GetDisplay();
            if (display != null)
            {
                AppMap.Instance.clicker.SaveClicker(display);
                moveTo(AppMap.Instance.me.Controller as ActionControler, display.GoBase.transform.position, _targetCallback);
            }
            else
            {
                // Tile (0,0) with no NPC names just the map (the resource fight's and the wild boss's links): its born point,
                // where entering the map at (0,0) puts the role (MapControl.EnterMap).
                MapDataVo mapData = AppMap.Instance.mapParser.mapDataVo;
                MapElementVo born = vo.x == 0 && vo.y == 0 && mapData != null ? mapData.getBornPointVo() : null;
                Vector3 target = born != null ? new Vector3(born.x, 0, born.z) : new Vector3(vo.x * TileConstant.TILE_SIZE, 0, vo.y * TileConstant.TILE_SIZE);
                moveTo(AppMap.Instance.me.Controller as ActionControler, target, _targetCallback);
            }
        }

        public bool IsCrossMap()
        {
            return _target != null && _target.MapId != AppMap.Instance.mapParser.MapId;
        }

        public void ClearRoadPath()
        {
            roadPaths.Clear();
            _target = null;
            isRoading = false;
        }
    }
}
