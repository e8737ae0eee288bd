/*
 * Each frame casts a ray from the mouse through the main camera against dragLayer within 100
 * units, starting a drag on a left-button press over that layer and calling StopDrag whenever the
 * pointer is off it.
 */
using UnityEngine;

public class DragOnCube : MonoBehaviour
{

    [SerializeField] LayerMask dragLayer;
    [SerializeField] GameObject startCircle;   
    [SerializeField] GameObject endScircle;

    bool isDraging;
    void Update()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, 100, dragLayer))
        {
            if (!isDraging && IsMouseDown())
            {
                StartDrag(Input.mousePosition);
            }
            if (isDraging)
            {
                
            }
        }
        else
        {
            // StopDrag runs on every frame the ray misses, not just once.
            StopDrag();
        }
    }

    bool IsMouseUp()
    {
        return Input.GetMouseButtonUp(0);
    }

    bool IsMouseDown()
    {
        return Input.GetMouseButtonDown(0);
    }

    void StartDrag(Vector2 worldPos)
    {

    }

    void UpdateDrag(Vector2 worldPos)
    {

    }

    
    void StopDrag()
    {

    }

}
