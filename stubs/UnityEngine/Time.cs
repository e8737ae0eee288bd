// Stand-in for the Unity engine (UnityEngine): Time, read from the host's frame loop.
// Written from the game's calls and Unity's public API.
using UnityHost;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.InFixedStep ? Engine.FixedStep : Engine.DeltaTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float fixedDeltaTime => Engine.FixedStep;
        public static float time => (float)Engine.TimeNow;
        public static int frameCount => Engine.FrameCount;

        public static float timeScale
        {
            get => Engine.TimeScale;
            set => Engine.TimeScale = value;
        }
    }
}
