/*
 * Turns a screen direction into the facing angle that MoveByAngle and ChangeAngle take: degrees
 * about the up axis, 0 facing up the screen (+z), 90 to the right (+x).
 */
using UnityEngine;

namespace com.u3d.bases.display
{
    public class Directions
    {
        public static float GetAngleByVector2(Vector2 direction)
        {
            return Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
        }
    }
}
