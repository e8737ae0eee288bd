using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The duel's pause dialog: resume and menu as PauseDialog, replay starts the duel again.
/// </summary>
public class MutilplyPauseDialog : PauseDialog
{
    [SerializeField] private Button duelResumeButton;
    [SerializeField] private Button duelReplayButton;
    [SerializeField] private Button duelMenuButton;

    private void Start()
    {
        duelResumeButton.onClick.AddListener(OnResumeButtonClicked);
        duelMenuButton.onClick.AddListener(OnMenuButtonClicked);
        duelReplayButton.onClick.AddListener(OnDuelReplayButtonClicked);
    }

    private void OnDuelReplayButtonClicked()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
