// Stand-in for the Unity engine (UnityEngine): renderers, materials, sprites and gizmos. Nothing
// is drawn; renderers hold the state the game sets. Written from the game's calls.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Color color = Color.white;

        internal Material()
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material instance;

        // Like Unity, the first access gives this renderer a material of its own.
        public Material material
        {
            get { return instance ?? (instance = new Material { name = "Material (Instance)" }); }
            set { instance = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        // Sets as many positions as both the array and positionCount allow.
        public void SetPositions(Vector3[] newPositions)
        {
            Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length));
        }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    // Editor-only drawing: nothing to do outside the editor.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
