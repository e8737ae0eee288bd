using System.Collections;
using UnityEngine;

/// <summary>
/// A unit's bow: holds the loaded arrow and shoots it along the bow with the current power.
/// </summary>
public class BaseBow : MonoBehaviour
{
    [SerializeField] private Transform arrowHolder;
    [SerializeField] private float MaxForce = 25f;
    [SerializeField] private float MaxPull = 0.5f;
    [SerializeField] private float FallTime = 2f;

    [HideInInspector]
    public float power;
    [HideInInspector]
    public Arrow currentArrow;

    private BaseUnit unit;
    private Transform handIk;

    public void Setup(Transform bowHolder, Transform handIk, BaseUnit unit)
    {
        this.unit = unit;
        this.handIk = handIk;
        var rib = GetComponent<Rigidbody2D>();
        rib.isKinematic = true;
        rib.velocity = Vector2.zero;
        transform.SetParent(bowHolder, false);
        Util.ResetTransform(transform);
    }

    /// <summary>
    /// The hand on the string follows the pull, further back the more power.
    /// </summary>
    private void Update()
    {
        if (handIk != null && unit != null && !unit.IsDead)
        {
            handIk.position = arrowHolder.position - transform.right * power * MaxPull;
        }
    }

    /// <summary>
    /// An arrow still waiting in the bow goes back to the pool before the new one is loaded.
    /// </summary>
    public void InsertArrow(ArrowType arrowType, string layerName)
    {
        if (currentArrow != null)
        {
            currentArrow.Reset();
            currentArrow.gameObject.SetActive(false);
        }
        var go = ArrowFactory.Instance.Spawn(arrowType);
        currentArrow = go.GetComponent<Arrow>();
        currentArrow.Reset();
        go.layer = LayerMask.NameToLayer(layerName);
        currentArrow.transform.SetParent(arrowHolder, false);
        Util.ResetTransform(currentArrow.transform);
    }

    public void Shoot()
    {
        if (currentArrow == null) return;
        currentArrow.Shoot(currentArrow.transform.right * power * MaxForce, unit);
        currentArrow = null;
    }

    /// <summary>
    /// The velocity is given in the unit's facing frame at angle degrees above the horizontal.
    /// </summary>
    public void ShootExactly(float velocity, float angle)
    {
        if (currentArrow == null || float.IsNaN(velocity)) return;
        var rad = angle * Mathf.Deg2Rad;
        currentArrow.transform.SetParent(null);
        currentArrow.ShootWithVelocity(new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * velocity, unit);
        currentArrow = null;
    }

    /// <summary>
    /// Drops the loaded arrow and the bow itself; the bow goes back to its pool after FallTime.
    /// </summary>
    public void Fall()
    {
        if (currentArrow != null)
        {
            currentArrow.Fall();
            currentArrow = null;
        }
        unit = null;
        transform.SetParent(null);
        GetComponent<Rigidbody2D>().isKinematic = false;
        StartCoroutine(FallRoutine());
    }

    private IEnumerator FallRoutine()
    {
        yield return new WaitForSeconds(FallTime);
        gameObject.SetActive(false);
    }
}
