// Stand-in for the Unity engine (UnityEngine): the points where the frame loop calls into the
// physics and tween stand-ins, which implement these partial methods in their own files.
namespace UnityEngine
{
    internal static partial class EngineHooks
    {
        static partial void PhysicsStep(float dt);
        static partial void PhysicsReset();
        static partial void TweenUpdate(float scaledDeltaTime);
        static partial void TweenReset();

        internal static void RunPhysicsStep(float dt) => PhysicsStep(dt);
        internal static void RunPhysicsReset() => PhysicsReset();
        internal static void RunTweenUpdate(float scaledDeltaTime) => TweenUpdate(scaledDeltaTime);
        internal static void RunTweenReset() => TweenReset();
    }
}
