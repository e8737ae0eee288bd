/*
 * Copies followTarget's world position onto this transform every frame.
 */
using UnityEngine;

public class IKFollow : MonoBehaviour
{
    [SerializeField] Transform followTarget;
    private void Update()
    {
        transform.position = followTarget.transform.position;
    }
}
