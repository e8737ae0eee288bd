// Stand-in for the Unity engine (UnityEngine): the frame loop's hooks into the DOTween stand-in.
namespace UnityEngine
{
    internal static partial class EngineHooks
    {
        static partial void TweenUpdate(float scaledDeltaTime)
        {
            DG.Tweening.DOTween.Update(scaledDeltaTime);
        }

        static partial void TweenReset()
        {
            DG.Tweening.DOTween.KillAll();
        }
    }
}
