/*
 * Plain record of three public integers: id, num and currentValue.
 */
namespace com.u3d.bases.map
{
    public class CopyClearData
    {
        public int id;
        public int num;
        public int currentValue;
    }
}
