/*
 * Draws a projectile arc with the LineRenderer on this object and puts one spawned marker on each
 * arc point. Awake sizes the line and the markers once. Each UpdateArc call then gets fresh points
 * from ArcUtil and moves both the line and the markers to them.
 */
using UnityEngine;

public class ArcLine : MonoBehaviour
{
    [SerializeField] private bool IsOn;
    [SerializeField] private GameObject circlePrefab;
    private LineRenderer line;
    private Transform[] circles;

    [SerializeField] private float delta = 1;

    [Header("For Testing")]
    [SerializeField] private float Velocity = 10;
    [SerializeField] private float angle = 45;
    [SerializeField] private int segments = 20;

    private void Awake()
    {

        // When IsOn is false nothing is set up, and UpdateArc returns early too, so the unset line
        // and markers are never touched.
        if (!IsOn)
        {
            return;
        }

        line = GetComponent<LineRenderer>();
        // The point count is segments + 1, so 20 segments give 21 points. Segments must not change
        // after Awake, because the line and the marker array are sized here.
        line.positionCount = segments + 1;

        InitCircles();
    }

    private void InitCircles()
    {
        circles = new Transform[segments + 1];

        for (int i = 0; i < segments + 1; i++)
        {
            var go = Instantiate(circlePrefab, transform);
            circles[i] = go.transform;
        }

    }

    private void UpdateCircle(Vector3[] position)
    {
        for (int i = 0; i < segments + 1; i++)
        {
            circles[i].position = position[i];
        }
    }

    public void UpdateArc(Vector3 source, float Velocity, float angle, float Gravity, float GravityScale)
    {

        if (!IsOn)
        {
            return;
        }

        // The angle arrives in degrees and ArcUtil expects radians, so 45 becomes about 0.785.
        var p = ArcUtil.GetLinePosion(source, Velocity, angle * Mathf.Deg2Rad, segments, Gravity, GravityScale, delta);
        line.SetPositions(p);
        UpdateCircle(p);
    }
}
