/*
 * Sets up a rope between two end markers that arrows can cut. Awake centres the object between the
 * ends, draws a two-point line and adds a thin trigger box. When an Arrow-tagged collider enters
 * the box, the line, both markers and the rope object are hidden and the static OnRopeBreak event
 * is raised.
 */
using System;
using UnityEngine;

public class Rope : MonoBehaviour
{
    [SerializeField] private Transform startPos;
    [SerializeField] private Transform endPos;

    [SerializeField] private LineRenderer line;

    public static event Action OnRopeBreak;

    private void Awake()
    {
        // Centring comes first because the trigger box uses a zero offset and must sit at the
        // midpoint.
        transform.position = (startPos.position + endPos.position) / 2;
        SetUp();
        CreatLineBox();
    }

    private void SetUp()
    {
        line.SetPosition(0, startPos.position);
        line.SetPosition(1, endPos.position);
    }

    private void CreatLineBox()
    {
        var bk = gameObject.AddComponent<BoxCollider2D>();
        bk.isTrigger = true;
        float width = 0.1f;
        // Only the vertical span is used, with a fixed width of 0.1, so the box fits a vertical
        // rope.
        float height = Mathf.Abs((endPos.position - startPos.position).y);
        bk.size = new Vector2(width, height);
        bk.offset = Vector2.zero;
    }

    private void BreakLine()
    {
        line.gameObject.SetActive(false);
        startPos.gameObject.SetActive(false);
        endPos.gameObject.SetActive(false);
        gameObject.SetActive(false);
        if (OnRopeBreak != null)
        {
            // Raised after everything is hidden, with no rope passed to listeners.
            OnRopeBreak();
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(TAGS.Arrow))
        {
            BreakLine();
        }
    }
}
