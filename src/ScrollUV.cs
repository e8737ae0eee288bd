/*
 * Scrolls the mesh texture horizontally at Speed UV units per second.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    [SerializeField] float Speed;

    MeshRenderer mr;
    Material material;

    private void Awake()
    {
        mr = GetComponent<MeshRenderer>();
        // Renderer.material yields a per-renderer copy, so objects that share the material don't
        // scroll too.
        material = mr.material;
    }

    private void Update()
    {
        var offset = material.mainTextureOffset;

        offset.x += Speed * Time.deltaTime;
        material.mainTextureOffset = offset;
    }
}
