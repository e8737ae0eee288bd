/*
 * Plays the two-player MultiplyGame scene through the GameTest helpers. Each test calls OpenDuel,
 * which opens the scene, stops the ItemSpawner and lets 0.1 s pass. The test then acts by dragged
 * shots, direct TakeDamge calls or button clicks and reads the outcome after Host.Wait. Living
 * fetches the single living player with a tag, so every use of it also fails if a side has no
 * living player or more than one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DuelTests : GameTest
    {
        private static Player Living(string tag)
        {
            return Object.FindObjectsOfType<Player>().Single(p => !p.IsDead && p.CompareTag(tag));
        }

        private void OpenDuel()
        {
            Open("MultiplyGame");
            Find<ItemSpawner>().StopSpawn();
            Host.Wait(0.1f);
        }

        /// <summary>Each half of the screen steers its own player; a kill scores and the dead player comes back.</summary>
        [Fact]
        public void EachPlayerShootsFromTheirHalfAndDeathsScore()
        {
            OpenDuel();
            var a = Living(TAGS.PlayerA);
            var b = Living(TAGS.PlayerB);
            // Saved so the assert after the shot can show that a drag on the left half of the
            // screen leaves B's hand where it was.
            var bHand = b.rightHand.localRotation;
            DragShot(new Vector2(-8f, -1f), 11.3f, 5.1f);
            Assert.Equal(bHand, b.rightHand.localRotation);
            Host.Wait(1f);
            Assert.True(b.IsDead);
            Assert.Equal("1", TextOf("ScoreA"));
            Assert.Equal("0", TextOf("ScoreB"));
            Host.Wait(1.5f);
            var newB = Living(TAGS.PlayerB);
            // A Player object other than the dead one now stands for B, so the comeback brings in
            // a new player rather than reviving the old one.
            Assert.NotEqual(b, newB);

            var aHand = a.rightHand.localRotation;
            DragShot(new Vector2(8f, -1f), 11.3f, 5.1f, rightwards: false);
            Assert.Equal(aHand, a.rightHand.localRotation);
            Host.Wait(1f);
            Assert.True(a.IsDead);
            Assert.Equal("1", TextOf("ScoreB"));
        }

        /// <summary>Stones move from match 4, the mid stone comes at 6 and turns from 8; the target score ends the duel for good.</summary>
        [Fact]
        public void MatchesChangeTheMapUntilOneSideWins()
        {
            OpenDuel();
            var duel = Find<MultiplyGame>();
            duel.WinTargetNumber = 5;
            var midStone = Field<GameObject>(duel, "midStone");
            var turn = 0f;
            for (int match = 1; match <= 9; match++)
            {
                // Odd matches kill B and even ones kill A, so with WinTargetNumber 5, A scores in
                // matches 1, 3, 5, 7 and 9 and reaches 5 on the ninth while B stops at 4.
                Living(match % 2 == 0 ? TAGS.PlayerA : TAGS.PlayerB).TakeDamge(2);
                Host.Wait(2f);
                Assert.Equal(match >= 4, Living(TAGS.PlayerA).transform.parent.GetComponent<VerticleMove>().enabled);
                Assert.Equal(match >= 6, midStone.activeSelf);
                // turn holds the angle seen after the previous match, so up to match 7 the angle
                // must stay the same, and from match 8 on it must differ each time.
                Assert.Equal(match >= 8, midStone.transform.localEulerAngles.z != turn);
                turn = midStone.transform.localEulerAngles.z;
            }
            Assert.Equal("5", TextOf("ScoreA"));
            Assert.Equal("4", TextOf("ScoreB"));
            Assert.Equal("PLAYER A WIN", TextOf("WinText"));

            // A is alive again after the winning match, but once it dies no living A returns and
            // B's score stays at 4.
            Living(TAGS.PlayerA).TakeDamge(2);
            Host.Wait(2f);
            Assert.Equal("4", TextOf("ScoreB"));
            Assert.DoesNotContain(Object.FindObjectsOfType<Player>(), p => !p.IsDead && p.CompareTag(TAGS.PlayerA));
        }

        /// <summary>Ice collected by one player freezes the other; a power-up still ends while frozen.</summary>
        [Fact]
        public void IceFreezesTheOpponent()
        {
            OpenDuel();
            var spawner = Find<ItemSpawner>();
            var ice = Field<List<GameObject>>(spawner, "itemPrefabs").First(p => p.GetComponent<BaseItem>().Type == ItemType.Ice);
            var item = Object.Instantiate(ice, new Vector3(-6.5f, 3.25f, 0), Quaternion.identity);
            item.GetComponent<Rigidbody2D>().gravityScale = 0f;
            var b = Living(TAGS.PlayerB);
            // This power-up on B is the one the last assert expects to have run out after
            // PowerTime, though B is frozen by then.
            b.TakePowerItem();
            DragShot(new Vector2(-8f, -1f), 60f, 1.6f);
            Host.Wait(1f);
            Assert.True(Field<UnityEngine.UI.Image>(b, "iceImage").gameObject.activeSelf);
            Assert.False(Field<UnityEngine.UI.Image>(Living(TAGS.PlayerA), "iceImage").gameObject.activeSelf);
            Host.Wait(b.PowerTime);
            Assert.False(b.IsPowing);
        }

        /// <summary>The pause dialog stops time; resume goes on, replay restarts the duel, menu goes home.</summary>
        [Fact]
        public void PauseResumeReplayAndMenu()
        {
            OpenDuel();
            Living(TAGS.PlayerB).TakeDamge(2);
            Host.Wait(0.1f);
            Assert.Equal("1", TextOf("ScoreA"));
            Click("PauseButton");
            Assert.Equal(0f, Time.timeScale);
            Click("ResumeButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(IsShown("PauseTitle"));

            Click("PauseButton");
            // B's death above left ScoreA at 1, so reading 0 after Replay shows the duel started
            // over.
            Click("ReplayButton");
            Host.Wait(0.1f);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("0", TextOf("ScoreA"));

            Click("PauseButton");
            Click("MenuButton");
            Assert.Equal("Home", UnityHost.Engine.ActiveSceneName);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
