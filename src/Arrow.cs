/*
 * Moves a pooled 2D arrow from rest, through flight, to sticking and fading out. Shoot or
 * ShootWithVelocity make the rigidbody dynamic and turn on the collider and trail, and FixedUpdate
 * then turns the sprite to follow the velocity and adds wind. OnTriggerEnter2D handles the first
 * hit: rooms and stones stop the arrow, items are collected while it keeps flying, and body parts
 * post a collision event before ApplyEffectBody sticks it. StopAction freezes the arrow and
 * schedules a fade that deactivates it, and Reset and OnEnable prepare it for reuse.
 */
using DG.Tweening;
using BraveLin;
using System.Collections;
using UnityEngine;

public class Arrow : MonoBehaviour
{
    [SerializeField] public int Damage = 1;
    [SerializeField] private Transform graphic;
    [SerializeField] private TrailRenderer trailRenderer;
    protected Rigidbody2D rib;
    bool isShooting = false;
    Collider2D mCollider;
    private const float InvisibleDuration = 5f;
    public bool IsStayed = false;
    public BaseUnit controlUnit;

    GameObject colliderGameObject;

    public Vector2 Velocity
    {
        get { return rib.velocity; }
    }

    public ArrowType Type
    {
        // Reads the ArrowPoolID component on every access, and the setter ignores any value
        // assigned.
        get { return GetComponent<ArrowPoolID>().Type; }
        private set { }
    }

    public static WaitForSeconds delayDeactive;
    private SpriteRenderer graphicRender;

    public void Awake()
    {
        mCollider = GetComponent<Collider2D>();
        // The collider stays off until a shoot call, so a resting or held arrow triggers nothing.
        mCollider.enabled = false;
        rib = GetComponent<Rigidbody2D>();
        trailRenderer.sortingLayerName = "StickMan";
        trailRenderer.gameObject.SetActive(false);
        delayDeactive = new WaitForSeconds( InvisibleDuration );
        graphicRender = graphic.GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        // Cancels any running fade and restores full opacity, so a pooled arrow that faded out
        // before it was deactivated comes back visible.
        graphicRender.DOKill();
        graphicRender.color = Color.white;
    }

    private void FixedUpdate()
    {
        if (isShooting == false)
            return;

        RotateArrowGraphic(rib.velocity);

        if (SingleGame.Instance != null && MapIncreamentHard.Instance != null)
        {
            var windForce = MapIncreamentHard.Instance.WindSpeed * new Vector2( 1, 0 );
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the impulses add up to a
            // steady sideways push of WindSpeed per second; for example, WindSpeed 2 with a 0.02 s
            // step adds 0.04 each step.
            rib.AddForce( windForce * Time.deltaTime, ForceMode2D.Impulse );
        }
    }

    private void RotateArrowGraphic(Vector2 direction)
    {
        // A mirrored arrow negates the direction, which turns the sprite by 180 degrees: velocity
        // (1,1) gives 45 degrees normally and -135 when mirrored.
        if ( transform.localScale.x < 0 )
        {
            direction = Vector2.zero - direction;
        }

        float z = Mathf.Atan2( direction.y, direction.x)*Mathf.Rad2Deg;
        graphic.transform.rotation = Quaternion.Euler(0, 0, z);
    }

    public void Shoot(Vector2 force, BaseUnit unit)
    {
        transform.SetParent(null);
        this.controlUnit = unit;
        mCollider.enabled = true;
        rib.isKinematic = false;
        isShooting = true;
        trailRenderer.gameObject.SetActive(true);
        // The impulse is flipped when the world scale is negative, so the arrow leaves in the
        // direction the flipped sprite faces.
        if ( Mathf.Sign( transform.lossyScale.x ) < 0 )
        {
            force = Vector2.zero - force;
        }
        rib.AddForce( force, ForceMode2D.Impulse );
    }

    public void ShootWithVelocity(Vector2 velocity, BaseUnit unit)
    {
        // A NaN x component leaves the arrow at rest, with its collider still off.
        if (float.IsNaN(velocity.x))
        {
            return;
        }
        this.controlUnit = unit;
        mCollider.enabled = true;
        rib.isKinematic = false;
        isShooting = true;
        trailRenderer.gameObject.SetActive(true); 
        rib.angularVelocity = 0;
        // The x component is always negated, so (3,4) becomes (-3,4); unlike Shoot, this keeps the
        // current parent.
        velocity.x = -velocity.x;
        rib.velocity = velocity;
    }

