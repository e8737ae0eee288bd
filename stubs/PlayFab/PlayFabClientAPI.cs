// Stand-in for the PlayFab client SDK (PlayFab, PlayFab.ClientModels) and the PlayFab title's
// leaderboard server. The server is in process: players, display names and statistics are kept
// in <data directory>/playfab.json. Callbacks are answered at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// The request and result classes carry only the fields the game reads, and one process-wide
    /// login serves every call. A PlayFabError here holds only an HTTP code and a message, while
    /// the SDK's error also carries a PlayFab error code and details.
    /// </summary>
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int StatValue;
        public int Position;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }
}

namespace PlayFab
{
    public class PlayFabError
    {
        public int HttpCode;
        public string ErrorMessage;

        public string GenerateErrorReport()
        {
            return "PlayFab error " + HttpCode + ": " + ErrorMessage;
        }
    }

    public static class PlayFabClientAPI
    {
        private class PlayerRecord
        {
            public string Id { get; set; }
            public string CustomId { get; set; }
            public string DisplayName { get; set; }
            public Dictionary<string, int> Statistics { get; set; } = new Dictionary<string, int>();
        }

        private static string loggedInId;

        private static string StorePath
        {
            get { return Path.Combine(UnityHost.Engine.DataDirectory, "playfab.json"); }
        }

        private static List<PlayerRecord> Load()
        {
            return File.Exists(StorePath)
                ? JsonSerializer.Deserialize<List<PlayerRecord>>(File.ReadAllText(StorePath))
                : new List<PlayerRecord>();
        }

        private static void Save(List<PlayerRecord> players)
        {
            File.WriteAllText(StorePath, JsonSerializer.Serialize(players));
        }

        private static PlayerRecord LoggedIn(List<PlayerRecord> players, Action<PlayFabError> errorCallback)
        {
            var player = players.FirstOrDefault(p => p.Id == loggedInId);
            if (player == null && errorCallback != null)
            {
                errorCallback(new PlayFabError { HttpCode = 401, ErrorMessage = "Must be logged in to call this method" });
            }
            return player;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var players = Load();
            var player = players.FirstOrDefault(p => p.CustomId == request.CustomId);
            var created = false;
            if (player == null)
            {
                if (!request.CreateAccount)
                {
                    errorCallback(new PlayFabError { HttpCode = 400, ErrorMessage = "User not found" });
                    return;
                }
                player = new PlayerRecord { Id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(), CustomId = request.CustomId };
                players.Add(player);
                Save(players);
                created = true;
            }
            loggedInId = player.Id;
            resultCallback(new LoginResult { PlayFabId = player.Id, NewlyCreated = created });
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var players = Load();
            var player = LoggedIn(players, errorCallback);
            if (player == null) return;
            // Only the 3 to 25 character length is checked. The PlayFab service also refuses a
            // display name that another player of the title already holds.
            if (request.DisplayName == null || request.DisplayName.Length < 3 || request.DisplayName.Length > 25)
            {
                errorCallback(new PlayFabError { HttpCode = 400, ErrorMessage = "Invalid display name" });
                return;
            }
            player.DisplayName = request.DisplayName;
            Save(players);
            resultCallback(new UpdateUserTitleDisplayNameResult { DisplayName = player.DisplayName });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var players = Load();
            var player = LoggedIn(players, errorCallback);
            if (player == null) return;
            foreach (var update in request.Statistics)
            {
                // Each update replaces the stored value, so a lower score overwrites a higher one.
                // PlayFab instead combines updates by the statistic's aggregation method, such as
                // Max or Sum.
                player.Statistics[update.StatisticName] = update.Value;
            }
            Save(players);
            resultCallback(new UpdatePlayerStatisticsResult());
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var players = Load();
            if (LoggedIn(players, errorCallback) == null) return;
            var ranked = players.Where(p => p.Statistics.ContainsKey(request.StatisticName))
                .OrderByDescending(p => p.Statistics[request.StatisticName])
                .Select((p, i) => new PlayerLeaderboardEntry { PlayFabId = p.Id, DisplayName = p.DisplayName, StatValue = p.Statistics[request.StatisticName], Position = i })
                .Skip(request.StartPosition)
                .Take(request.MaxResultsCount ?? 10)
                .ToList();
            resultCallback(new GetLeaderboardResult { Leaderboard = ranked });
        }
    }
}
