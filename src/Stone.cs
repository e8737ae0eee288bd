using DG.Tweening;
using UnityEngine;

/// <summary>
/// The stone a unit stands on. It can move up and down, and falls away when its unit dies.
/// </summary>
public class Stone : MonoBehaviour
{
    [SerializeField] private VerticleMove verticleMove;
    [SerializeField] private float FallDistance = 15f;
    [SerializeField] private float FallDuration = 1f;

    private BaseUnit unit;

    public void SetUnit(BaseUnit unit)
    {
        this.unit = unit;
    }

    public void SetMove(StoneMoveType moveType)
    {
        if (moveType == StoneMoveType.Verticle)
        {
            verticleMove.enabled = true;
        }
    }

    /// <summary>
    /// Drops out of the screen and is destroyed at the end of the fall.
    /// </summary>
    public void Fall()
    {
        verticleMove.enabled = false;
        unit = null;
        transform.DOMoveY(transform.position.y - FallDistance, FallDuration).SetEase(Ease.Linear).Play().OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
