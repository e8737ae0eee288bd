/*
 * When the static Rope.OnRopeBreak event fires, sends two stars towards each other's positions and
 * back forever after a delay. MapController pauses and resumes these tweens on level 40.
 */
using DG.Tweening;
using UnityEngine;

public class Level40 : MonoBehaviour
{
    [SerializeField]
    private Ease easeType;

    [SerializeField]
    private float MoveDuration = 20f;

    [SerializeField]
    private float DelayMove = 1f;

    [SerializeField]
    private Transform star1;

    [SerializeField]
    private Transform star2;

    private Tween tween1;
    private Tween tween2;

    private void OnEnable()
    {
        Rope.OnRopeBreak += Rope_OnRopeBreak;
    }

    private void OnDisable()
    {
        Rope.OnRopeBreak -= Rope_OnRopeBreak;
    }

    private void Rope_OnRopeBreak()
    {
        if (star1 != null)
        {
            // Both targets are read when the event fires, before either star has moved, so the
            // stars swap places. Loops of -1 with Yoyo make the motion back and forth without end.
            tween1 = star1.DOMove(star2.position, MoveDuration).SetDelay(DelayMove).SetLoops(-1, LoopType.Yoyo).SetEase(easeType);
            tween1.Play();
        }

        if (star2 != null)
        {
            tween2 = star2.DOMove(star1.position, MoveDuration).SetDelay(DelayMove).SetLoops(-1, LoopType.Yoyo).SetEase(easeType);
            tween2.Play();
        }
    }

    /// <summary>
    /// Pause and Resume skip any tween that has not been created yet, so they can be called before
    /// the rope breaks.
    /// </summary>
    public void Pause()
    {
        if (tween1 != null)
        {
            tween1.Pause();
        }

        if (tween2 != null)
        {
            tween2.Pause();
        }
    }

    public void Resume()
    {
        if (tween1 != null)
        {
            tween1.Play();
        }

        if (tween2 != null)
        {
            tween2.Play();
        }
    }
}
