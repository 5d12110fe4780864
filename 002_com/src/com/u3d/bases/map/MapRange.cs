/*
 * Plain record of float minimum and maximum bounds on X and Y.
 */
namespace com.u3d.bases.map
{
    public class MapRange
    {
        public float MinX;
        public float MaxX;
        public float MinY;
        public float MaxY;
    }
}
