// Part of the stand-in for the Unity engine: text prefabs, Resources, asset bundles and text assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        private readonly byte[] mBytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] bytes) { mBytes = bytes; }
        public byte[] bytes { get { return mBytes; } }
        public string text { get { return Prefab.Utf8(mBytes); } }
        public override string ToString() { return text; }
    }

    public partial class AssetBundle : Object
    {
        private readonly Object main;
        internal AssetBundle(Object main) { this.main = main; }
        public Object mainAsset { get { return main; } }

        /// <summary>
        /// A bundle holds just its main asset, so only that name (in any case) with a matching type
        /// loads; Unity's bundle can return any asset it contains.
        /// </summary>
        public Object Load(string name, Type type)
        {
            return (object)main != null && string.Equals(main.name, name, StringComparison.OrdinalIgnoreCase) && type.IsInstanceOfType(main) ? main : null;
        }

        internal static AssetBundle FromBytes(byte[] bytes, string name)
        {
            Object asset = Prefab.IsPrefab(bytes) ? Prefab.Build(Prefab.Utf8(bytes), name) : (Object)new TextAsset(bytes);
            asset.name = name;
            return new AssetBundle(asset) { name = name };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) Object.DestroyImmediate(main);
            destroyed = true;
        }
    }

    public static partial class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly string[] textExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only prefabs and the listed text extensions are searched, so a texture, audio clip
            // or material gives null here, where Unity's Resources.Load finds them.
            List<string> exts = new List<string>();
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance)) exts.Add(".prefab");
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) exts.AddRange(textExtensions);
            string file = Find(Application.dataPath + "/Resources", path, exts);
            if (file == null) return null;
            Object o;
            if (!cache.TryGetValue(file, out o) || o.destroyed)
            {
                byte[] bytes = File.ReadAllBytes(file);
                string name = Path.GetFileNameWithoutExtension(file);
                o = file.EndsWith(".prefab") ? Prefab.Build(Prefab.Utf8(bytes), name) : (Object)new TextAsset(bytes) { name = name };
                cache[file] = o;
            }
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return o is GameObject ? ((GameObject)o).GetComponent(systemTypeInstance) : null;
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        // Matches each folder and the file name case-insensitively, as Unity's Resources.Load does.
        private static string Find(string dir, string path, List<string> exts)
        {
            string[] parts = path.Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !Directory.Exists(dir)) return null;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                if (next == null) return null;
                dir = next;
            }
            string last = parts[parts.Length - 1];
            foreach (string ext in exts)
                foreach (string f in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileName(f), last + ext, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        /// <summary>
        /// Frees nothing and leaves the Resources cache in place, where Unity unloads assets that
        /// are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    // Text prefabs: first line "prefab", then "PATH Comp field=value ... Comp2 ..." per object, "." being the root.
    // A GameObject list field takes comma-separated paths from the root, of objects on the lines above.
    internal static partial class Prefab
    {
        internal static string Utf8(byte[] b)
        {
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }

        internal static bool IsPrefab(byte[] b)
        {
            string head = Utf8(b.Length > 16 ? b[..16] : b);
            return head.StartsWith("prefab\n") || head.StartsWith("prefab\r") || head == "prefab";
        }

        internal static GameObject Build(string text, string name)
        {
            GameObject root = new GameObject(name, true);
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                List<string> tokens = Tokens(lines[i]);
                if (tokens.Count == 0 || tokens[0].StartsWith("#")) continue;
                GameObject go = root;
                if (tokens[0] != ".")
                {
                    foreach (string part in tokens[0].Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Transform child = go.transform.Find(part);
                        if ((object)child == null)
                        {
                            child = new GameObject(part, true).transform;
                            child.SetParent(go.transform, false);
                        }
                        go = child.gameObject;
                    }
                }
                object target = null;
                for (int k = 1; k < tokens.Count; k++)
                {
                    string tok = tokens[k];
                    int eq = tok.IndexOf('=');
                    if (eq > 0 && target != null) { Set(target, tok.Substring(0, eq), tok.Substring(eq + 1), root); continue; }
                    if (tok == "GameObject") { target = go; continue; }
                    Type type = FindType(tok);
                    if (type == null) { Debug.LogError("prefab " + name + ": unknown component " + tok); target = null; continue; }
                    target = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                }
            }
            return root;
        }

        private static List<string> Tokens(string line)
        {
            List<string> l = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '\\' && i + 1 < line.Length) { char n = line[++i]; sb.Append(n == 'n' ? '\n' : n); }
                    else if (c == '"') quoted = false;
                    else sb.Append(c);
                }
                else if (c == '"') { quoted = true; any = true; }
                else if (char.IsWhiteSpace(c)) { if (any) { l.Add(sb.ToString()); sb.Clear(); any = false; } }
                else { sb.Append(c); any = true; }
            }
            if (any) l.Add(sb.ToString());
            return l;
        }

        private static readonly Dictionary<string, Type> found = new Dictionary<string, Type>();
        internal static readonly Dictionary<string, Assembly> used = new Dictionary<string, Assembly>();

        // Resolves a component type by full or simple name across every loaded assembly, the first loaded winning;
        // where an assembly is loaded twice, the copy whose scripts the scene already runs wins.
        internal static Type FindType(string name)
        {
            Type t;
            if (!found.TryGetValue(name, out t))
            {
                t = Search(name);
                if (t == null) return null;
                found[name] = t;
            }
            Assembly u;
            if (used.TryGetValue(t.Assembly.GetName().Name, out u) && u != t.Assembly) t = u.GetType(t.FullName) ?? t;
            return t;
        }

        private static Type Search(string name)
        {
            Type simple = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
                if (simple != null || a.IsDynamic || (a != typeof(Component).Assembly && !Array.Exists(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine"))) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                    if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) { simple = x; break; }
            }
            return simple;
        }

        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static void Set(object target, string member, string value, GameObject root)
        {
            GameObject go = target as GameObject;
            if (go != null)
            {
                if (member == "active") go.SetActiveQuiet(bool.Parse(value));
                else if (member == "layer") go.layer = int.TryParse(value, out int l) ? l : LayerMask.NameToLayer(value);
                else if (member == "tag") go.tag = value;
                return;
            }
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Any);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(member, Any);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
            }
            Debug.LogError("prefab: " + target.GetType().Name + " has no member " + member);
        }

        private static object Convert(string v, Type t, GameObject root)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return v;
            if (t == typeof(List<GameObject>)) return new List<GameObject>(Array.ConvertAll(v.Split(','), path => root.transform.Find(path).gameObject));
            if (t.IsEnum) return Enum.Parse(t, v, true);
            if (t == typeof(bool)) return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t == typeof(Material)) return new Material(Shader.Find(v));
            string[] p = v.Split(',');
            if (t == typeof(Vector2)) return new Vector2(F(p, 0), F(p, 1));
            if (t == typeof(Vector3)) return new Vector3(F(p, 0), F(p, 1), F(p, 2));
            if (t == typeof(Vector4)) return new Vector4(F(p, 0), F(p, 1), F(p, 2), F(p, 3));
            if (t == typeof(Color)) return new Color(F(p, 0), F(p, 1), F(p, 2), p.Length > 3 ? F(p, 3) : 1f);
            return System.Convert.ChangeType(v, t, inv);
        }

        private static float F(string[] p, int i) { return i < p.Length ? float.Parse(p[i], CultureInfo.InvariantCulture) : 0f; }
    }
}
