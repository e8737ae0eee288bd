/*
 * Moves the object 1 unit per second along its own right axis and draws that axis as a yellow
 * gizmo.
 */
using UnityEngine;

public class TransformDirection : MonoBehaviour
{
    void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, transform.position + transform.right);
    }
}
