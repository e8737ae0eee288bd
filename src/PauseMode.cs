/*
 * Holds a pause key, Space by default, that can be set in the Inspector.
 */
using UnityEngine;

public class PauseMode : MonoBehaviour
{
    [SerializeField] private KeyCode pauseKey = KeyCode.Space;

    void Update()
    {
       
    }
}
