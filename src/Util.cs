/*
 * Static helpers for random picks, child component lookup, direction angles, transform resets and
 * projectile launch speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Util
{
    public static T RadomFromList<T>(List<T> list)
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Count-1, and an empty list throws.
        int index = Random.Range(0, list.Count);
        return list[index];
    }
    public static T[] GetAllTypeInChild<T>(Transform parent)
    {
        return parent.GetComponentsInChildren<T>();

    }

    public static float GetAngleFromDirection(Vector2 direction, bool forPlayerB)
    {
        if (forPlayerB)
        {
            // Degrees are measured from +Y toward +X: direction (1,0) gives 90, or -90 when
            // forPlayerB mirrors x.
            return Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg;
        }
        return Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
    }

    public static void ResetTransform(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localRotation = Quaternion.identity;
    }

    public static T GetRandomFormEnum<T>() where T : struct, System.IConvertible
    {
        if (!typeof(T).IsEnum)
        {
            throw new System.ArgumentException("T must be an enumerated type");
        }
        System.Array arr = System.Enum.GetValues(typeof(T));
        int index = UnityEngine.Random.Range(0, arr.Length);

        return (T)arr.GetValue(index);
    }

    public static float CalculateExactlyVelocity(Vector2 source, Vector2 target, float alpha, float gravityScale)
    {
        float linearDis = Mathf.Abs(source.x - target.x);
        float height = target.y - source.y;

        float angle = alpha * Mathf.Deg2Rad;
        float g = Physics2D.gravity.y * gravityScale;

        var top = g * linearDis * linearDis;
        
        // Solves the trajectory equation for launch speed: with g -9.81, alpha 45, d 10 and h 0,
        // top is -981 and bottom is -10, so v is about 9.9. The target must lie below the line at
        // angle alpha, or the ratio turns negative and Sqrt gives NaN.
        var bottom = 2 * Mathf.Cos(angle) * Mathf.Cos(angle) * (height - Mathf.Tan(angle) * linearDis);

        var velocity = Mathf.Sqrt(top / bottom);

        return velocity;

    }

}
