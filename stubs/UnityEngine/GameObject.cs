// Part of the stand-in for the Unity engine: game objects, their components and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        private bool mActive = true;
        private readonly Transform mTransform;

        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is kept here, while Unity throws when the tag is not defined in its tag
        /// manager.
        /// </summary>
        public string tag { get; set; }

        public GameObject() : this("New Game Object", false) { }
        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            tag = "Untagged";
            mTransform = (Transform)Host.Create(typeof(Transform), this);
            components.Add(mTransform);
            if (!asset) Host.roots.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActive; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActive) return false;
                Transform p = mTransform.parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        internal bool Live { get { return !asset && !destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (value == mActive) return;
            bool was = Live;
            mActive = value;
            if (Live != was) Host.ActiveChanged(this, !was);
        }

        internal void SetActiveQuiet(bool value) { mActive = value; }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = Host.Create(componentType, this);
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && !asset)
            {
                Prefab.used[componentType.Assembly.GetName().Name] = componentType.Assembly;
                Host.behaviours.Add(mb);
                if (Live) Host.Wake(mb);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c; return null; }

        public Component[] GetComponents(Type type)
        {
            List<Object> l = new List<Object>();
            Host.Collect(this, type, true, false, l);
            return l.ConvertAll(o => (Component)o).ToArray();
        }

        public T[] GetComponents<T>() { return Host.Typed<T>(GetComponents(typeof(T))); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if ((object)c != null) return c;
            foreach (Transform child in mTransform.children.ToArray())
            {
                c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if ((object)c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Object> l = new List<Object>();
            Host.Collect(this, type, includeInactive, true, l);
            return l.ConvertAll(o => (Component)o).ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Host.Typed<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = mTransform; (object)t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName, SendMessageOptions options) { Host.SendMessage(this, methodName, options); }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (GameObject root in Host.Roots())
            {
                GameObject g = FindIn(root, parts[0], rest, name.StartsWith("/"));
                if (g != null) return g;
            }
            return null;
        }

        private static GameObject FindIn(GameObject go, string first, string rest, bool rootOnly)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == first)
            {
                if (rest.Length == 0) return go;
                Transform t = go.transform.Find(rest);
                if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (rootOnly) return null;
            foreach (Transform c in go.mTransform.children.ToArray())
            {
                GameObject g = FindIn(c.gameObject, first, rest, false);
                if ((object)g != null) return g;
            }
            return null;
        }
    }
}
