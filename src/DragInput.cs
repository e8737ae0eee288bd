/*
 * Turns a left-mouse drag into world-space aim vectors. While the button is held, it shows a start
 * icon, an end icon and a line between them, and raises OnDrag every frame with the vector from
 * the current point back to the start. On release it raises OnShoot once with the final vector and
 * hides the graphics. Update checks press, then drag, then release, so endPos is refreshed in the
 * same frame just before EndDrag reads it, even for a press and release in one frame.
 */
using UnityEngine;

public class DragInput : MonoBehaviour
{
    /// <summary>
    /// Both events start with an empty handler, so they can be raised without a null check.
    /// </summary>
    public event System.Action<Vector2> OnShoot = (a) => { };
    public event System.Action<Vector2> OnDrag = (a) => { };

    [SerializeField]
    private Transform startIcon;

    [SerializeField]
    private Transform endIcon;

    [SerializeField]
    private LineRenderer line;

    private bool isDrag;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 direction;

    private void Awake()
    {
        HideGraphic();
    }

    protected virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDrag = true;
            BeginDrag();
        }

        if (isDrag)
        {
            UpdateDrag();
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDrag = false;
            EndDrag();
        }
    }

    private void BeginDrag()
    {
        startPos = ScreenToWorld(Input.mousePosition);
        startIcon.position = startPos;
        ShowGraphic();
    }

    private void EndDrag()
    {
        // The vector points from the release point back to the start, opposite to the drag. For
        // example, start (0,0) and end (-2,-1) give (2,1).
        direction = startPos - endPos;
        OnShoot(direction);
        HideGraphic();
    }

    private void UpdateDrag()
    {
        endPos = ScreenToWorld(Input.mousePosition);
        direction = startPos - endPos;
        OnDrag(direction);
        UpdateGrapic(endPos);
    }

    private void ShowGraphic()
    {
        startIcon.gameObject.SetActive(true);
        endIcon.gameObject.SetActive(true);
        line.gameObject.SetActive(true);
    }

    private void UpdateGrapic(Vector3 end)
    {
        endIcon.position = end;
        line.SetPosition(0, startPos);
        line.SetPosition(1, endPos);
    }

    private void HideGraphic()
    {
        startIcon.gameObject.SetActive(false);
        endIcon.gameObject.SetActive(false);
        line.gameObject.SetActive(false);
    }

    private Vector3 ScreenToWorld(Vector3 screenPos)
    {
        // The cast to Vector2 drops the camera-derived z, so all drag points lie at z = 0.
        return (Vector2)Camera.main.ScreenToWorldPoint(screenPos);
    }
}
