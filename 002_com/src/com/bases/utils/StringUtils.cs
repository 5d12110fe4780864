/*
 * Null-tolerant string checks, plus a helper that parents one GameObject under another and resets
 * the child's local transform and layer.
 */
using UnityEngine;

namespace com.bases.utils
{
    internal class StringUtils
    {
        internal static bool isEmpty(string param)
        {
            return param == null || param.Trim().Length == 0;
        }

        internal static bool isEquals(string param1, string param2)
        {
            if (param1 == null || param2 == null) return false;
            return param1.Equals(param2);
        }

        /// <summary>
        /// Unlike isEquals, this also returns false when either string is whitespace-only, so two
        /// blank strings never match.
        /// </summary>
        internal static bool isEqualsExcFree(string param1, string param2)
        {
            if (isEmpty(param1) || isEmpty(param2)) return false;
            return param1.Equals(param2);
        }

        internal static void addChild(GameObject parent, GameObject child)
        {
            Transform childTransform = child.transform;
            // Setting parent keeps the world position, so the local values are reset afterward to
            // sit at the parent's origin.
            childTransform.parent = parent.transform;
            childTransform.localPosition = new Vector3(0f, 0f, 0f);
            childTransform.localRotation = Quaternion.identity;
            childTransform.localScale = Vector3.one;
            child.layer = parent.layer;
        }
    }
}
