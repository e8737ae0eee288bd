using UnityEngine;

/// <summary>
/// A fighter steered by a drag: dragging aims, releasing shoots.
/// </summary>
public class Player : BaseUnit
{
    [SerializeField] private float MaxDragLength = 4f;

    private DragShootController drag;

    public void SetDrag(DragShootController drag)
    {
        RemoveDrag();
        this.drag = drag;
        drag.OnDrag += Drag_OnDrag;
        drag.OnShoot += Drag_OnShoot;
    }

    private void RemoveDrag()
    {
        if (drag == null) return;
        drag.OnDrag -= Drag_OnDrag;
        drag.OnShoot -= Drag_OnShoot;
        drag = null;
    }

    /// <summary>
    /// Power grows with the drag's length and is full at MaxDragLength.
    /// </summary>
    private void Drag_OnDrag(Vector2 direction)
    {
        UpdateShooting(direction, direction.magnitude / MaxDragLength);
    }

    private void Drag_OnShoot(Vector2 direction)
    {
        Shoot(Mathf.Clamp01(direction.magnitude / MaxDragLength));
        this.PostEvent(EventID.PlayerShoot, this);
    }

    public override void Dead()
    {
        base.Dead();
        RemoveDrag();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveDrag();
    }
}
