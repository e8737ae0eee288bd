/*
 * Shared body, bow, health and status logic for an archer unit. Awake collects the BodyElement
 * children, registers for arrow-collision events, and arms the unit with two health, an X2 bow and
 * a normal arrow. Aiming goes through UpdateShooting, which switches the animator off so the right
 * hand can be rotated directly. Shoot or ShootExactly fires, and RewindArrow reloads 0.1 seconds
 * later. Arrow hits, bombs and items change Health; a unit at zero or below is dead and ragdolls,
 * while freeze, power and shield effects run as timed coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public abstract class BaseUnit : MonoBehaviour
{
    public event Action<int, int> OnHealthChanged;
    public bool IsPowing = false;
    IEnumerator powerRoutine;
    Coroutine securityRoutine;

    private int health;
    /// <summary>
    /// Every write, including a reset by SetHealth or a health item, raises OnHealthChanged with
    /// the new value and the maximum.
    /// </summary>
    private int Health
    {
        get { return health; }
        set
        {
            health = value;

            if (OnHealthChanged != null)
            {
                OnHealthChanged(health, HealthMax);
            }
        }
    }

    [SerializeField] string arrowLayerName;

    [Header("Bow")]
    protected BaseBow currentBow;
    [SerializeField] Transform bowHolder;
    [Header("Ik - Line Bow")]
    [SerializeField] Transform handIk;
    [Header("Effects")]
    [SerializeField] Image iceImage;
    protected bool IsFreeze = false;

    [Header("Security")]
    [SerializeField] protected SecurityKeeper securityKeeper;

    int HealthMax;
    BodyElement[] bodys;
    [HideInInspector]
    public Transform rightHand;
    Animator animator;
    bool isShooting;
    public float PowerTime = 5f;
    public Transform hipTranforms;
    IEnumerator rewindtor;
    private float iceDuration = 4f;

    /// <summary>
    /// Keyed by BodyType; Dictionary.Add throws on a second child with the same type, so each type
    /// may appear only once under a unit.
    /// </summary>
    Dictionary<BodyType, BodyElement> bodyDic = new Dictionary<BodyType, BodyElement>();

    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
        bodys = Util.GetAllTypeInChild<BodyElement>(transform);
        this.RegisterListener(EventID.UnitCollisionArrow, UnitCollisoinArrow);

        // Aiming rotates the RightHand1 element, and exact enemy shots aim at the Body2 element.
        foreach (var b in bodys)
        {
            b.unit = this;
            if (b.BodyType == BodyType.RightHand1)
            {
                rightHand = b.transform;
            }
            if (b.BodyType == BodyType.Body2)
            {
                hipTranforms = b.transform;
            }
            bodyDic.Add(b.BodyType, b);
        }
        SetHealth(2);
        SetBow(BowType.X2);
        // The bow has to exist before an arrow can be inserted, hence this order.
        InsertArrow(ArrowType.Normal);
    }

    protected void SetBow(BowType bowType)
    {

        if (currentBow != null)
        {
            currentBow.gameObject.SetActive(false);
            currentBow = null;
        }

        GameObject gob = BowFactory.Instance.Spawn(bowType);
        currentBow = gob.GetComponent<BaseBow>();
        currentBow.Setup(bowHolder, handIk, this);
    }

    protected void InsertArrow(ArrowType arrowType)
    {
        currentBow.InsertArrow(arrowType, arrowLayerName);
    }

    protected void UpdateShooting(Vector2 direction, float power)
    {
        if (IsFreeze) return;
        var isRightPlayer = this.gameObject.CompareTag(TAGS.PlayerB);
        float targetAngle = Util.GetAngleFromDirection(direction, isRightPlayer);
        // Angles under 8 or over 170 degrees are ignored, so the hand stays where it was.
        if (targetAngle < 8 || targetAngle > 170) { return; }
        UpdateShooting(targetAngle, power);
    }

    protected void UpdateShooting(float angle, float power)
    {
        if (IsFreeze) return;
        // The first aiming call after a shot, hit or idle only arms isShooting. Rotation and power
        // start with the second call.
        if (!isShooting)
        {
            isShooting = true;
            return;
        }
        // A running animator would overwrite the hand rotation, so it is switched off for manual
        // aiming. Shoot refuses to fire until this has happened.
        if (animator.isActiveAndEnabled)
        {
            animator.enabled = false;
        }

        rightHand.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        UpdatePower(power);
    }

    protected void UpdatePower(float power)
    {
        if (!isShooting) return;
        power = Mathf.Clamp(power, 0f, 1f);
        currentBow.power = power;
    }

    public virtual void Shoot(float power)
    {
        if (IsFreeze || currentBow == null || IsDead || animator.isActiveAndEnabled) return;
        currentBow.power = power;
        currentBow.Shoot();
        isShooting = false;

        // Restarting the reload timer means a quick run of shots loads one arrow, 0.1 seconds
        // after the last shot.
        if (rewindtor != null)
        {
            StopCoroutine(rewindtor);
        }
        rewindtor = RewindArrow(0.1f);
        StartCoroutine(rewindtor);
        Singleton<SoundManager>.Instance.PlayOneShot("shoot");
    }

    public virtual void ShootExactly(Transform target, float angle)
    {
        if (IsFreeze || currentBow == null || IsDead) return;
        Arrow arrow = currentBow.currentArrow;
        if (arrow == null) return;
        float gravityScale = arrow.GetComponent<Rigidbody2D>().gravityScale;
        Vector3 startPos = arrow.transform.position;
        Vector3 endPos = target.transform.position;
        // Only the y of the random sphere point is used, so the aim point shifts vertically by up
        // to ExactlyRadius either way.
        Vector3 randomDistance = UnityEngine.Random.insideUnitSphere * MapIncreamentHard.Instance.ExactlyRadius;
        endPos = endPos + new Vector3(0, randomDistance.y, 0);
        float velocity, power;
        power = 30f;
        // The velocity needed to reach endPos at this angle, under the arrow's gravity, goes
        // straight to the bow. Power is only that velocity over 30, clamped: 15 gives 0.5 and 45
        // gives 1.
        velocity = Util.CalculateExactlyVelocity(startPos, endPos, angle, gravityScale);
        power = velocity / power;
        power = Mathf.Clamp01(power);
        currentBow.power = power;
        isShooting = false;
        animator.enabled = true;
        animator.SetTrigger("Idle");
        currentBow.ShootExactly(velocity, angle);
        if (rewindtor != null)
        {
            StopCoroutine(rewindtor);
        }
        rewindtor = RewindArrow(0.1f);
        StartCoroutine(rewindtor);
        power = 0;
        Singleton<SoundManager>.Instance.PlayOneShot("shoot");

    }

    IEnumerator RewindArrow(float delay)
    {
        yield return new WaitForSeconds(delay);
        animator.enabled = true;
        animator.SetTrigger("Idle");
        // The arrow type follows IsPowing at reload time, so power arrows keep coming only while
        // the power timer runs.
        if (IsPowing)
        {
            this.InsertArrow(ArrowType.Power);
        }
        else
        {
            this.InsertArrow(ArrowType.Normal);
        }
    }

    private void UnitCollisoinArrow(object ob)
    {
        if (IsDead) return;
        CollisionInfo collisionInfo = (CollisionInfo)ob;
        // Every unit receives every arrow collision event, so hits meant for other units are
        // filtered out by instance id.
        if (collisionInfo.UnitId != GetInstanceID()) return;
        Debug.Log("Info Velocity: " + collisionInfo.Velocity);

        if (collisionInfo.bodyType == BodyType.Head3)
        {
            // A head hit removes all remaining health, whatever the arrow's damage.
            TakeDamge(Health);
            UIFadeFactory.Instance.MakeHeadShoot(this);
            // The exact type check awards coins only to AIEnemy itself: 10 for a head shot, or 5
            // when a body hit kills.
            if(this.GetType() == typeof(AIEnemy))
            {
                Debug.Log("TakeDamge HEADDDDDDDDDDDD");
                UIFadeFactory.Instance.MakeMoveCoin(10, this);
            }

            this.PostEvent(EventID.UnitHeadHitDamage, this);
        }
        else
            
        {
            TakeDamge(collisionInfo.Damage);
            if (this.GetType() == typeof(AIEnemy) && IsDead)
            {
                UIFadeFactory.Instance.MakeMoveCoin(5, this);
            }
        }

        // A frozen unit still takes damage but plays no hit reaction.
        if (!IsFreeze)
        {
            BeHit();
        }

        ParticleFactory.Instance.MakeBlood(collisionInfo.bodyElenemt.transform, collisionInfo.Pos, collisionInfo.Velocity * -1);

        if (IsDead)
        {
            // The death impulse goes to the body part that was struck.
            Ragdoll(bodyDic[collisionInfo.bodyType], collisionInfo.Velocity);
        }
    }

    void Ragdoll(BodyElement element, Vector2 force)
    {
        // A unit standing on a Stone knocks it down, and is then detached so its parts fall
        // freely.
        var t = transform.parent;
        if (t != null)
        {
            var stone = t.GetComponent<Stone>();
            if (stone)
            {
                stone.Fall();
            }
        }
        transform.SetParent(null);
        animator.enabled = false;
        handIk.gameObject.SetActive(false);
        Debug.Log("Element force: " + element.name);
        foreach (var b in bodys)
        {
            b.StartRagdoll();
        }
        // Only the horizontal part of the arrow's velocity is applied, scaled by a random 0.5 to
        // 1.
        element.AddForce(new Vector2(force.x * UnityEngine.Random.Range(0.5f, 1f), 0));
        if (currentBow)
        {
            currentBow.Fall();
        }
    }

    public virtual void SetHealth(int health)
    {
        HealthMax = health;
        Health = health;
    }

    public virtual void TakeDamge(int Damage)
    {
        // The early return keeps a dead unit from posting UnitDead or running Dead a second time.
        if (IsDead) return;
        // Health can drop below zero (1 minus 2 gives -1), which IsDead still counts as dead.
        Health -= Damage;

        if (IsDead)
        {
            // The event carries whether this unit is tagged PlayerA and is posted before Dead
            // runs.
            this.PostEvent(EventID.UnitDead, gameObject.CompareTag(TAGS.PlayerA));
            Dead();
        }

        if (Health > 0)
        {
            Singleton<SoundManager>.Instance.PlayOneShot("behit");
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayOneShot("die");
        }
    }

    public bool IsDead
    {
        get { return Health <= 0; }
        private set { }
    }
    public virtual void Dead()
    {
        // ClearIce also calls OnIceEffectComplete, so overrides see IsDead already true there.
        ClearIce();
        securityKeeper.gameObject.SetActive(false);
        Debug.Log("Dead");
        if (currentBow)
        {
            currentBow.StopAllCoroutines();
        }
    }

    protected void ClearArrow()
    {
        foreach (var b in bodys)
        {
            // Arrows stuck in the unit are children of its body parts; they are detached and
            // deactivated rather than destroyed.
            Arrow[] arrows = b.GetComponentsInChildren<Arrow>();
            foreach (var a in arrows)
            {
                a.transform.SetParent(null);
                a.gameObject.SetActive(false);
            }

        }
    }

    protected virtual void BeHit()
    {
        // Cancels aiming and hands the body back to the animator, so the next UpdateShooting call
        // only re-arms.
        isShooting = false;
        animator.enabled = true;
        animator.SetTrigger("Hit");
    }

    protected void RunIdle()
    {
        animator.enabled = true;
        animator.SetTrigger("Idle");
        isShooting = false;
    }

    #region Ice and Snow

    public void FreezeIce()
    {
        iceImage.gameObject.SetActive(true);
        animator.enabled = false;
        isShooting = false;
        // Freezing stops every coroutine on this unit, including firing and reloading; a running
        // power-up timer starts again.
        StopAllCoroutines();
        if (IsPowing)
        {
            powerRoutine = PowerRoutor();
            StartCoroutine(powerRoutine);
        }
        StartCoroutine(IceRoutine());
        // The ice overlay fills from its current amount to 1 over 0.5 seconds.
        DOTween.To(() => { return iceImage.fillAmount; }, x => iceImage.fillAmount = x, 1, 0.5f).Play()
            .OnComplete(() =>
            {
            });
    }

    IEnumerator IceRoutine()
    {
        IsFreeze = true;
        yield return new WaitForSeconds(iceDuration);
        ClearIce();
    }

    void ClearIce()
    {
        IsFreeze = false;
        iceImage.gameObject.SetActive(false);
        iceImage.fillAmount = 0f;
        // ClearIce runs both when the ice timer ends and from Dead, so this hook fires in both
        // cases.
        OnIceEffectComplete();
    }

    protected virtual void OnIceEffectComplete()
    {
        Debug.LogWarning("OnIceEffectComplete not implements");
    }
    #endregion


    #region Hearth and security
    public void TakeHealthItem()
    {
        if (IsDead) return;
        // Refills to the maximum last passed to SetHealth and raises OnHealthChanged.
        Health = HealthMax;
        ParticleFactory.Instance.MakeHealth(transform);
    }

    public void TakePowerItem()
    {
        if (IsDead) return;
        // A fresh X2 bow replaces the current one, which is deactivated, and gets a power arrow at
        // once.
        SetBow(BowType.X2);
        InsertArrow(ArrowType.Power);
        // A second item restarts the full PowerTime rather than adding to what is left.
        if (powerRoutine != null)
        {
            StopCoroutine(powerRoutine);
        }
        powerRoutine = PowerRoutor();
        StartCoroutine(powerRoutine);
    }

    IEnumerator PowerRoutor()
    {
        IsPowing = true;
        yield return new WaitForSeconds(PowerTime);
        IsPowing = false;
    }

    public void TakeSecurity(float delayTime)
    {
        if (IsDead) return;
        securityKeeper.transform.localScale = Vector3.zero;
        securityKeeper.transform.DOScale(2f, .5f).SetEase(Ease.OutBounce).Play();
        securityKeeper.gameObject.SetActive(true);
        // The timer runs on the shield object, so stopping this unit's coroutines does not cut the
        // shield short; a new shield stops the earlier timer.
        if (securityRoutine != null)
        {
            securityKeeper.StopCoroutine(securityRoutine);
        }
        securityRoutine = securityKeeper.StartCoroutine(SecurityDurationRoutine(delayTime));
    }

    IEnumerator SecurityDurationRoutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        securityKeeper.gameObject.SetActive(false);
    }
    #endregion

    #region Boom Force
    public void TakeBoomEffect(ForceBoom forceBoom)
    {

        // An active shield blocks the bomb entirely: no damage and no ragdoll.
        if (securityKeeper.gameObject.activeInHierarchy) return;
        if (!IsDead)
        {
            TakeDamge(Health);
        }

        // The ragdoll still runs for a unit that was already dead.
        RagdollByBoom(forceBoom.transform, forceBoom.ForceMagnitude);
    }

    void RagdollByBoom(Transform boomCenter, float force)
    {
        var t = transform.parent;
        if (t != null)
        {
            var stone = t.GetComponent<Stone>();
            if (stone)
            {
                stone.Fall();
            }
            transform.SetParent(null);
        }


        animator.enabled = false;
        if (handIk != null && handIk.gameObject != null)
            handIk.gameObject.SetActive(false);

        foreach (var b in bodys)
        {
            b.StartRagdoll();
        }
        foreach (var b in bodys)
        {
            Vector2 direction = b.transform.position - boomCenter.position;
            // Magnitude times normalized is the direction vector itself, so the impulse grows with
            // distance from the blast: force 10 on a part 2 units to the right gives (20, 0).
            Vector2 f = force * direction.magnitude * direction.normalized;
            b.AddForce(f);
        }
    }

    #endregion

    public float GetHandAngle()
    {
        // Returns the hand's local z minus 90; a z of 120 returns 30.
        return rightHand.localEulerAngles.z - 90f;
    }

    public virtual void OnDestroy()
    {
        this.RemoveListener(EventID.UnitCollisionArrow, UnitCollisoinArrow);
    }
}
