using UnityEngine;

/// <summary>
/// One player's drag input. A drag counts only when it begins inside this controller's share of
/// the screen width, so two players can share one screen.
/// </summary>
public class DragShootController : DragInput
{
    [SerializeField] [Range(0f, 1f)] private float MinScreenX = 0f;
    [SerializeField] [Range(0f, 1f)] private float MaxScreenX = 1f;

    private bool isOwnDrag;

    protected override void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var x = Input.mousePosition.x / Screen.width;
            isOwnDrag = x >= MinScreenX && x <= MaxScreenX;
        }

        if (isOwnDrag)
        {
            base.Update();
        }

        if (Input.GetMouseButtonUp(0))
        {
            isOwnDrag = false;
        }
    }
}
