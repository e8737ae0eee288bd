// Stand-in for the Unity engine (UnityEngine): Debug logging, sent to the host's log.
// Written from the game's calls and Unity's public API.
using System;
using UnityHost;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Log(Text(message));
        public static void LogWarning(object message) => Engine.Log("Warning: " + Text(message));
        public static void LogError(object message) => Engine.Log("Error: " + Text(message));

        public static void LogException(Exception exception) =>
            LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);

        static string Text(object message) => message is null ? "Null" : message.ToString();
    }
}
