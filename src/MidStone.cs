/*
 * Middle obstacle stone. Appear activates it at its starting position with its collider on and
 * full colour, and Rotate plays its rotation tween. FadeExit fades any Arrow children and disables
 * the collider. It then fades the sprite out after a 0.1-second delay and deactivates the object
 * when the fade ends.
 */
using DG.Tweening;
using UnityEngine;

public class MidStone : MonoBehaviour {
    [SerializeField]
    private DOTweenAnimation moveInAnimation;
    [SerializeField]
    private DOTweenAnimation moveAroundAnimation;
    [SerializeField]
    private DOTweenAnimation rotateAnimation;
    [SerializeField]
    private SpriteRenderer stoneRender;
    private Vector3 originPos;
    [SerializeField]
    private float FadeDuration = 0.5f;
    private void Awake() {
        // The start position is captured once so that Appear can put the stone back after tweens
        // have moved it.
        this.originPos = base.transform.position;
    }
    public void Appear() {
        base.gameObject.SetActive(true);
        base.transform.position = this.originPos;
        this.stoneRender.GetComponent<Collider2D>().enabled = true;
        this.stoneRender.color = Color.white;
    }
    public void Rotate() {
        this.rotateAnimation.DOPlay();
    }
    public void FadeExit() {
        this.FadeAllArrow();
        this.stoneRender.GetComponent<Collider2D>().enabled = false;
        this.stoneRender.DOFade(0f, this.FadeDuration).SetDelay(0.1f).Play().OnComplete(delegate {
            base.gameObject.SetActive(false);
        });
    }
    private void FadeAllArrow() {
        Arrow[] arrows = base.GetComponentsInChildren<Arrow>();
        for (int i = 0; i < arrows.Length; i++) {
            arrows[i].FadeForMidStone(this.FadeDuration);
        }
    }
}
