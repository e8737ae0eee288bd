/*
 * Blast object: on creation it asks each active BaseUnit whose hip point lies within Range to take
 * the blast. It then plays the explosion sound and removes itself after 0.4 seconds.
 */
using UnityEngine;

public class ForceBoom : MonoBehaviour {
    [Range(10f, 100f)]
    public float ForceMagnitude;
    [SerializeField]
    private float Range = 3f;
    private void Awake() {
        MakeEffectToUnit();
        Destroy(gameObject, 0.4f);
        Singleton<SoundManager>.Instance.PlayOneShot("explosion");
    }
    private void MakeEffectToUnit() {
        BaseUnit[] units = FindObjectsOfType<BaseUnit>();
        foreach (BaseUnit baseUnit in units) {
            if (Vector2.Distance(baseUnit.hipTranforms.position, base.transform.position) < Range) {
                baseUnit.TakeBoomEffect(this);
            }
        }
    }
}
