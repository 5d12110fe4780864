/*
 * Display types (DisplayVo.Type) of the things on a map that GameMap keys by "type_id" and
 * AppMap.hitCallback answers: players as GameMap creates them, npcs, map points and gather points.
 */
namespace com.u3d.bases.display
{
    public class EnumDisplayType
    {
        public const int PLAYER = 100;
        public const int NPC = 200;
        public const int NPC_LIVE = 201;
        public const int MAP_POINT = 300;
        public const int GATHER_POINT = 500;
    }
}
