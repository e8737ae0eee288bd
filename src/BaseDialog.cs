/*
 * Pops a dialog in by activating it and tweening its scale from zero to one with a bouncing ease,
 * while hiding deactivates it at once. Both return the dialog, so calls can be chained.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A dialog that pops in when shown and closes at once when hidden.
/// </summary>
public class BaseDialog : MonoBehaviour
{
    [SerializeField] private float ShowDuration = 0.2f;

    public virtual BaseDialog Show(Action completion = null)
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        // The completion waits for the tween's end, ShowDuration seconds later.
        transform.DOScale(1f, ShowDuration).SetEase(Ease.OutBounce).Play().OnComplete(() =>
        {
            if (completion != null)
            {
                completion();
            }
        });
        return this;
    }

    public virtual BaseDialog Hide(Action completion = null)
    {
        gameObject.SetActive(false);
        if (completion != null)
        {
            completion();
        }
        return this;
    }
}
