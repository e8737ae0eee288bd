/*
 * Base for collectible items: when collected, it records the collecting unit, hides the object and
 * plays the collect sound.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour {
    public ItemType Type;
    private Rigidbody2D rib;
    [HideInInspector]
    public BaseUnit controllUnit;
    private void Awake() {
        rib = GetComponent<Rigidbody2D>();
    }
    public virtual void Collected(BaseUnit unit) {
        controllUnit = unit;
        gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShot("collectItem");
    }
}
