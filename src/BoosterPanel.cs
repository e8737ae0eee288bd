/*
 * Holds an inspector-assigned UseBooterItem array and has no behaviour of its own.
 */
using UnityEngine;

public class BoosterPanel : MonoBehaviour
{
    [SerializeField]
    private UseBooterItem[] boosters;
}
