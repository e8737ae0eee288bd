/*
 * An arrow that stays idle until Shoot detaches it from its parent, makes its body dynamic, sets
 * its velocity and turns on the trail. While it flies, each physics step turns the graphic to face
 * the velocity. A trigger with a star destroys the star while the arrow flies on. A room or
 * obstacle sticks the arrow to it and stops it. Every trigger raises the static OnCollision with
 * the other collider's tag, and IsStoped tells MapController the arrow is done.
 */
using UnityEngine;

internal class MapArrow : MonoBehaviour
{
    public static event System.Action<string> OnCollision = (string a) => { };

    [SerializeField]
    private Transform graphic;

    [SerializeField]
    private GameObject trailder;

    private Rigidbody2D rib;
    private Collider2D col;
    private bool isFlying;
    public bool IsStoped;

    private void Awake()
    {
        rib = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        trailder.SetActive(false);
    }

    private void FixedUpdate()
    {
        if (!isFlying)
        {
            return;
        }

        UpdateGraphic();
    }

    private void UpdateGraphic()
    {
        // Atan2 of the velocity gives the heading. For example, velocity (0,5) gives 90 degrees,
        // so the graphic points straight up.
        float rot = Mathf.Atan2(rib.velocity.y, rib.velocity.x) * Mathf.Rad2Deg;
        graphic.rotation = Quaternion.Euler(0, 0, rot);
    }

    public void Shoot(Vector2 velocity)
    {
        isFlying = true;
        transform.SetParent(null);
        rib.isKinematic = false;
        rib.velocity = velocity;
        trailder.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D colider)
    {
        if (colider.CompareTag(TAGS.Star))
        {
            colider.GetComponent<Star>().DestroyByArrow();
        }
        else if (colider.CompareTag(TAGS.Room))
        {
            // Parenting to the hit object makes the stuck arrow move with it.
            transform.SetParent(colider.transform);
            Stop();
        }
        else if (colider.CompareTag(TAGS.Obstacle))
        {
            transform.SetParent(colider.transform);
            Stop();
        }

        // This is raised for every trigger, whatever the tag, after the tag-specific handling.
        OnCollision(colider.tag);
    }

    private void Stop()
    {
        isFlying = false;
        // Disabling the collider stops any further triggers from this arrow once it has stuck.
        col.enabled = false;
        trailder.SetActive(false);
        StopPhysic();
        IsStoped = true;
    }

    private void StopPhysic()
    {
        rib.velocity = Vector2.zero;
        // Making the body kinematic after zeroing velocities stops gravity from moving the stuck
        // arrow.
        rib.isKinematic = true;
        rib.angularVelocity = 0;
    }

    public float GravityScale
    {
        get
        {
            return rib.gravityScale;
        }
    }
}
