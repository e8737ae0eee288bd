/*
 * Samples a projectile path at even horizontal steps of delta. For each step it finds the flight
 * time to reach it and the height at that time, then offsets the point by the source.
 */
using UnityEngine;

public class ArcUtil
{
    public static Vector3[] GetLinePosion(Vector3 source, float V, float angle, int segments, float G, float scale, float delta)
    {
        // G should be negative to get a downward curve.
        float acceleration = G * scale;
        Vector3[] interpolatedPoints = new Vector3[segments + 1];
        // The sign of the cosine sets the step direction, so angles past 90 degrees step toward
        // negative x.
        float sign = Mathf.Sign(Mathf.Cos(angle));


        for (int i = 0; i < segments + 1; i++)
        {
            float x = i * delta * sign;
            float t = getT(x, V, angle);
            // With V 10, an angle of 45 degrees, delta 1 and acceleration -9.81, step 1 gives x 1,
            // t about 0.141 and y about 1.0 - 0.098 = 0.90.
            float y = V * Mathf.Sin(angle) * t + 0.5f * acceleration * t * t;
            interpolatedPoints[i] = new Vector3(x, y, 0) + source;
        }
        return interpolatedPoints;
    }

    private static float getT(float x, float velocity, float angle)
    {

        float v = velocity * Mathf.Cos(angle);
        if (v == 0)
        {
            return 0;
        }

        return x / v;
    }
}
