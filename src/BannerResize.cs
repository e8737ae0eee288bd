/*
 * On Awake, measures the screen space above a floor marker in canvas units, converts it to banner
 * size units and logs the height.
 */
using UnityEngine;

public class BannerResize : MonoBehaviour
{
    public Transform floorPos;
    private Canvas mainCanvas;

    private void Awake()
    {
        mainCanvas = FindObjectOfType<Canvas>();
        ResizeBanner();
    }

    private void ResizeBanner()
    {
        var canvasPosition = Camera.main.WorldToScreenPoint(floorPos.position);
        // The space above the floor is divided by the canvas scale and truncated: a 1920-pixel
        // screen with the floor at y 400 and scale 2 gives 760.
        var height = (int) ((Screen.height - canvasPosition.y) / mainCanvas.scaleFactor);
        var sizePixels = pixelsToBannerSize( height );
        Debug.Log( "Height: " + height );
    }

    private int bannerSizeToPixels( int size )
    {
        // Scales by whole multiples of 160 dpi, so at 480 dpi a size of 50 becomes 150.
        return size * Mathf.Max( 1, Mathf.RoundToInt( Screen.dpi / 160 ) );
    }

    private int pixelsToBannerSize( int size )
    {
        // Banner units assume 160 dpi; a dpi below 80 (or unknown, 0) counts as 160.
        return size / Mathf.Max( 1, Mathf.RoundToInt( Screen.dpi / 160 ) );
	}
}
