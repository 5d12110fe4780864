/*
 * Keeps a process-wide static list of enabled log-level codes, filled from integers or from a
 * comma-separated string of level names and emptied by ClearLog. The public debug, info and warin
 * methods carry Conditional("DEBUG1"), so calls to them are compiled away unless that symbol is
 * defined where they are called. Calls to error, which has no such attribute, are always kept.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Diagnostics;
using com.game.manager;

namespace com.u3d.bases.debug
{
    public class Log
    {
        /// <summary>
        /// Level codes run from 1 to 6, and ALL and CLOSE are stored in the list like any other
        /// code.
        /// </summary>
        private const int DEBUG = 1;
        private const int INFO = 2;
        private const int WARIN = 3;
        private const int ERROR = 4;
        private const int ALL = 5;
        private const int CLOSE = 6;

        private static IList<int> levelList = new List<int>();

        public static bool printWay { get; set; }

        public static void addLevel(int level)
        {
            // Zero and negative codes are dropped, and duplicates are not checked, so adding 2
            // twice stores it twice.
            if (level > 0)
            {
                levelList.Add(level);
            }
        }

        public static void ClearLog()
        {
            levelList.Clear();
        }

        public static void addLevel(string format)
        {
            string[] arr = format.Split(',');

            int len = arr.Length;
            for (int i = 0; i < len; i++)
            {
                // Each piece is trimmed and upper-cased, so " info ,Error" adds INFO then ERROR.
                // Any unrecognised name, including the empty piece left by a trailing comma, adds
                // CLOSE instead.
                string level = arr[i].Trim().ToUpper();

                switch (level)
                {
                    case "DEBUG":
                        levelList.Add(DEBUG);
                        break;
                    case "INFO":
                        levelList.Add(INFO);
                        break;
                    case "WARIN":
                        levelList.Add(WARIN);
                        break;
                    case "ERROR":
                        levelList.Add(ERROR);
                        break;
                    case "ALL":
                        levelList.Add(ALL);
                        break;
                    case "CLOSE":
                        levelList.Add(CLOSE);
                        break;
                    default:
                        levelList.Add(CLOSE);
                        break;
                }
            }
        }

        private static void debug(string name, string log)
        {
        }
        [Conditional("DEBUG1")]
        public static void debug(object obj, string log)
        {
        }

        private static void info(string name, string log)
        {
        }
        [Conditional("DEBUG1")]
        public static void info(object obj, string log)
        {
        }

        private static void warin(string name, string log)
        {
        }
        [Conditional("DEBUG1")]
        public static void warin(object obj, string log)
        {
        }

        private static void error(string name, string log)
        {
        }
        public static void error(object obj, string log)
        {
        }

        private static void format(string name, string level, string log)
        {
        }
    }
}
