/*
 * Wires up the home screen. Awake hooks the four buttons. Start opens the daily reward dialog when
 * DailyChecker reports a reward day above zero, then shows the update prompt when the remote
 * Version setting differs from the running version. The leaderboard button asks for a name first
 * if none is stored; otherwise it opens the dialog empty and asks PlayfabController to load the
 * entries.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home screen's buttons and the dialogs it opens on its own: the daily reward and the update
/// prompt.
/// </summary>
public class StartGameUI : MonoBehaviour
{
    [Header("Buttons")]
    [SerializeField] private Button leaderBoardButton;
    [SerializeField] private Button shopButton;
    [SerializeField] private Button exitButton;
    [SerializeField] private Button rateButton;
    [Header("Dialogs")]
    [SerializeField] private GetNameDialog getNameDialog;
    [SerializeField] private LeaderBoardDialog leaderBoardDialog;
    [SerializeField] private ShopDialog shopDialog;
    [SerializeField] private ExitDialog exitDialog;
    [SerializeField] private DailyRewardDialog dailyRewardDialog;
    [SerializeField] private DailyChecker dailyChecker;
    [SerializeField] private UpdateDialog updateDialog;

    private void Awake()
    {
        leaderBoardButton.onClick.AddListener(ShowLeaderBoard);
        shopButton.onClick.AddListener(OnShopButtonClicked);
        exitButton.onClick.AddListener(OnExitButtonClicked);
        rateButton.onClick.AddListener(Game.RateMe);
    }

    private void Start()
    {
        var day = dailyChecker.GetRewardDay();
        if (day > 0)
        {
            dailyRewardDialog.SetRewardDay(day);
            dailyRewardDialog.Show();
        }

        // With Application.version as the default, a missing remote key matches and no prompt
        // appears; any difference, older or newer, shows it.
        var version = RemoteSettings.GetString(RemoteKey.Version, Application.version);
        if (version != Application.version)
        {
            // The handler hides the dialog for any result, and only UPDATE also calls Game.RateMe.
            updateDialog.OnUpdateDialogResult += UpdateDialog_OnUpdateDialogResult;
            updateDialog.Show(version, RemoteSettings.GetString(RemoteKey.UpdateTitle, string.Empty),
                RemoteSettings.GetString(RemoteKey.UpdateContent, string.Empty));
        }
    }

    private void UpdateDialog_OnUpdateDialogResult(UpdateDialogResult result, string version)
    {
        if (result == UpdateDialogResult.UPDATE)
        {
            Game.RateMe();
        }
        updateDialog.Hide();
    }

    /// <summary>
    /// A player with no name is asked for one first; the dialog then comes back here.
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (string.IsNullOrEmpty(Game.PlayerName))
        {
            getNameDialog.Show();
            return;
        }
        // The dialog opens with an empty list; the entries arrive later through the load, which
        // fills PlayfabController's list and raises OnHighWaveLeaderLoaded.
        leaderBoardDialog.ShowLeaderBoard(new List<PlayerLeaderboardEntry>());
        Singleton<PlayfabController>.Instance.LoadHighWaveLeaderboard();
    }

    private void OnShopButtonClicked()
    {
        shopDialog.Show();
    }

    private void OnExitButtonClicked()
    {
        exitDialog.Show();
    }
}
