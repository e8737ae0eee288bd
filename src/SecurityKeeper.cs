/*
 * Holds the object's PointEffector2D and can limit it to a single named layer through
 * SetColliderMask.
 */
using UnityEngine;

public class SecurityKeeper : MonoBehaviour {
    private PointEffector2D pointEffector;
    private void Awake() {
        pointEffector = GetComponent<PointEffector2D>();
    }
    private void SetColliderMask(string layerNamer) {
        int layer = LayerMask.NameToLayer(layerNamer);
        pointEffector.colliderMask = (1 << layer);
    }
}
