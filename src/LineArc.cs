/*
 * Draws a projectile arc in a LineRenderer from startTarget towards endTarget. Each frame, Update
 * computes the launch speed that reaches the end point at testAngle under Gravity, and UpdateArc
 * samples that parabola at Segments+1 evenly spaced x positions relative to the start.
 */
using UnityEngine;
public class LineArc : MonoBehaviour
{
    [SerializeField] private Color normalColor;

    public Transform startTarget;

    public Transform endTarget;

    [SerializeField]
    private int Segments = 20;
    
    public float testAngle = 45;

    public float Gravity = 9.81f;
    
    private LineRenderer lineRender;

    private Vector3[] positions;

    private void Awake()
    {
        lineRender = GetComponent<LineRenderer>();
        // Segments+1 points include both ends of the arc; the count is fixed here, so later
        // changes to Segments do not resize the buffer.
        lineRender.positionCount = Segments + 1;
        positions = new Vector3[Segments + 1];
    }

    private void Update()
    {
        if ( endTarget == null )
        {
            return;
        }

        var V0 = GetVelocity( Gravity, testAngle, startTarget.position, endTarget.position );
        Debug.Log("V: " + V0);
        var d = endTarget.position.x - startTarget.position.x;
        UpdateArc( Gravity, V0, d );
    }
    
    public void UpdateArc(float gravity, float velocity, float distance)
    {
        // The distance argument is replaced by the current horizontal offset between the targets.
        distance = endTarget.position.x - startTarget.position.x;
        var DeltaX = distance / Segments;
        var angleRad = testAngle * Mathf.Deg2Rad;

        for(int i = 0; i < Segments+1; i++)
        {
            var xPos = 0f;
            var yPos = 0f;
            xPos = i * DeltaX;
            // Uses y = tan(a)x - g x^2 / (2 v^2 cos^2 a), so every point lies on the path of a
            // launch at speed v and angle a.
            yPos = -0.5f * gravity / (velocity * velocity * Mathf.Cos(angleRad) * Mathf.Cos(angleRad)) * xPos * xPos +
                   Mathf.Tan(angleRad) * xPos;
            positions[i] = new Vector3( xPos, yPos, 0 ) + startTarget.position;
        }
        lineRender.SetPositions(positions);
    }

    public static float GetVelocity(float G, float angle, Vector2 startPos, Vector2 endPos)
    {
        var deltaX = endPos.x - startPos.x;
        var deltaY = endPos.y - startPos.y;
        var angleRad = angle * Mathf.Deg2Rad;

        var cos = Mathf.Cos(angleRad);
        var top = G * deltaX * deltaX;
        // Solves that parabola for v^2 at the end point; for example, 45 degrees, dx 10, dy 0 and
        // g 9.81 give 981/10, so v is about 9.9. When tan(a)dx is not above dy, the value is
        // infinite or negative and Sqrt returns infinity or NaN.
        var bottom = 2.0f * (Mathf.Tan(angleRad) * deltaX - deltaY) * cos * cos;
        var val = top / bottom;
        var velocity = Mathf.Sqrt(val);

        return velocity;
    }
}
