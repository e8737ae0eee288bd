// Stand-in for the Unity engine (UnityEngine): mouse and key input, set by the host.
// Written from the game's calls and Unity's public API.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        P = 112,
        R = 114,
    }

    public static class Input
    {
        internal static bool ButtonHeld;
        internal static readonly HashSet<KeyCode> PendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool held, down, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// GetKey is true only in the frame of the press, the same as GetKeyDown, whereas in Unity
        /// it stays true for every frame the key is held; mouse buttons other than 0 always read
        /// false here.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);

        internal static void BeginFrame()
        {
            down = ButtonHeld && !held;
            up = !ButtonHeld && held;
            held = ButtonHeld;
            keysDown.Clear();
            keysDown.UnionWith(PendingKeys);
            PendingKeys.Clear();
        }

        internal static void Reset()
        {
            ButtonHeld = held = down = up = false;
            PendingKeys.Clear();
            keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
