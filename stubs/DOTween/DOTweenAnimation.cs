// Stand-in for DOTween Pro (DG.Tweening): the DOTweenAnimation component, a tween set in the
// inspector. Written from the game's calls.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Turns the inspector fields into one tween, created on demand and reused by DOPlay and
    /// DOPause.
    /// </summary>
    public enum DOTweenAnimationType { Move, LocalMove, Rotate, Scale, Fade }

    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float duration = 1;
        public float delay;
        public Ease easeType;
        public int loops = 1;
        public LoopType loopType;
        public bool isRelative;
        public bool autoPlay = true;
        public bool autoKill;
        [System.NonSerialized]
        private Tween tween;

        private void Start()
        {
            if (autoPlay)
            {
                DOPlay();
            }
            else if (tween == null)
            {
                CreateTween();
            }
        }

        private void OnDestroy()
        {
            tween.Kill();
        }

        public void DOPlay()
        {
            if (tween == null)
            {
                CreateTween();
            }
            tween.Play();
        }

        public void DOPause()
        {
            tween.Pause();
        }

        private void CreateTween()
        {
            Transform t = transform;
            Tweener created;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    created = t.DOMove(endValueV3, duration);
                    break;
                case DOTweenAnimationType.LocalMove:
                    created = ShortcutExtensions.Vector(t, () => t.localPosition, v => t.localPosition = v, endValueV3, duration);
                    break;
                case DOTweenAnimationType.Rotate:
                    // Rotate here tweens localEulerAngles, unlike DOTween Pro, whose Rotate uses
                    // DORotate on the world rotation.
                    created = ShortcutExtensions.Vector(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValueV3, duration);
                    break;
                case DOTweenAnimationType.Scale:
                    created = ShortcutExtensions.Vector(t, () => t.localScale, v => t.localScale = v, endValueV3, duration);
                    break;
                default:
                    created = GetComponent<SpriteRenderer>().DOFade(endValueFloat, duration);
                    break;
            }
            created.relative = isRelative;
            tween = created.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(autoKill);
        }
    }
}
