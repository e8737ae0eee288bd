/*
 * Coin label that flies to a UI target. Calls chain through the returned instance: SetCoin sets
 * the text and OnCompletion stores a callback. StartMoveTo pops the scale to 2 and then runs
 * MoveRoutine. That routine moves the label toward the target at Speed, shrinking it as it nears,
 * then calls the callback and deactivates the label.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MoveCoin : MonoBehaviour {
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private float Speed;
    private Transform uiTranform;
    private Action CompleteAction;
    [HideInInspector]
    public int Coin = 1;
    public MoveCoin SetCoin(int coin) {
        this.coinText.text = coin.ToString();
        return this;
    }
    public MoveCoin StartMoveTo(Transform t) {
        this.uiTranform = t;
        base.transform.localScale = Vector3.one;
        base.transform.DOScale(2f, 0.2f).Play().SetEase(Ease.InOutBounce).OnComplete(delegate {
            base.StartCoroutine(this.MoveRoutine());
        });
        return this;
    }
    public MoveCoin OnCompletion(Action action) {
        this.CompleteAction = action;
        return this;
    }
    private IEnumerator MoveRoutine() {
        yield return new WaitForSeconds(0.2f);
        // The target position is read only once, so the label does not follow a target that moves
        // afterwards.
        Vector3 worldPos = this.uiTranform.position;
        float maxDistance = Vector2.Distance(base.transform.position, worldPos);
        float currentDistance = maxDistance;
        while (currentDistance > 0.1f) {
            yield return null;
            currentDistance = Vector2.Distance(base.transform.position, worldPos);
            // The Lerp from 0 reduces to currentDistance / maxDistance, so halfway there the scale
            // is 0.5 * 2 = 1.
            float scale = Mathf.Lerp(0f, maxDistance, currentDistance / maxDistance) / maxDistance;
            base.transform.localScale = Vector3.one * scale * 2f;
            base.transform.position = Vector2.MoveTowards(base.transform.position, worldPos, this.Speed * Time.deltaTime);
        }
        yield return new WaitForSeconds(0.1f);
        if (this.CompleteAction != null) {
            this.CompleteAction();
        }
        base.gameObject.SetActive(false);
        yield break;
    }
}
