/*
 * Score and dialog UI for the two-player mode, reached through the static Instance set in Awake.
 * It shows each player's score and shows the finish dialog with the winner. The pause button opens
 * the pause dialog, passing a completion that sets Time.timeScale to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplyGameUI : MonoBehaviour {
    public static MultiplyGameUI Instance;
    [SerializeField]
    protected Text scoreAText;
    [SerializeField]
    protected Text scoreBText;
    [SerializeField]
    protected Button pauseButton;
    [SerializeField]
    protected GameFinishDialog gameFinishDialog;
    [SerializeField]
    protected MutilplyPauseDialog multilpyPauseDialog;
    private void Awake() {
        this.pauseButton.onClick.AddListener(this.OnPauseButtonClicked);
        MultiplyGameUI.Instance = this;
    }
    private void OnPauseButtonClicked() {
        this.multilpyPauseDialog.Show(delegate {
            Time.timeScale = 0f;
        });
    }
    public void DisplayScoreA(int score) {
        this.scoreAText.text = score.ToString();
    }
    public void DisplayScoreB(int score) {
        this.scoreBText.text = score.ToString();
    }
    public void ShowGameFinishDialog(bool isPlayer1Win) {
        this.gameFinishDialog.SetWinInfo(isPlayer1Win);
        this.gameFinishDialog.Show(null);
    }
}
