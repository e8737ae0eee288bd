/*
 * Thin helpers over PlayerPrefs. Ints and strings pass straight through, bools are stored as ints,
 * and classes and lists are stored as JSON strings made by JsonUtility. Game is an empty singleton
 * type, and JsonHelper is the wrapper that lets a list be stored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraveLin
{
    public class Game : Singleton<Game>
    {

    }

    [System.Serializable]
    public class JsonHelper<T>
    {
        /// <summary>
        /// The field name data appears in the stored JSON, so renaming it stops earlier saved lists
        /// from loading.
        /// </summary>
        public List<T> data = new List<T>();
    }

    public class SaveUtil
    {
        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);

        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }


        public static int GetInt(string key)
        {
            // A missing key yields the PlayerPrefs default of 0.
            return PlayerPrefs.GetInt(key);
        }


        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);

        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }


        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }


        public static void SetBool(string key, bool value)
        {
            var valueInt = value == true ? 1 : 0;
            PlayerPrefs.SetInt(key, valueInt);

        }


        public static bool GetBool(string key, bool defaltValue)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaltValue;
            }

            int valueInt = PlayerPrefs.GetInt(key);
            // Only a stored 1 reads as true; any other int, such as 2, reads as false.
            bool result = valueInt == 1 ? true : false;
            return result;
        }

        public static bool GetBool(string key)
        {
            int valueInt = PlayerPrefs.GetInt(key);
            bool result = valueInt == 1 ? true : false;
            return result;
        }

        public static void SetClass<T>(string key, T value)
        {
            // Value types such as int or a struct are rejected here; strings and other reference
            // types pass.
            if (!typeof(T).IsClass)
            {
                throw new System.Exception("Not a class");
            }

            var valuStr = JsonUtility.ToJson(value);

            SetString(key, valuStr);
        }


        public static T GetClass<T>(string key, T defaultValue)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultValue;
            }
            var text = GetString(key);

            // Once the key exists the stored JSON is always parsed; defaultValue is used only when
            // the key is absent.
            var t = JsonUtility.FromJson<T>(text);

            return t;

        }

        public static void SetList<T>(string key, List<T> list)
        {
            // The list is wrapped because JsonUtility cannot serialize a bare list as the
            // top-level object.
            JsonHelper<T> wrapper = new JsonHelper<T>();
            wrapper.data = list;

            SetClass<JsonHelper<T>>(key, wrapper);

        }

        public static List<T> GetList<T>(string key, List<T> defaultList)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultList;
            }

            var text = GetString(key);

            JsonHelper<T> wrapper = JsonUtility.FromJson<JsonHelper<T>>(text);

            return wrapper.data;
        }
    }
}
