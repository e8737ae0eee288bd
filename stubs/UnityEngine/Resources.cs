// Stand-in for the Unity engine (UnityEngine): ScriptableObject and Resources.Load, which reads
// Resources/<path>.json next to the game assembly. Written from the game's calls and Unity's public API.
using System;
using System.IO;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                return null;
            }
            var asset = ScriptableObject.CreateInstance(typeof(T));
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            asset.name = Path.GetFileName(path);
            return (T)(Object)asset;
        }
    }
}
