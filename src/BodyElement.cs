/*
 * One physics part of a unit's body, linked back to its BaseUnit by that unit's Awake. Its
 * rigidbody keeps its setup until StartRagdoll makes it dynamic and enables its hinge; AddForce
 * then applies impulses.
 */
using UnityEngine;

public class BodyElement : MonoBehaviour
{
    public BodyType BodyType;
    Rigidbody2D rib;
    HingeJoint2D hinge;
    public BaseUnit unit;
    GameObject colliderGameObject;

    private void Awake()
    {
        hinge = GetComponent<HingeJoint2D>();
        rib = GetComponent<Rigidbody2D>();
    }

    public void StartRagdoll()
    {
        rib.isKinematic = false;
        var hingle = GetComponent<HingeJoint2D>();
        if (hingle)
        {
            hingle.enabled = true;
        }
    }

    public void AddForce(Vector2 force)
    {
        rib.AddForce(force, ForceMode2D.Impulse);
    }

    public void SetVelocity(Vector2 velocity)
    {
        // Gravity is switched off so the set velocity is kept.
        rib.gravityScale = 0;
        rib.velocity = velocity;
    }
}
