// Part of the stand-in for the Unity engine: PlayerPrefs kept in one file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        // Lines of "type TAB key TAB value", type i, f or s; tabs, newlines and backslashes escaped.
        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every set writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        private static void Set(string key, object value) { values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }
}
