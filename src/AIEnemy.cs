/*
 * Drives a computer-controlled archer that keeps aiming at and firing on the single-game player.
 * Start hands the player to CalculateRoutine, which waits EnemyShootSpeed and then loops
 * CalculateShooting: sweep the hand toward a random elevation, fire an exact shot at the player's
 * hip, then idle. Three coroutine handles let hits, freezes and death stop or restart that loop.
 * Every restart begins again with the initial delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIEnemy : BaseUnit
{
    [Header("Fix Speed Enemy")]
    public float IdleTime = 1f;
    [Header("Fix Power AI")]
    [Range(0.1f, 1f)]
    [SerializeField] float MinPower = 0.6f;
    [Range(15f, 60f)]
    [SerializeField] int RandomAngleMax = 30;
    private float angle;
    private float power;
    private Player target;
    public float currentAngle;
    IEnumerator CalculatShootor;
    IEnumerator calculateShootingRator;
    IEnumerator beHitor;

    public void Start()
    {
        // Without a current player no loop is started, so this enemy never fires.
        if (SingleGame.Instance.currentPlayer == null) return;
        target = SingleGame.Instance.currentPlayer;
        CalculatShootor = CalculateRoutine();
        StartCoroutine(CalculatShootor);
    }

    IEnumerator CalculateRoutine()
    {
        yield return new WaitForSeconds(MapIncreamentHard.Instance.EnemyShootSpeed);
        while (target != null)
        {
            if (calculateShootingRator != null)
            {
                StopCoroutine(calculateShootingRator);
            }
            calculateShootingRator = CalculateShooting();
            yield return StartCoroutine(calculateShootingRator);
        }
    }

    IEnumerator CalculateShooting()
    {
        
        if (currentBow.currentArrow != null)
        {
            var direction = target.transform.position - transform.position;
            angle = rightHand.localEulerAngles.z;
            // Integer Random.Range excludes its upper bound, so the elevation is 25 to 49 degrees
            // and the hand target realAngle is 41 to 65.
            int targetAngle = UnityEngine.Random.Range(25, 50);
            int realAngle = 90 - targetAngle;
            float currentPower = 0f;
            // The hand turns 2 degrees per frame while power grows by frame time; from 90 toward
            // 60 it stops at 62 after 14 frames, because a gap of exactly 2 ends the loop.
            // DeltaAngle wraps, so a start below the target arrives by turning the long way.
            while (System.Math.Abs(Mathf.DeltaAngle(angle, realAngle)) > 2)
            {
                currentPower += Time.deltaTime;
                currentPower = Mathf.Clamp01(currentPower);
                angle -= 2;
                UpdateShooting(angle, currentPower);
                yield return null;
            }
            if (target != null && target.hipTranforms != null)
            {
                ShootExactly(target.hipTranforms, targetAngle);
            }
        }
        // The idle wait also runs when no arrow is loaded, giving 0.2 seconds plus EnemyShootSpeed
        // before the next try.
        yield return StartCoroutine(RunIdleRoutine());
    }

    public override void Dead()
    {
        // The ice hook that base.Dead triggers does nothing once IsDead is true. Stopping all
        // coroutines before the 10-second removal timer ends the firing loop and any hit pause
        // without cancelling that timer.
        base.Dead();
        base.StopAllCoroutines();
        StartCoroutine(DeadRoutine(10f));
    }

    IEnumerator DeadRoutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        ClearArrow();
        Destroy(gameObject);
    }

    IEnumerator RunIdleRoutine()
    {
        yield return new WaitForSeconds(.2f);
        RunIdle();
        yield return new WaitForSeconds(MapIncreamentHard.Instance.EnemyShootSpeed);
    }

    protected override void OnIceEffectComplete()
    {
        // FreezeIce stopped every coroutine, so the firing loop is rebuilt here when the ice ends.
        if (!IsDead)
        {
            if (CalculatShootor != null)
            {
                StopCoroutine(CalculatShootor);
            }
            CalculatShootor = CalculateRoutine();
            StartCoroutine(CalculatShootor);
        }

    }

    protected override void BeHit()
    {
        if (IsDead) return;
        if (beHitor != null)
        {
            StopCoroutine(beHitor);
        }
        beHitor = BeHitRoutine();
        StartCoroutine(beHitor);
    }

    /// <summary>
    /// A hit halts both the outer loop and the current aim, plays the hit reaction, and resumes
    /// firing after 0.35 seconds.
    /// </summary>
    IEnumerator BeHitRoutine()
    {
        if (CalculatShootor != null)
        {
            StopCoroutine(CalculatShootor);
        }

        if (calculateShootingRator != null)
        {
            StopCoroutine(calculateShootingRator);
        }

        base.BeHit();
        yield return new WaitForSeconds(0.35f);
        CalculatShootor = CalculateRoutine();
        StartCoroutine(CalculatShootor);
    }
}
