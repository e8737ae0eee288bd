/*
 * Base for a persisted value bound to KEY. Reading Value loads it from storage each time.
 * Assigning Value saves it first and then raises OnValueChanged, even when the value is unchanged.
 * Two savers sharing a KEY share storage. IntSaver falls back to defaultValue when the key is
 * missing.
 */
using System;
using UnityEngine;

namespace BraveLin
{
    [System.Serializable]
    public abstract class Saver<T>
    {
        public event System.Action<T> OnValueChanged = (T a) => { };
        public string KEY = "This is key";
        public T defaultValue;

        public T Value
        {
            get
            {
                return Load();
            }

            set
            {
                Save(value);
                OnValueChanged(value);
            }
        }


        protected abstract void Save(T t);

        protected abstract T Load();
    }

    [System.Serializable]
    public class IntSaver : Saver<int>
    {
        protected override int Load()
        {
            return SaveUtil.GetInt(KEY, defaultValue);
        }

        protected override void Save(int t)
        {
            SaveUtil.SetInt(KEY, t);
        }
    }
}
