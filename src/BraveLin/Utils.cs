/*
 * Random-pick helpers over UnityEngine.Random, plus a List extension that forwards to the list
 * overload.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace BraveLin
{
    [Serializable]
    public class Utils : MonoBehaviour
    {
        public static T GetRandomFromCollection<T>(List<T> collection)
        {
            if (collection == null)
            {
                throw new Exception("collection is null");
            }
            // The integer Range excludes its max, so ids run from 0 to Count - 1. An empty list
            // gives id 0, and the indexer then throws.
            var id = UnityEngine.Random.Range(0, collection.Count);
            return collection[id];
        }

        public static T GetRandomFromCollection<T>(T[] collection)
        {
            if (collection == null)
            {
                throw new Exception("collection is null");
            }

            var id = UnityEngine.Random.Range(0, collection.Length);
            return collection[id];
        }

        /// <summary>
        /// The float Range includes both ends. The int overload below excludes max, so
        /// PickRandom(1, 3) returns 1 or 2.
        /// </summary>
        public static float PickRandom(float min, float max)
        {

            return UnityEngine.Random.Range(min, max);
        }

        public static int PickRandom(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }
    }

    public static class RandomExtension
    {
        public static T PickRandom<T>(this List<T> collection)
        {
            return Utils.GetRandomFromCollection<T>(collection);
        }
    }
}
