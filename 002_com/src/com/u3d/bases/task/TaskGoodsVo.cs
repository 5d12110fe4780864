/*
 * Plain record holding a goodsId string, a goodsSum count and carser.
 */
namespace com.u3d.bases.task
{
    public class TaskGoodsVo
    {
        public string goodsId;
        public int goodsSum;
        public string carser;
    }
}
