/*
 * Bobs the object up and down within Delta of its starting height at Speed, moving up or down
 * first according to MoveUpFirst.
 */
using UnityEngine;

public class VerticleMove : MonoBehaviour
{
    private Vector3 starPos;

    [SerializeField] private bool MoveUpFirst = true;

    [SerializeField] private float Delta = 2;

    [SerializeField] private float Speed = 1;

    private float HighY;
    private float LowY;
    private float y;
    private float sign = 1;

    private void Awake()
    {
        // The limits are fixed from the position at Awake: a start at y 3 with Delta 2 gives a
        // range of 1 to 5.
        LowY = transform.position.y - Delta;
        HighY = transform.position.y + Delta ;
        sign = MoveUpFirst ? 1 : -1;
    }

    private void Update()
    {
        // y moves at Speed and turns back at LowY and HighY; x and z keep their current values.
        y = transform.position.y + sign * Speed * Time.deltaTime;
        if (y >= HighY)
        {
            // Clamping to the limit stops a long frame from carrying the object past the edge
            // before it turns.
            y = HighY;
            sign = -1;
        }
        else if (y <= LowY)
        {
            y = LowY;
            sign = 1;
        }
        transform.position = new Vector3
        (
            transform.position.x,
            y,
            transform.position.z
        );
    }
}
