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

    /// <summary>
    /// Bounds are taken from the starting position, so moving the object before Awake shifts its
    /// range.
    /// </summary>
    private void Awake()
    {
        LowY = transform.position.y - Delta;
        HighY = transform.position.y + Delta ;
        sign = MoveUpFirst ? 1 : -1;
    }

    private void Update()
    {
        // Only x moves here, bouncing between 0 and 3 on Time.time. y and z keep their current
        // values.
        transform.position = new Vector3
        (
            Mathf.PingPong(Time.time, 3.0f),    
            transform.position.y,            
            transform.position.z
        );
    }
}