    public void Reset()
    {
        mCollider.enabled = false;
        transform.SetParent(null);
        graphic.localRotation = Quaternion.Euler(0, 0, 0);
        isShooting = false;
        rib.angularVelocity = 0;
        rib.velocity = Vector2.zero;
        rib.isKinematic = true;
        transform.localScale = Vector3.one;
        // Clearing IsStayed lets a reused arrow react to triggers again.
        IsStayed = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Once the arrow has stuck, every later overlap is ignored.
        if (IsStayed)
        {
            return;
        }

        colliderGameObject = col.gameObject;

        if (colliderGameObject.CompareTag(TAGS.Room))
        {
            FinishOnRoom();
            return;
        }

        if (colliderGameObject.CompareTag(TAGS.Stone) || colliderGameObject.CompareTag(TAGS.MidStone))
        {
            FinishOn(col.transform);
            return;
        }

        if (colliderGameObject.CompareTag(TAGS.Arrow))
        {
            // Hitting another arrow only stops its velocity; there is no return, so the item and
            // body checks still run.
            CollisionArrow();
        }
        
        var item = col.GetComponent<BaseItem>();
        if (item)
        {
            // The item is credited to the shooting unit, and the arrow keeps flying.
            item.Collected( controlUnit );
            this.PostEvent( EventID.ItemCollected, item );
            return;
        }
        
        
        var body = col.GetComponent<BodyElement>();
        if (body)
        {
            var collisionInfo = new CollisionInfo();
            if (body.BodyType == BodyType.Head)
            {
                var hjoint = body.GetComponent<HingeJoint2D>();
                // A head hit lowers the head joint's break force to 200, so a strong enough pull
                // can tear the head off.
                hjoint.breakForce = 200;
            }
            collisionInfo.bodyType = body.BodyType;
            collisionInfo.Damage = Damage;
            // Casts from the arrow along its velocity to find the impact point, and falls back to
            // the arrow's own position when nothing is hit.
            var ray = Physics2D.Raycast(rib.position, rib.velocity);
            if (ray)
            {
                collisionInfo.Pos = ray.point;
            }
            else
            {
                collisionInfo.Pos = rib.position;
            }
            // The velocity is read before ApplyEffectBody, which sets it to zero through
            // StopAction.
            collisionInfo.Velocity = Velocity;
            collisionInfo.UnitId = body.unit.GetInstanceID();
            collisionInfo.bodyElenemt = body;
            this.PostEvent(EventID.UnitCollisionArrow, collisionInfo);
            ApplyEffectBody(body);
        }
    }

    public virtual void ApplyEffectBody(BodyElement bodyElement)
    {
        FinishOn( bodyElement.transform );
    }

    public void FinishOn(Transform parent)
    {
        StopAction();
        // Keeping the world pose lets the arrow move along with the stone or body it hit.
        transform.SetParent(parent,true);
    }

    void FinishOnRoom()
    {
        StopAction();
    }

    void StopAction()
    {
        IsStayed = true;
        isShooting = false;
        mCollider.enabled = false;
        rib.isKinematic = true;
        rib.velocity = Vector2.zero;
        rib.angularVelocity = 0;
        trailRenderer.gameObject.SetActive(false);
        // A coroutine cannot start on an inactive object, so the fade is scheduled only while the
        // arrow is active.
        if (gameObject.activeInHierarchy)
            StartCoroutine(DeActiveRoutine());
    }

    void CollisionArrow()
    {
        rib.velocity = Vector2.zero;
    }

    IEnumerator DeActiveRoutine()
    {
        // Waits 5 s, fades the alpha to zero over 1 s, then deactivates the arrow so the pool can
        // reuse it.
        yield return new WaitForSeconds( InvisibleDuration );
        graphicRender.DOFade(0, 1).Play().OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    
    public void Fall()
    {
        transform.SetParent(null);
        // Launches the arrow with a random impulse shorter than 5 and no owning unit, then hides
        // the trail that Shoot turned on.
        Shoot(Random.insideUnitCircle*5, null);
        trailRenderer.gameObject.SetActive( false );
    }

    public void FadeForMidStone(float duration)
    {
        // Stops a pending DeActiveRoutine and any fade, so only this fade, with the given
        // duration, deactivates the arrow.
        StopAllCoroutines();
        graphicRender.DOKill();
        graphicRender.DOFade( 0 , duration ).Play().OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
