/*
 * Reads and writes typed settings in Unity PlayerPrefs through a static string cache, so
 * PlayerPrefs is read at most once per key per run. Every value is cached as text: ints as decimal
 * strings, bools as "0" or "1", and floats through ToString. Keys are prefixed with
 * MeVo.instance.Id so each player keeps separate values, which means MeVo.instance must exist
 * before any call. Only the int methods can skip the prefix, through isWorld. Setters update both
 * the cache and PlayerPrefs, and getters fill the cache on a miss. ResetData sets the tutorial
 * step flags back to false.
 */
using UnityEngine;
using com.game.utils;
using com.game.Public.LocalVar;
using System.Collections.Generic;
using com.game.vo;

namespace com.game.Public.LocalVar
{
    public class LocalVarManager
    {
        /// <summary>
        /// Keyed by the full, prefixed key. It is never cleared here, so entries last for the whole
        /// run; the player id in each key keeps different players apart.
        /// </summary>
        public static Dictionary<string, string> cache = new Dictionary<string, string>();

        public static void SetInt(string key, int value, bool isWorld = false)
        {
            if (!isWorld)
            {
                // String concatenation, so an Id of 7 with key "Guide_Flag" becomes "7Guide_Flag".
                key = MeVo.instance.Id + key;
            }
            if (cache.ContainsKey(key))
                cache[key] = value.ToString();
            else
                cache.Add(key, value.ToString());

            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0, bool isWorld = false)
        {
            if (!isWorld)
            {
                key = MeVo.instance.Id + key;
            }
            if (cache.ContainsKey(key))
                return int.Parse(cache[key]);
            int temp = PlayerPrefs.GetInt(key, defaultValue);
            // The default is cached on a miss, so a later read of the same key returns this first
            // default even if another default is passed.
            cache.Add(key, temp.ToString());
            return temp;
        }

        public static void SetBool(string key, bool value)
        {
            // Bool, string and float keys always get the player prefix; there is no world-wide
            // option for them.
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
                cache[key] = value ? "1" : "0";
            else
                cache.Add(key, value ? "1" : "0");

            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key)
        {
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
                return (int.Parse(cache[key]) == 0) ? false : true;

            int temp = PlayerPrefs.GetInt(key, 0);
            cache.Add(key, temp.ToString());
            return (temp == 0) ? false : true;
        }

        public static void SetString(string key, string value)
        {
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
                cache[key] = value;
            else
                cache.Add(key, value);

            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
                return cache[key];

            string temp = PlayerPrefs.GetString(key, defaultValue);
            // Same caching as GetInt: an unstored key keeps the first defaultValue given for the
            // rest of the run.
            cache.Add(key, temp);
            return temp;
        }

        public static void SetFloat(string key, float value)
        {
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
                cache[key] = value.ToString();
            else
                cache.Add(key, value.ToString());

            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
                return float.Parse(cache[key]);
            float temp = PlayerPrefs.GetFloat(key, defaultValue);
            cache.Add(key, temp.ToString());
            return temp;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public static void ResetData()
        {
            //新手步骤
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.GO_TO_KIDERSHIP_GUIDE, false);
            // Each line writes false under the current player's key for one step, built as the
            // prefix plus the step's ushort value.
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.GO_TO_GUIDE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.SELECT_CHAR_GUIDE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.CREATE_CHAR_GUIDE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.CREATE_GUIDE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.CREATE_ING_GUIDE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.GO_TO_COPY, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.INTO_COPY, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.KILL_MONSTER, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.BACK_TO_MAINCITY, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.BACK_TO_MAINCITY_ING, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.OPEN_SHOP, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.SHOP_MAKE_SURE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.GO_TO_EQUIP_GUIDE, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.EQUIP_BESTUDY, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.EQUIP_WEAR, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.EQUIP_LEVEL_UP, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.EQUIP_QUALITY_UP, false);
            SetBool(LocalVarConst.NEWBIE_STEP_SEND + (ushort)NewbieStep.EQUIP_QUALITY_DONE, false);
        }
    }
}
