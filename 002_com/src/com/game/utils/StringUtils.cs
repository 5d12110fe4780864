/*
 * Reads the config table's list strings: numbers and groups written as "[1,2,3]",
 * "[[110001,2],[110002,5]]" or "1,10.2|2,33.3", and key records as "[key,[[k,v],[k,v]]]". The
 * checks on plain strings are com.bases.utils.StringUtils's.
 */
using System.Collections.Generic;
using System.Text;

namespace com.game.utils
{
    /// <summary>
    /// Parses the bracketed list strings of config cells into ints, groups of ints and key records.
    /// Parse builds a tree of nested lists from brackets and commas, with trimmed strings as
    /// leaves, and the group and key readers walk that tree. The flat readers instead strip
    /// brackets with GetValueString and split. Strings with '|' between groups skip the tree and
    /// are split directly.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>A key with its key-value pairs, as "[key,[[k,v],[k,v]]]".</summary>
        public class SingleKeyAndKeyPairArrayData
        {
            /// <summary>
            /// The first element of the record, or null when that element is itself a list.
            /// </summary>
            public string key;
            /// <summary>
            /// Pairs in the order they appear; duplicate keys are kept.
            /// </summary>
            public List<KeyValuePair<string, string>> kvList = new List<KeyValuePair<string, string>>();
        }

        public static bool isEmpty(string str)
        {
            return com.bases.utils.StringUtils.isEmpty(str);
        }

        /// <summary>Every number of the string, in order, whatever its brackets.</summary>
        public static int[] GetStringToInt(this string str)
        {
            // Inner brackets are removed before splitting at commas, so nesting is lost:
            // "[[1,2],[3,4]]" gives 1, 2, 3, 4.
            string[] values = GetValueListFromString(str, ',');
            int[] result = new int[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // int.Parse throws on a decimal such as "10.2" or any other non-number; the split
                // has already skipped empty pieces.
                result[i] = int.Parse(values[i]);
            }
            return result;
        }

        public static int[] GetArrayStringToInt(this string str)
        {
            return GetStringToInt(str);
        }

        /// <summary>"[[1,2],[3,4]]" gives {{1,2},{3,4}}.</summary>
        public static int[][] GetArrayStringToInt2(string str)
        {
            // Each group comes back as its own comma-joined string and is parsed on its own.
            string[] groups = GetValueListFromString1(str);
            int[][] result = new int[groups.Length][];
            for (int i = 0; i < groups.Length; i++)
            {
                result[i] = GetStringToInt(groups[i]);
            }
            return result;
        }

