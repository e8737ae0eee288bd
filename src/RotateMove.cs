/*
 * Spins the object about z at angleSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateMove : MonoBehaviour
{
    [SerializeField] private float angleSpeed;

    private void Update()
    {
        transform.Rotate(new Vector3(0, 0, angleSpeed * Time.deltaTime));
    }
}
