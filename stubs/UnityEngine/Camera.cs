// Stand-in for the Unity engine (UnityEngine): Screen and an orthographic Camera.
// Written from the game's calls and Unity's public API.
using UnityHost;

namespace UnityEngine
{
    /// <summary>
    /// Screen reports a fixed 1280 by 720 at 320 dpi rather than the real display. Camera maps
    /// points orthographically even when orthographic is false, where Unity would use a perspective
    /// projection.
    /// </summary>
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 320f;
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        // Screen x, y in pixels; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
    }
}
