/*
 * Wraps PlayFab client calls behind a lazy login: each public request runs inside Login, which
 * logs in with the device's unique identifier, creating the account if needed. After the first
 * success it just runs the request. Leaderboard results are stored in highWavePlayerEntryList and
 * announced through the static OnHighWaveLeaderLoaded event. Failures of any call are only logged
 * as warnings.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Talks to the leaderboard server: logs in with the device id, sets the player's display name,
/// submits the best wave and loads the best-wave leaderboard.
/// </summary>
public class PlayfabController : Singleton<PlayfabController>
{
    public const string HighWaveStatistic = "HighWave";

    /// <summary>
    /// It starts with an empty handler, so it can be invoked without a null check even when nobody
    /// subscribed.
    /// </summary>
    public static event Action OnHighWaveLeaderLoaded = () => { };

    public List<PlayerLeaderboardEntry> highWavePlayerEntryList = new List<PlayerLeaderboardEntry>();

    [SerializeField] private int MaxResultsCount = 10;

    /// <summary>
    /// Only a successful login sets this. After a failed login it stays false, so the next request
    /// tries again, and the failed request's action never runs.
    /// </summary>
    private bool isLoggedIn;

    private void Start()
    {
        Login(null);
    }

    private void Login(Action onLoggedIn)
    {
        if (isLoggedIn)
        {
            if (onLoggedIn != null) onLoggedIn();
            return;
        }
        var request = new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
        PlayFabClientAPI.LoginWithCustomID(request, result =>
        {
            isLoggedIn = true;
            if (onLoggedIn != null) onLoggedIn();
        }, OnError);
    }

    public void UpdateDisplayName(string displayName)
    {
        Login(() =>
        {
            var request = new UpdateUserTitleDisplayNameRequest { DisplayName = displayName };
            PlayFabClientAPI.UpdateUserTitleDisplayName(request, result => Debug.Log("Display name: " + result.DisplayName), OnError);
        });
    }

    public void SubmitHighWave(int wave)
    {
        Login(() =>
        {
            var request = new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = HighWaveStatistic, Value = wave } }
            };
            PlayFabClientAPI.UpdatePlayerStatistics(request, result => Debug.Log("High wave sent: " + wave), OnError);
        });
    }

    public void LoadHighWaveLeaderboard()
    {
        Login(() =>
        {
            var request = new GetLeaderboardRequest { StatisticName = HighWaveStatistic, StartPosition = 0, MaxResultsCount = MaxResultsCount };
            PlayFabClientAPI.GetLeaderboard(request, result =>
            {
                // The list is replaced, not merged, before listeners are told, so they read the
                // new entries.
                highWavePlayerEntryList = result.Leaderboard;
                OnHighWaveLeaderLoaded();
            }, OnError);
        });
    }

    private void OnError(PlayFabError error)
    {
        Debug.LogWarning(error.GenerateErrorReport());
    }
}
