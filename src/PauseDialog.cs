/*
 * Pause overlay that freezes time while open. Show sets Time.timeScale to 0 and activates both the
 * dialog and its parent, and Hide deactivates both. Each button restores timeScale to 1 before
 * resuming, replaying or going to the menu, so play does not stay frozen afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PauseDialog : BaseDialog {
    [SerializeField]
    private Button resumeButton;
    [SerializeField]
    private Button replayButton;
    [SerializeField]
    private Button menuButton;
    private void Start() {
        this.menuButton.onClick.AddListener(this.OnMenuButtonClicked);
        this.resumeButton.onClick.AddListener(this.OnResumeButtonClicked);
        this.replayButton.onClick.AddListener(this.OnReplayButtonClicked);
    }
    private void OnReplayButtonClicked() {
        Time.timeScale = 1f;
        SingleGame.Instance.Replay();
    }
    public override BaseDialog Show(Action completion = null) {
        Time.timeScale = 0f;
        base.transform.parent.gameObject.SetActive(true);
        base.gameObject.SetActive(true);
        return this;
    }
    public override BaseDialog Hide(Action completion = null) {
        // Hide leaves timeScale unchanged, so callers reset it first.
        base.transform.parent.gameObject.SetActive(false);
        base.gameObject.SetActive(false);
        return this;
    }
    protected virtual void OnMenuButtonClicked() {
        Time.timeScale = 1f;
        VGameController.Menu();
    }
    protected virtual void OnResumeButtonClicked() {
        Time.timeScale = 1f;
        this.Hide(null);
    }
}
