/*
 * Each time the object is enabled, it grows from zero to full scale with the chosen ease after
 * Delay.
 */
using DG.Tweening;
using UnityEngine;

public class ShowEffectDialog : MonoBehaviour
{
    [SerializeField]
    private Ease EaseType;

    [SerializeField]
    private float Delay;

    [SerializeField]
    private float Duration = 0.5f;

    private void OnEnable()
    {
        transform.localScale = Vector3.zero;
        // Killing earlier tweens first makes a quick re-show restart cleanly from zero.
        transform.DOKill();
        transform.DOScale(1, Duration).SetEase(EaseType).SetDelay(Delay).Play();
    }
}
