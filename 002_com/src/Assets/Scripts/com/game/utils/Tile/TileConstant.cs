/*
 * Shared constants: tile attribute values, the two walkability codes (BLOCK_TYPE 0 and ROAD_TYPE
 * 1), and two separate tile-size factors, TILE_SIZE and TILE_SIZE3D, which are not derived from
 * each other.
 */
using Assets.Scripts.com.game.utils.Tile;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class TileConstant
    {

        //无属性
        public const int alpha = 2;
        //可通行的蓝色
        public const int run = 4;
        //不能PK
        public const int safe = 8;
        //安全区 不能摆摊 不能PK
        public const int allSafe = 15;
        //摆摊
        public const int sell = 31;
        //竞技场
        public const int arena = 47;
        //羽流联盟控制区域
        public const int yuliu = 79;

        public const int BLOCK_TYPE = 0;
        public const int ROAD_TYPE = 1;


        public const float TILE_SIZE = 0.62225395f;

        public const float TILE_SIZE3D =1.6070609f;

    }
}
