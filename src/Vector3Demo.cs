/*
 * Editor helper that places the object at t between start and end whenever an inspector value
 * changes. Lerp gives a straight line, and Slerp gives an arc around the world origin.
 */
using UnityEngine;

public class Vector3Demo : MonoBehaviour
{
    [SerializeField] private Transform start;
    [SerializeField] private Transform end;
    [SerializeField] private float t;
    [SerializeField] private bool isLerp = true;

    private void OnValidate()
    {
        Debug.Log("Validate t: " + t);
        if(isLerp)
        {
            transform.position = Vector3.Lerp(start.position, end.position, t);
        }
        else
        {
            transform.position = Vector3.Slerp(start.position, end.position, t);
        }
    }
}
