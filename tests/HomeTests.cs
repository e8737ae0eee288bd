/*
 * Drives the Home scene's buttons and dialogs as a player would, then checks their effects on
 * Game's saved values, on the active scene and on the host's log. The log lines record actions
 * that leave the game, such as opening the store, showing an ad or setting a display name. Data
 * files for the leaderboard and for remote settings are written into the test's data folder before
 * a scene opens, so the host reads them at Open. Waits give timed dialogs and loading steps time
 * to finish before they are checked.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

namespace Tests
{
    public class HomeTests : GameTest
    {
        /// <summary>
        /// The exact line the host logs when the game opens its store page. Tests look for the
        /// whole line.
        /// </summary>
        private const string StoreUrl = "OpenURL: market://details?id=com.company.game";

        private static int Day(DateTime date)
        {
            // Encodes a date as a yyyymmdd integer, so month 3, day 7 ends in 0307. This is the
            // form the daily-reward save stores.
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        private void WriteData(string file, string json)
        {
            // The folder is created before writing, and the file has to exist before Open for the
            // host to read it.
            Directory.CreateDirectory(DataDirectory);
            File.WriteAllText(Path.Combine(DataDirectory, file), json);
        }

        private void DieInEndlessGame()
        {
            Open("EndlessGame");
            // Two damage points end the player's run. The 2-second wait lets the game over dialog
            // appear, and the run also records the wave reached that the leaderboard test later
            // expects.
            SingleGame.Instance.currentPlayer.TakeDamge(2);
            Host.Wait(2f);
            Assert.True(IsShown("GameOverDialog"));
        }

        private static string[] LeaderRows()
        {
            // Each active row's texts are joined with spaces, giving lines such as "1 Bob WAVE 7".
            return GameHost.Active<LeaderUIItem>().Select(r => string.Join(" ", r.GetComponentsInChildren<Text>().Select(t => t.text))).ToArray();
        }

        /// <summary>Arcade and Adventure open their modes without wiping prefs; the shop opens and closes; exit No closes, Yes quits; rate opens the store.</summary>
        [Fact]
        public void MenuShopExitAndRateButtons()
        {
            Open("Home");
            Game.Gold = 70;
            // Reopening Home keeps the gold of 70, which shows the menu does not clear saved
            // prefs.
            Open("Home");
            Assert.Equal(70, Game.Gold);
            Click("ArcadeButton");
            Assert.Equal("EndlessGame", Engine.ActiveSceneName);
            Open("Home");
            Click("AdventureButton");
            Assert.Equal("MapSelect", Engine.ActiveSceneName);

            Open("Home");
            Click("ShopButton");
            Assert.True(IsShown("ShopDialog"));
            foreach (var pack in new[] { "CoinPack1", "CoinPack2", "CoinPack3", "RestoreButton", "RemoveAdsButton" }) Click(pack);
            // None of the shop buttons change gold or the ads flag here.
            Assert.Equal(70, Game.Gold);
            Assert.False(Game.IsADSRemoved);
            Click("ShopCloseButton");
            Assert.False(IsShown("ShopDialog"));

            Click("ExitButton");
            Assert.True(IsShown("ExitDialog"));
            Click("NoButton");
            Assert.False(IsShown("ExitDialog"));
            Assert.False(Engine.QuitRequested);

            Click("RateButton");
            Assert.Contains(StoreUrl, Log);

            Click("ExitButton");
            Click("YesButton");
            Assert.True(Engine.QuitRequested);
        }

        /// <summary>The sound button flips Game.SoundOn and its sprite; clicks are silent while off, and the choice is kept for the next visit.</summary>
        [Fact]
        public void SoundButtonMutesClicks()
        {
            Open("Home");
            // The list is taken once and cleared at 370. A new Open creates a new AudioSource, so
            // it is fetched again at 382.
            var played = GameHost.Find<AudioSource>("OneShotAudio").playedClips;
            var image = GameHost.Find<Image>("SoundButton");
            Assert.Equal("sound_on", image.sprite.name);
            Click("ShopButton");
            Assert.Equal(new[] { "click" }, played.Select(c => c.name));

            Click("SoundButton");
            Assert.False(Game.SoundOn);
            Assert.Equal("sound_off", image.sprite.name);
            played.Clear();
            Click("ShopCloseButton");
            Click("ExitButton");
            Click("NoButton");
            // With sound off, three more clicks add no clip.
            Assert.Empty(played);

            Open("Home");
            image = GameHost.Find<Image>("SoundButton");
            Assert.Equal("sound_off", image.sprite.name);
            Click("SoundButton");
            Assert.True(Game.SoundOn);
            Assert.Equal("sound_on", image.sprite.name);
            played = GameHost.Find<AudioSource>("OneShotAudio").playedClips;
            Click("RateButton");
            Assert.Equal(new[] { "click" }, played.Select(c => c.name));
        }

        /// <summary>The first visit of a day shows that day's reward; collecting pays and closes; a second visit the same day shows nothing.</summary>
        [Fact]
        public void DailyRewardOncePerDay()
        {
            Open("Home");
            Host.Wait(1.5f);
            Assert.True(IsShown("DailyRewardDialog"));
            Assert.Equal("DAY1", TextOf("Day1Text"));
            Assert.Equal("+100", TextOf("Day1Gold"));
            Assert.False(IsShown("Day1Locked"));
            Assert.True(IsShown("Day2Locked"));
            // Day 2 is still locked, so collecting it pays nothing.
            Click("CollectDay2");
            Assert.Equal(0, Game.Gold);
            Click("CollectDay1");
            Host.Wait(0.5f);
            Assert.Equal(100, Game.Gold);
            Assert.False(IsShown("DailyRewardDialog"));

            Open("Home");
            Host.Wait(1.5f);
            Assert.False(IsShown("DailyRewardDialog"));

            var today = DateTime.Now;
            // The two previous days are saved as collected, so today is the third day in a row.
            // Day 3 unlocks, and the total gold goes from 100 to 400.
            PlayerPrefs.SetString("DAILY_KEY", "{\"data\":[" + Day(today.AddDays(-2)) + "," + Day(today.AddDays(-1)) + "]}");
            Open("Home");
            Host.Wait(1.5f);
            Assert.True(IsShown("DailyRewardDialog"));
            Assert.False(IsShown("Day3Locked"));
            Assert.True(IsShown("Day1Locked"));
            Click("CollectDay3");
            Host.Wait(0.5f);
            Assert.Equal(400, Game.Gold);
        }

        /// <summary>The leaderboard first asks for a name of 3 letters or more, sends it, then lists players by best wave, fed by the endless game over.</summary>
        [Fact]
        public void LeaderboardAsksForANameThenListsBestWaves()
        {
            WriteData("playfab.json",
                "[{\"Id\":\"B\",\"CustomId\":\"bob\",\"DisplayName\":\"Bob\",\"Statistics\":{\"HighWave\":7}}," +
                "{\"Id\":\"C\",\"CustomId\":\"cara\",\"DisplayName\":\"Cara\",\"Statistics\":{\"HighWave\":2}}]");
            DieInEndlessGame();

            Open("Home");
            Click("LeaderBoardButton");
            Assert.True(IsShown("GetNameDialog"));
            Assert.False(IsShown("LeaderBoardDialog"));
            Assert.False(IsShown("NoticeWarning"));
            // A two-letter name shows the warning and is not saved.
            Host.Type("NameInput", "Al");
            Click("OkButton");
            Assert.True(IsShown("NoticeWarning"));
            Assert.Equal("", Game.PlayerName);
            Host.Type("NameInput", "Alice");
            Assert.False(IsShown("NoticeWarning"));
            Click("OkButton");
            Assert.True(IsShown("UpdateInfo"));
            Assert.Equal("Alice", Game.PlayerName);
            Assert.Contains("Display name: Alice", Log);

            // After 2.5 seconds loading has ended. Rows are ordered by best wave with the highest
            // first, and Alice's wave 1 comes from the run at 428.
            Host.Wait(2.5f);
            Assert.False(IsShown("GetNameDialog"));
            Assert.True(IsShown("LeaderBoardDialog"));
            Assert.False(IsShown("Loading"));
            Assert.Equal(new[] { "1 Bob WAVE 7", "2 Cara WAVE 2", "3 Alice WAVE 1" }, LeaderRows());

            Click("LeaderBoardCloseButton");
            Assert.False(IsShown("LeaderBoardDialog"));
            Click("LeaderBoardButton");
            Host.Wait(0.5f);
            // The saved name skips the name dialog.
            Assert.False(IsShown("GetNameDialog"));
            Assert.Equal(3, LeaderRows().Length);
        }

        /// <summary>A remote Version other than the app's shows the update dialog; Update opens the store, Skip and Later close it; the same version shows nothing.</summary>
        [Fact]
        public void UpdateDialogForANewVersion()
        {
            WriteData("remote-settings.json", "{\"Version\":\"1.1\",\"UpdateTitle\":\"NEW VERSION\",\"UpdateContent\":\"More levels. Fewer bugs.\"}");
            Open("Home");
            Host.Wait(0.5f);
            Assert.True(IsShown("UpdateDialog"));
            Assert.Equal("NEW VERSION", TextOf("UpdateHeader"));
            // The expected text shows each "." of the remote content turned into a line break.
            Assert.Equal("More levels\n Fewer bugs\n", TextOf("UpdateContent"));
            Click("UpdateButton");
            Assert.Contains(StoreUrl, Log);
            Assert.False(IsShown("UpdateDialog"));

            foreach (var answer in new[] { "SkipButton", "LaterButton" })
            {
                // The log is cleared so that a store line from the Update click above cannot
                // satisfy the check below.
                Log.Clear();
                Open("Home");
                Click(answer);
                Assert.False(IsShown("UpdateDialog"));
                Assert.DoesNotContain(StoreUrl, Log);
            }

            // A remote version equal to Application.version shows no dialog.
            WriteData("remote-settings.json", "{\"Version\":\"" + Application.version + "\"}");
            Open("Home");
            Host.Wait(0.5f);
            Assert.False(IsShown("UpdateDialog"));
        }

        /// <summary>The game over's top-game button shows a full-screen ad with CONFIG's unit id and counts it; none once ads are removed.</summary>
        [Fact]
        public void TopGameButtonShowsAnAdUnlessRemoved()
        {
            DieInEndlessGame();
            Click("TopGameButton");
            // Exactly one ad line is logged, using the unit id from CONFIG, and ShowFullCount
            // counts it.
            Assert.Single(Log, l => l.StartsWith("Ad shown: "));
            Assert.Contains("Ad shown: 12321sadawrarfad", Log);
            Assert.Equal(1, Game.ShowFullCount);

            Game.IsADSRemoved = true;
            Click("TopGameButton");
            // Once ads are removed, a second click logs no ad and leaves the count at 1.
            Assert.Single(Log, l => l.StartsWith("Ad shown: "));
            Assert.Equal(1, Game.ShowFullCount);
        }
    }
}
