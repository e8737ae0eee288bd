/*
 * Item that hides itself and spawns its blast prefab at its own position when any 2D trigger
 * contact begins.
 */
using UnityEngine;

public class BoomItem : BaseItem {
    [SerializeField]
    private GameObject boomForceParticle;
    public void Explosition() {
        Instantiate(boomForceParticle, transform.position, boomForceParticle.transform.rotation);
    }
    private void OnTriggerEnter2D(Collider2D col) {
        gameObject.SetActive(false);
        Debug.Log("BoomItem Trigger Enter");
        Explosition();
    }
}
