/*
 * Draws the bow string as a three-point line from the left bow end, through a pulled-back middle
 * point, to the right bow end, and moves the hand target onto that middle point.
 */
using UnityEngine;

public class BowString : MonoBehaviour
{
    [SerializeField]
    private Transform leftBow;

    [SerializeField]
    private Transform rightBow;

    [SerializeField]
    private Transform handIK;

    [SerializeField]
    private Transform ArrowHolder;

    [SerializeField]
    private float MaxDelta;

    [SerializeField]
    private LineRenderer line;

    [Range(0, 1)]
    public float power = 0.5f;

    private void Awake()
    {
        line.positionCount = 3;
    }

    public void UpdateLine(float power01)
    {
        power01 = Mathf.Clamp01(power01);
        Vector3 mid = (leftBow.position + rightBow.position) / 2;
        // The pull goes along the negative local right axis, scaled by the clamped power. For
        // example, power01 0.5 with MaxDelta 2 puts the point 1 unit behind the midpoint of the
        // bow ends.
        Vector3 pull = mid + (Vector3.zero - transform.right) * power01 * MaxDelta;
        handIK.transform.position = pull;
        line.SetPosition(0, leftBow.position);
        line.SetPosition(1, pull);
        line.SetPosition(2, rightBow.position);
    }
}
