// Part of the stand-in for the Unity engine: the host side that runs the scene frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        internal static GameObject creating;
        internal static double time;
        internal static int frameCount;
        private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public bool cancelled;
        }

        public static bool QuitRequested { get; internal set; }

        public static void Init(string assetsDir, string persistentDir, RuntimePlatform platform)
        {
            Application.dataPath = Path.GetFullPath(assetsDir).Replace('\\', '/').TrimEnd('/');
            Application.persistentDataPath = Path.GetFullPath(persistentDir).Replace('\\', '/').TrimEnd('/');
            Directory.CreateDirectory(Application.persistentDataPath);
            Application.platform = platform;
            PlayerPrefs.Open(Application.persistentDataPath + ".prefs");
        }

        public static List<GameObject> Roots() { return roots.FindAll(g => !g.destroyed); }

        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) MarkDestroyed(g);
            roots.Clear();
            behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            invokes = new List<InvokeEntry>();
            pendingDestroys = new List<KeyValuePair<Object, double>>();
            time = 0;
            frameCount = 0;
            QuitRequested = false;
            Resources.cache.Clear();
            lock (JavaLayer.pending) JavaLayer.pending.Clear();
        }

        private static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
        }

        public static void Frame()
        {
            JavaLayer.Deliver();
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.go.Live && mb.enabled && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    IEnumerator e = Call(mb, "Start") as IEnumerator;
                    if (e != null) StartCoroutine(mb, e);
                }
            }
            RunMessage("Update");
            RunCoroutines(false);
            Animation.Tick(Time.deltaTime);
            RunMessage("LateUpdate");
            RunCoroutines(true);
            RunInvokes();
            RunDestroys();
            Input.EndFrame();
            // Time moves by a fixed step here rather than by real elapsed time as in Unity. With
            // targetFrameRate unset (0 or less), each frame adds 1/30 s times Time.timeScale, so
            // 30 frames make one scaled second and a timeScale of 0 stops the clock.
            float dt = 1f / (Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate);
            frameCount++;
            time += dt * Time.timeScale;
        }

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabled && mb.go.Live) Call(mb, message);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.Live) { co.done = true; continue; }
                object w = co.wait;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.waitFrame == frameCount) continue;
                bool ready;
                if (w is WaitForSeconds) ready = time >= co.waitUntil - 1e-6;
                else if (w is WWW) ready = ((WWW)w).isDone;
                else if (w is Coroutine) ready = ((Coroutine)w).done;
                else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
                else ready = true;
                if (ready) Step(co);
            }
        }

        private static void RunInvokes()
        {
            invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.destroyed || time < e.due - 1e-6) continue;
                e.cancelled = true;
                CallMethod(e.owner, e.method, true);
            }
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, double>> due = pendingDestroys.FindAll(p => time >= p.Value - 1e-6);
            pendingDestroys.RemoveAll(p => time >= p.Value - 1e-6);
            foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
        }

        internal static Component Create(Type t, GameObject go)
        {
            GameObject prev = creating;
            creating = go;
            try
            {
                Component c = (Component)Activator.CreateInstance(t, true);
                c.go = go;
                return c;
            }
            finally { creating = prev; }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.go.Live)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Enable(MonoBehaviour mb, bool on)
        {
            if (on && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
            else if (!on && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed) continue;
                if (nowActive) { if (go.Live) Wake(mb); }
                else
                {
                    Enable(mb, false);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) ActiveChanged(t.gameObject, nowActive);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                if (go.Live) ActiveChanged(go, false);
                DestroyTree(go);
                Transform p = go.transform.mParent;
                if ((object)p != null) p.children.Remove(go.transform);
                else roots.Remove(go);
                return;
            }
            Component c = obj as Component;
            if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted: destroy the GameObject instead"); return; }
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Enable(mb, false);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            if ((object)c != null) c.go.components.Remove(c);
            obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        internal static void Collect(GameObject go, Type type, bool includeInactive, bool recurse, List<Object> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            if (type.IsInstanceOfType(go)) found.Add(go);
            foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            if (recurse) foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, type, includeInactive, true, found);
        }

        internal static T[] Typed<T>(Component[] a) { return Array.ConvertAll(a, c => (T)(object)c); }

        // Finds the methods of this name on the type or its bases, whatever their visibility.
        private static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> l = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
            found = l.ToArray();
            methodCache[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), name))
                if (m.GetParameters().Length == 0) return Invoke(m, mb, null);
            return null;
        }

        // Calls the method of this name on the target (a parameter gets its default); returns what it returns.
        internal static object CallMethod(object target, string name, bool mustExist)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = m; }
                else if (one == null) one = m;
            }
            MethodInfo best = zero ?? one;
            if (best == null)
            {
                if (mustExist) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            object[] args = null;
            if (best.GetParameters().Length == 1)
            {
                Type pt = best.GetParameters()[0].ParameterType;
                args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            }
            return Invoke(best, target, args);
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void SendMessage(GameObject go, string name, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed || Methods(mb.GetType(), name).Length == 0) continue;
                any = true;
                IEnumerator e = CallMethod(mb, name, false) as IEnumerator;
                if (e != null) StartCoroutine(mb, e);
            }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // SendMessage with a value: the method of this name that takes one parameter, on each script of the object.
        internal static void SendMessage(GameObject go, string name, object value)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed) continue;
                MethodInfo m = Array.Find(Methods(mb.GetType(), name), x => x.GetParameters().Length == 1);
                if (m != null) Invoke(m, mb, new object[] { value });
            }
        }

        // Calls the event's function on each script of the object, with the parameter its signature takes.
        internal static void SendAnimationEvent(GameObject go, AnimationEvent e)
        {
            // An event whose function no script on the object has passes silently here, where
            // Unity logs that the AnimationEvent has no receiver.
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed) continue;
                foreach (MethodInfo m in Methods(mb.GetType(), e.functionName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args = null;
                    if (ps.Length == 1)
                    {
                        Type t = ps[0].ParameterType;
                        // A float or Object parameter is passed as null here, which reflection
                        // turns into 0 for a float, while Unity passes the event's floatParameter
                        // or objectReferenceParameter.
                        args = new object[] { t == typeof(string) ? e.stringParameter : t == typeof(int) ? e.intParameter : t == typeof(AnimationEvent) ? e : null };
                    }
                    Invoke(m, mb, args);
                    break;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (mb.destroyed || !mb.go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines) if (co.owner == mb && match(co)) co.done = true;
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator e = co.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    foreach (Coroutine w in coroutines.ToArray())
                        if (w.wait == co && !w.done) Step(w);
                    return;
                }
                object y = e.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.wait = y;
                co.waitFrame = frameCount;
                if (y is WaitForSeconds) co.waitUntil = time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).gameObject;
            if ((object)src == null)
            {
                // Any other object gets a shallow field-by-field copy here, so its reference-typed
                // fields stay shared with the original, while Unity copies such objects through
                // its serializer.
                Object o = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<MonoBehaviour> made = new List<MonoBehaviour>();
            GameObject copy = CopyTree(src, map, made);
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
            copy.name = src.name + "(Clone)";
            Transform t = copy.transform, st = src.transform;
            bool local = (object)parent != null && !worldStays;
            t.localPosition = position ?? (local ? st.localPosition : st.position);
            t.localRotation = rotation ?? (local ? st.localRotation : st.rotation);
            t.localScale = st.localScale;
            if ((object)parent != null)
            {
                if (local) { t.mParent = parent; parent.children.Add(t); }
                else
                {
                    roots.Add(copy);
                    t.SetParent(parent, true);
                }
            }
            else roots.Add(copy);
            behaviours.AddRange(made);
            if (copy.Live) ActiveChanged(copy, true);
            return map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<MonoBehaviour> made)
        {
            GameObject g = new GameObject(src.name, true);
            g.asset = false;
            g.layer = src.layer;
            g.tag = src.tag;
            g.SetActiveQuiet(src.activeSelf);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component d = Create(c.GetType(), g);
                g.components.Add(d);
                map[c] = d;
                if (c is Behaviour) ((Behaviour)d).SetEnabledQuiet(((Behaviour)c).enabled);
                if (d is MonoBehaviour) made.Add((MonoBehaviour)d);
            }
            foreach (Transform ct in src.transform.children)
            {
                GameObject cg = CopyTree(ct.gameObject, map, made);
                Transform t = cg.transform;
                t.mParent = g.transform;
                g.transform.children.Add(t);
                t.localPosition = ct.localPosition;
                t.localRotation = ct.localRotation;
                t.localScale = ct.localScale;
            }
            return g;
        }

        private static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    Type ft = f.FieldType;
                    // Every instance field of the script's own classes is copied here, including
                    // private fields without SerializeField and readonly fields. Only delegates,
                    // pointers, NonSerialized fields and generic collections other than List are
                    // skipped. Unity's Instantiate copies just what its serializer handles, so a
                    // private counter carries over here but starts again at its initial value in a
                    // Unity clone.
                    if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsPointer || f.IsNotSerialized) continue;
                    if (ft.IsGenericType && ft.Namespace == "System.Collections.Generic" && ft.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if ((object)o != null) { Object r; return map.TryGetValue(o, out r) ? r : o; }
            Array a = v as Array;
            if (a != null && a.Rank == 1)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in (IList)v) n.Add(Remap(x, map));
                return n;
            }
            // Any other reference, such as an instance of a plain class, stays shared between the
            // original and the clone, while Unity gives the clone its own copy of a Serializable
            // class field. A List is rebuilt, but its plain-class items are shared as well.
            return v;
        }
    }

    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double waitUntil;
        internal bool done;
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }

    public partial class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
