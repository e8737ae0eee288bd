/*
 * Handles drag-to-aim archery on map levels. Awake finds DragInput and BowString and subscribes to
 * their drag and release events. While the player drags, the animator is paused, the bow hand
 * rotates, bowPower pulls the string and ArcLine previews the path. On release, a long enough drag
 * fires the nocked arrow at a speed based on the drag length, lowers the arrow count and nocks a
 * new arrow if any remain.
 */
using System;
using BraveLin;
using UnityEngine;

public class MapPlayer : MonoBehaviour
{
    [SerializeField]
    private Transform bowHand;

    [SerializeField]
    private Transform arrowHolder;

    [SerializeField]
    private GameObject arrowPrefab;

    [SerializeField]
    private ArcLine arcLine;

    public static event Action FirstShooted;

    [Space]
    [Range(0, 100)]
    [SerializeField]
    private float MaxPower = 100;

    [SerializeField]
    private float XPower = 3;
    private DragInput dragInput;
    private Animator ani;
    private BowString bowString;
    private MapArrow currentArrow;

    [SerializeField]
    private float MinToShoot = 0.3f;

    private int arrowNumber = 0;

    public int ArrowNumber
    {
        get { return arrowNumber; }
        set
        {
            arrowNumber = value;
            // Every assignment raises OnArrowNumberChanged, including decrements from Shoot.
            OnArrowNumberChanged( value );
        }
    }

    private float bowPower;
    private bool  canShoot;
    private bool isGamePause
    {
        // A time scale of zero counts as paused.
        get { return Time.timeScale == 0; }
    }

    public static event Action<int> OnArrowNumberChanged = ( a ) => { };

    private void Awake()
    {
        dragInput = FindObjectOfType<DragInput>();
        bowString = FindObjectOfType<BowString>();
        dragInput.OnShoot += DragInput_OnShoot;
        dragInput.OnDrag += DragInput_OnDrag;
        ani = GetComponent<Animator>();
        StopArcLine();
    }

    public void Update()
    {
        // Passes the current pull to the string each frame; after a shot, bowPower is 0, so the
        // string relaxes.
        bowString.UpdateLine( bowPower );
    }

    public void SetCanShoot(bool canShot)
    {
        canShoot = canShot;
    }

    private void DragInput_OnShoot( Vector2 direction )
    {
        StopArcLine();
        // A drag shorter than MinToShoot cancels the aim even while paused, because this check
        // runs before the pause check.
        if ( direction.magnitude < MinToShoot )
        {
            RunIdle();
            bowPower = 0;
            return;
        }
        // When paused or not allowed to shoot, the arrow stays nocked and bowPower keeps its
        // value.
        if ( isGamePause || !canShoot )
        {
            return;
        }
        Shoot( direction );
        RunIdle();
        // Shoot has already cleared currentArrow, so a new arrow is nocked here if any remain.
        InsertArrow();
        bowPower = 0;
    }

    private void DragInput_OnDrag( Vector2 direciton )
    {
        if ( isGamePause || !canShoot )
        {
            return;
        }
        if ( currentArrow != null )
        {
            if ( ani.isActiveAndEnabled )
            {
                // The animator is turned off so it cannot override the bow hand rotation; RunIdle
                // turns it back on.
                ani.enabled = false;
            }
            UpdateBowHand( direciton );
            // Unclamped, unlike GetPower: with XPower 3 and MaxPower 100, a drag of length 10
            // gives 0.3 and a drag of length 50 gives 1.5.
            bowPower = direciton.magnitude * XPower / MaxPower;

            UpdateArcLine( direciton );
        }
    }

    private void UpdateArcLine( Vector2 direciton )
    {
        if ( !arcLine.gameObject.activeInHierarchy )
        {
            arcLine.gameObject.SetActive( true );
        }
        var V0 = GetPower(direciton);
        var angle = Mathf.Atan2(direciton.y, direciton.x) * Mathf.Rad2Deg;

        // The preview uses the same speed as Shoot and the arrow's own gravity scale, so it
        // follows the real flight.
        arcLine.UpdateArc(currentArrow.transform.position, V0, angle, Physics2D.gravity.y, currentArrow.GravityScale);
    }

    private void StopArcLine()
    {
        if ( arcLine.gameObject.activeInHierarchy )
        {
            arcLine.gameObject.SetActive( false );
        }
    }

    private void UpdateBowHand( Vector2 direction )
    {
        float angle  = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg;
        // Converts the drag angle to the hand rotation: an upward drag (90 degrees) gives 0, and a
        // rightward drag gives 90.
        float angle2 = 90 - angle;
        bowHand.transform.localRotation = Quaternion.Euler( 0, 0, angle2 );
    }

    private void Shoot( Vector2 direction )
    {
        if ( currentArrow != null )
        {
            if ( FirstShooted != null )
            {
                // Raised on every shot that has a nocked arrow, not only the first.
                FirstShooted();
            }
            ArrowNumber--;
            var power    = GetPower( direction );
            // Speed runs along the drag direction: a drag of (3,4) with XPower 3 gives speed 15
            // and velocity (9,12), capped at MaxPower.
            var velocity = power * direction.normalized;
            currentArrow.Shoot( velocity );
            Singleton<SoundManager>.Instance.PlayOneShot( "shoot" );
        }
        currentArrow = null;
    }

    private float GetPower( Vector2 direction )
    {
        var power = direction.magnitude * XPower;
        power = Mathf.Clamp( power, 0, MaxPower );
        return power;
    }

    public void InsertArrow()
    {
        // With no arrows left, currentArrow stays null, so later drags neither aim nor shoot.
        if ( ArrowNumber == 0 )
        {
            return;
        }
        // Created as a child of arrowHolder using the prefab's local pose.
        var obj = Instantiate( arrowPrefab, arrowHolder, false );
        currentArrow = obj.GetComponent<MapArrow>();
    }

    private void RunIdle()
    {
        if ( !ani.isActiveAndEnabled )
        {
            ani.enabled = true;
        }
    }
}
