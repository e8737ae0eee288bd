/*
 * Moves the object right by SpeedX units per second from its start, bobbing up and down by MaxY on
 * a sine of the distance travelled.
 */
using UnityEngine;

public class MoveSine : MonoBehaviour
{
    [SerializeField] private float MaxY = 5;
    [SerializeField] private float SpeedX;

    private float x;
    private Vector3 offSet;

    void Awake()
    {
        offSet = transform.position;
    }

    void Update()
    {
        x += SpeedX * Time.deltaTime;
        var y = Mathf.Sin(x) * MaxY;

        transform.position = offSet + new Vector3(x, y, 0);
    }
}
