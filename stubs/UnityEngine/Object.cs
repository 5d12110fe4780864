// Part of the stand-in for the Unity engine: the base of every engine object.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        private string mName = "";
        internal bool destroyed;

        public HideFlags hideFlags { get; set; }
        public virtual string name { get { return mName; } set { mName = value; } }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Host.Clone(original, null, true, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Host.Clone(original, parent, true, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return Host.Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Host.Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, true, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, null, true, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Host.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Host.time + t)); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored and the object is destroyed at once either way, whereas
        /// Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Host.DestroyNow(obj); }
        /// <summary>
        /// This does nothing in this stub, whereas Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject root in Host.Roots()) Host.Collect(root, type, false, true, found);
            return found.ToArray();
        }
    }
}
