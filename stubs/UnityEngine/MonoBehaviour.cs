// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, with messages found by name.
// Written from the game's calls and Unity's public API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs engine messages by reflection: Find walks from the script's own type up to
    /// MonoBehaviour and caches the first method with the name and at most one parameter, a miss
    /// included, and Call invokes it and starts any IEnumerator it returns as a coroutine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(Coroutine routine) => routine?.Finish();
        public void StopAllCoroutines() => Coroutines.StopAll(this);

        internal override void Message(string message) => Call(message, null);

        internal bool Has(string message) => Find(GetType(), message) != null;

        // Calls a method by name (private or inherited, most-derived declaration, 0 or 1 parameter);
        // exceptions are logged as Unity does and do not stop the caller.
        internal void Call(string message, object argument)
        {
            MethodInfo method = Find(GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine)
                {
                    StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!messageCache.TryGetValue((type, name), out var found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                messageCache[(type, name)] = found;
            }
            return found;
        }

        internal static void ClearCache() => messageCache.Clear();
    }
}
