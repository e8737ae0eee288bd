/*
 * Countdown dialog that offers replay or continue after a loss. Enabling it wires the buttons,
 * clears the network message and starts a one-second countdown from WattingTime. When the count
 * runs out, or replay is pressed, PostResult stops the countdown, hides the dialog and raises
 * OnContinueResult with false. Continue presses are counted, and from the third press on a
 * load-failure message is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ContineDialog : BaseDialog {
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Button replayButton;
    [SerializeField]
    private Button continueButton;
    [SerializeField]
    private Text noNetworkText;
    [Header("Setup")]
    [SerializeField]
    private int WattingTime = 5;
    private int continueClicked;
    private bool IsContinueClicked;
    /// <summary>
    /// The event starts with an empty handler, so raising it needs no null check.
    /// </summary>
    public event System.Action<bool> OnContinueResult = delegate (bool a) {
    };
    private void OnEnable() {
        this.continueClicked = 0;
        this.replayButton.onClick.AddListener(this.OnReplayButtonClicked);
        this.continueButton.onClick.AddListener(this.OnContinueButtonClicked);
        base.StartCoroutine(this.TimeLeftRountine());
        this.noNetworkText.text = string.Empty;
        this.IsContinueClicked = false;
    }
    private void OnDisable() {
        this.replayButton.onClick.RemoveListener(this.OnReplayButtonClicked);
        this.continueButton.onClick.RemoveListener(this.OnContinueButtonClicked);
    }
    private void Instance_OnRewardResult(bool rewarded) {
    }
    private void OnReplayButtonClicked() {
        this.PostResult(false);
    }
    private void OnContinueButtonClicked() {
        this.continueClicked++;
        if (this.continueClicked > 2) {
            this.DisplayNoNetWork();
        }
        if (this.IsContinueClicked) {
            return;
        }
        this.IsContinueClicked = true;
    }
    private IEnumerator TimeLeftRountine() {
        int i = this.WattingTime;
        // With WattingTime 5, the text shows 5 down to 0, six seconds in all, before the result is
        // posted.
        while (i >= 0) {
            this.timeText.text = i.ToString();
            yield return new WaitForSeconds(1f);
            i--;
        }
        this.PostResult(false);
        yield break;
    }
    private void PostResult(bool isContinue) {
        base.StopAllCoroutines();
        this.Hide(delegate {
            this.OnContinueResult(isContinue);
        });
    }
    private void DisplayNoNetWork() {
        this.noNetworkText.text = "Sorry! Fail Load Video At The Time!";
    }
}
