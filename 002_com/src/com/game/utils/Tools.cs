/*
 * Lookups in a view's GameObject tree.
 */
using UnityEngine;

namespace com.game.utils
{
    public class Tools
    {
        /// <summary>The child at a slash path below go, or null.</summary>
        public static GameObject find(GameObject go, string path)
        {
            Transform child = go.transform.Find(path);
            return child != null ? child.gameObject : null;
        }

        public static int getActiveChildCount(GameObject go)
        {
            int count = 0;
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
