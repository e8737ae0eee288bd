/*
 * Moves the object along an arc from sunrise to sunset over journeyTime seconds. The arc turns
 * around a point 2 units below their midpoint.
 */
using UnityEngine;

public class SlerpExample : MonoBehaviour
{
    public Transform sunrise;
    public Transform sunset;
    private float startTime;
    public float journeyTime = 10.0f;

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        Vector3 center = (sunrise.position + sunset.position) * 0.5f;

        // offset the y of center
        center -= new Vector3(0, 2, 0);

        Vector3 x = sunrise.position - center;
        Vector3 y = sunset.position - center;

        float fracJourney = (Time.time - startTime) / journeyTime;

        // Slerp clamps the fraction to 1, so after journeyTime the object rests at sunset.
        transform.position = Vector3.Slerp(x, y, fracJourney);
        transform.position += center;
    }
}