        /// <summary>The string without brackets, split at separator.</summary>
        public static string[] GetValueListFromString(string str, char separator)
        {
            // GetValueString removes the outer brackets and every ']', and this removes every '[';
            // RemoveEmptyEntries drops the gaps left by doubled separators.
            return GetValueString(str).Replace("[", string.Empty).Split(new char[] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] SplitVoString(string str, string separator)
        {
            // Unlike GetValueListFromString, this keeps any '[' inside the string.
            return GetValueString(str).Split(new string[] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>"[[1,2],[3,4]]" or "1,2|3,4" gives "1,2" and "3,4".</summary>
        public static string[] GetValueListFromString1(string str)
        {
            // A '|' anywhere picks the pipe form: "1,10.2|2,33.3" gives "1,10.2" and "2,33.3",
            // with only the outer brackets and the ']' characters removed.
            if (str.IndexOf('|') >= 0)
            {
                return GetValueString(str).Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            List<string> groups = new List<string>();
            List<object> root = Parse(str);
            // Only the list children become groups; bare values beside them are skipped.
            foreach (object node in root)
            {
                if (node is List<object>)
                {
                    groups.Add(Join((List<object>)node));
                }
            }
            // A flat list such as "[1,2]" has no child lists, so it becomes one group "1,2".
            if (groups.Count == 0 && root.Count > 0)
            {
                groups.Add(Join(root));
            }
            return groups.ToArray();
        }

        public static string[] GetValueCost(string str)
        {
            return GetValueListFromString1(str);
        }

        /// <summary>The string inside its outer brackets: "[3]" gives "3".</summary>
        public static string GetValueString(string str)
        {
            // A null string reads as empty.
            str = str == null ? string.Empty : str.Trim();
            // Only one outer pair is removed, and only when both ends are brackets; every other
            // ']' then goes, while '[' stays.
            if (str.StartsWith("[") && str.EndsWith("]"))
            {
                str = str.Substring(1, str.Length - 2);
            }
            return str.Replace("]", string.Empty);
        }

        public static SingleKeyAndKeyPairArrayData GetSingleKeyAndKeyPairArrayString(string str)
        {
            // For "[key,[[k1,v1],[k2,v2]]]", Parse drops the outer brackets and leaves the key
            // followed by the pair list.
            return ToKeyData(Parse(str));
        }

        public static List<SingleKeyAndKeyPairArrayData> GetGetSingleKeyAndKeyPairArrayList(string str)
        {
            List<SingleKeyAndKeyPairArrayData> list = new List<SingleKeyAndKeyPairArrayData>();
            List<object> root = Parse(str);
            // A single record, whose first element is a plain key, is returned as a one-item list;
            // otherwise each child is read as a record, as in "[[a,[[1,2]]],[b,[[3,4]]]]".
            if (root.Count > 0 && root[0] is string)
            {
                list.Add(ToKeyData(root));
                return list;
            }
            foreach (object node in root)
            {
                // A bare value among the records makes this cast throw.
                list.Add(ToKeyData((List<object>)node));
            }
            return list;
        }

        /// <summary>Thousands separated: 1234567 gives "1,234,567".</summary>
        public static string ShowMoney(int money)
        {
            // The group separator follows the current culture.
            return money.ToString("#,0");
        }

        /// <summary>The part after the last separator: "Forest·Gate" gives "Gate".</summary>
        public static string RightString(string str, char separator)
        {
            // With no separator, LastIndexOf gives -1 and the whole string comes back.
            return str.Substring(str.LastIndexOf(separator) + 1);
        }

        /// <summary>Drops what lies after start up to end, end included: "[1]Forest·Gate" gives "[1]Gate".</summary>
        public static string removeMiddleString(string str, char start, char end)
        {
            int from = str.IndexOf(start);
            // The search for end begins after start; when start is missing, the check below
            // returns the string unchanged.
            int to = str.IndexOf(end, from + 1);
            if (from < 0 || to < 0)
            {
                return str;
            }
            // The start character is kept and everything through end is dropped: in
            // "[1]Forest·Gate" with start ']' and end '·', from is 2, to is 9, and the 7
            // characters from index 3 go.
            return str.Remove(from + 1, to - from);
        }

        private static SingleKeyAndKeyPairArrayData ToKeyData(List<object> node)
        {
            SingleKeyAndKeyPairArrayData data = new SingleKeyAndKeyPairArrayData();
            // A key that is itself a list gives null.
            data.key = node.Count > 0 ? node[0] as string : null;
            if (node.Count > 1 && node[1] is List<object>)
            {
                foreach (object pair in (List<object>)node[1])
                {
                    List<object> kv = (List<object>)pair;
                    // Each pair must be a list of at least two plain values, or the casts and
                    // indexing throw; any values after the second are ignored.
                    data.kvList.Add(new KeyValuePair<string, string>((string)kv[0], (string)kv[1]));
                }
            }
            return data;
        }

        private static string Join(List<object> node)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object item in node)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                // Nested lists are flattened into the same comma list.
                sb.Append(item is List<object> ? Join((List<object>)item) : (string)item);
            }
            return sb.ToString();
        }

        /// <summary>The bracket tree of a list string; the outer brackets are dropped.</summary>
        private static List<object> Parse(string str)
        {
            List<object> root = new List<object>();
            Stack<List<object>> parents = new Stack<List<object>>();
            List<object> current = root;
            StringBuilder leaf = new StringBuilder();
            // Characters other than brackets and commas, spaces included, build up the current
            // leaf; a null string gives an empty tree.
            foreach (char c in str ?? string.Empty)
            {
                if (c == '[')
                {
                    List<object> child = new List<object>();
                    current.Add(child);
                    // The parent is pushed so that the matching ']' returns to it.
                    parents.Push(current);
                    current = child;
                }
                else if (c == ',' || c == ']')
                {
                    // Blank pieces, as in "]," or ",,", add nothing.
                    if (leaf.ToString().Trim().Length > 0)
                    {
                        current.Add(leaf.ToString().Trim());
                    }
                    leaf.Length = 0;
                    // A ']' with no open bracket is ignored, and the tree stays at the root.
                    if (c == ']' && parents.Count > 0)
                    {
                        current = parents.Pop();
                    }
                }
                else
                {
                    leaf.Append(c);
                }
            }
            // Text after the last separator, as in an unbracketed "1,2", is kept as a final leaf.
            if (leaf.ToString().Trim().Length > 0)
            {
                current.Add(leaf.ToString().Trim());
            }
            // A string held wholly in one bracket pair unwraps to that pair's contents: "[1,2]"
            // gives {"1","2"} rather than {{"1","2"}}.
            return root.Count == 1 && root[0] is List<object> ? (List<object>)root[0] : root;
        }
    }
}
