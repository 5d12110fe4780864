using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// The game's words: the language file holds one `key=value` line per word ("\n" in a value is a
    /// line break); GetWord fills a word's {0}, {1}... placeholders with the arguments.
    /// </summary>
    public class LanguageManager
    {
        private static readonly Dictionary<string, string> words = new Dictionary<string, string>();

        public static void SetUp(string text)
        {
            words.Clear();
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = line.IndexOf('=');
                if (index <= 0 || line.StartsWith("#"))
                {
                    continue;
                }
                words[line.Substring(0, index).Trim()] = line.Substring(index + 1).Replace("\\n", "\n");
            }
        }

        public static string GetWord(string key, params string[] args)
        {
            string word;
            if (key == null || !words.TryGetValue(key, out word))
            {
                Debug.LogWarning("missing word: " + key);
                return key;
            }
            return args.Length == 0 ? word : string.Format(word, args);
        }
    }
}
