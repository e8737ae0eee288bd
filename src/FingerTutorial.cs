/*
 * Plays a hint of a finger sliding from Start to End with a line and two circles following it. A
 * count kept in PlayerPrefs limits how many loads show it. The sequence waits, shows the line,
 * tweens the finger while LineUpdate drags the line end, waits again and hides the line, and
 * repeats this Loop times. The first shot reported by MapPlayer.FirstShooted hides it early.
 */
using DG.Tweening;
using UnityEngine;

public class FingerTutorial : MonoBehaviour
{
    private const string FINGER_KEY = "FINGER_KEY_1";

    [SerializeField]
    private bool TEST;

    [SerializeField]
    private int DisplayNumber = 2;

    [SerializeField]
    private Ease EaseType;

    [SerializeField]
    private float MoveDuration = 2f;

    [SerializeField]
    private float DelayMove = 0.2f;

    [SerializeField]
    private int Loop = 5;

    [SerializeField]
    private float LastInterval = 1;

    [SerializeField]
    private LineRenderer lineRender;

    [SerializeField]
    private GameObject startCircle;

    [SerializeField]
    private GameObject endCircle;

    [SerializeField]
    private Vector3 Start;

    [SerializeField]
    private Vector3 End;

    private int displayedNumber;
    private Sequence sequence;
    private SpriteRenderer render;

    private void Awake()
    {
        render = GetComponent<SpriteRenderer>();
        // The count survives between sessions under FINGER_KEY. With DisplayNumber 2, the first
        // two loads run (count 0 becomes 1, then 1 becomes 2), and the third load sees 2 and
        // hides.
        displayedNumber = PlayerPrefs.GetInt(FINGER_KEY, 0);
        // TEST forces a run whatever the stored count is, but Run still increments and saves the
        // count.
        if (TEST)
        {
            Run();
            return;
        }

        if (displayedNumber >= DisplayNumber)
        {
            Hide();
        }
        else
        {
            Run();
        }
    }

    private void OnEnable()
    {
        MapPlayer.FirstShooted += MapPlayer_FirstShooted;
    }

    private void OnDisable()
    {
        MapPlayer.FirstShooted -= MapPlayer_FirstShooted;
    }

    private void MapPlayer_FirstShooted()
    {
        Debug.Log("FIRST SHOOTED!");
        Hide();
    }

    private void Update()
    {
    }

    private void Run()
    {
        displayedNumber++;
        PlayerPrefs.SetInt(FINGER_KEY, displayedNumber);
        transform.position = Start;
        sequence = DOTween.Sequence();
        sequence.AppendInterval(DelayMove).AppendCallback(StartLine);
        // OnUpdate runs every tween step, so the line's second point and the end circle stay on
        // the finger while it moves.
        sequence.Append(transform.DOMove(End, MoveDuration).SetEase(EaseType).OnUpdate(LineUpdate));
        sequence.AppendInterval(LastInterval).AppendCallback(EndLine);
        sequence.SetLoops(Loop);
        sequence.Play();
    }

    private void LineUpdate()
    {
        lineRender.SetPosition(1, transform.position);
        endCircle.transform.position = transform.position;
    }

    private void StartLine()
    {
        startCircle.SetActive(true);
        endCircle.SetActive(true);
        lineRender.gameObject.SetActive(true);
        // The line's first point is fixed at Start. Only point 1 moves afterwards.
        lineRender.SetPosition(0, Start);
        startCircle.transform.position = Start;
        endCircle.transform.position = Start;
    }

    private void EndLine()
    {
        startCircle.SetActive(false);
        endCircle.SetActive(false);
        lineRender.gameObject.SetActive(false);
    }

    private void Hide()
    {
        // Passing false kills the sequence without jumping it to its end state.
        sequence.Kill(false);
        gameObject.SetActive(false);
        // EndLine still switches off the line and both circles after this object is deactivated.
        EndLine();
    }
}
