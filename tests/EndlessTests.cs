/*
 * Plays the single-player EndlessGame scene through the GameTest helpers, shooting from PlayerHand
 * and reading on-screen texts, Game's gold and high score, and the Log. HoldFire sets every enemy
 * shoot speed it can reach to 1000 (the public one, the private DefaultSpeed and each
 * waveToShootSpeed entry) and stops the item spawner; the tests that use it call it right after
 * Open. ItemPrefab and ShootItem let a test place one item of a chosen type and collect it with an
 * arrow. ItemPrefab's First throws when the spawner's list holds no prefab of that type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Example;
using Xunit;

namespace Tests
{
    public class EndlessTests : GameTest
    {
        private static readonly Vector2 PlayerHand = new Vector2(-8f, -1f);

        private static AIEnemy[] LivingEnemies()
        {
            return Object.FindObjectsOfType<AIEnemy>().Where(e => !e.IsDead).ToArray();
        }

        /// <summary>
        /// Keeps the enemies from shooting and the sky from dropping items, so only the test acts.
        /// </summary>
        private static void HoldFire()
        {
            var hard = MapIncreamentHard.Instance;
            hard.EnemyShootSpeed = 1000f;
            Build.Set(hard, "DefaultSpeed", 1000f);
            Field<List<WaveToShootSpeed>>(hard, "waveToShootSpeed").ForEach(s => s.Speed = 1000f);
            Find<ItemSpawner>().StopSpawn();
        }

        private GameObject ItemPrefab(ItemType type)
        {
            var spawner = Find<ItemSpawner>();
            return Field<List<GameObject>>(spawner, "itemPrefabs").First(p => p.GetComponent<BaseItem>().Type == type);
        }

        /// <summary>A headshot pays 10 coins and brings wave 2; the player's death shows and pays the game over.</summary>
        [Fact]
        public void KillingAnEnemyBringsTheNextWaveAndDeathEndsTheGame()
        {
            Open("EndlessGame");
            Assert.Equal("WAVE 1", TextOf("WaveText"));
            DragShot(PlayerHand, 11.3f, 5.1f);
            Host.Wait(4f);
            Assert.Contains(Log, l => l == "TakeDamge HEADDDDDDDDDDDD");
            Assert.Equal(10, Game.Gold);
            Assert.Equal("10", TextOf("GoldText"));
            Assert.Equal("WAVE 2", TextOf("WaveText"));
            // Wave 2 starts with one living enemy, matching the second entry of the wave table in
            // WavesGrowHarder.
            Assert.Single(LivingEnemies());

            SingleGame.Instance.currentPlayer.TakeDamge(2);
            Host.Wait(2f);
            Assert.True(IsShown("GameOverDialog"));
            Assert.Equal("2", TextOf("GameOverWave"));
            Assert.Equal("HEADSHOT  1", TextOf("GameOverHeadShot"));
            Assert.Equal("KILLED NUMBER:1", TextOf("GameOverKilled"));
            Assert.Equal("COINS  13", TextOf("GameOverCoins"));
            Assert.True(IsShown("BestIcon"));
            // 23 is the 10 paid for the headshot plus the 13 shown on the dialog, so the game-over
            // coins are added to the total; HighScore 2 matches the wave reached.
            Assert.Equal(23, Game.Gold);
            Assert.Equal(2, Game.HighScore);
        }

        /// <summary>A body hit costs one health; the second kills and pays 5 coins.</summary>
        [Fact]
        public void BodyHitsCostHealthAndABodyKillPaysFive()
        {
            Open("EndlessGame");
            HoldFire();
            var enemy = LivingEnemies().Single();
            // Two identical drags follow: the first must leave the enemy alive and pay nothing,
            // and the second must kill it.
            DragShot(PlayerHand, 6f, 5.1f);
            Host.Wait(2f);
            Assert.False(enemy.IsDead);
            Assert.Equal(0, Game.Gold);
            DragShot(PlayerHand, 6f, 5.1f);
            Host.Wait(3f);
            Assert.True(enemy.IsDead);
            // With no headshot log line, the kill came from body hits alone, which is why 5 coins
            // and not 10 are expected.
            Assert.DoesNotContain(Log, l => l == "TakeDamge HEADDDDDDDDDDDD");
            Assert.Equal(5, Game.Gold);
        }

        /// <summary>Shoots a still item placed on a high short arc that falls before the enemies.</summary>
        private void ShootItem(ItemType type)
        {
            // Zero gravity keeps the item at (-6.5, 3.25); the assert that it is inactive a second
            // after the drag is the only sign the test has that the arrow collected it.
            var item = Object.Instantiate(ItemPrefab(type), new Vector3(-6.5f, 3.25f, 0), Quaternion.identity);
            item.GetComponent<Rigidbody2D>().gravityScale = 0f;
            DragShot(PlayerHand, 60f, 1.6f);
            Host.Wait(1f);
            Assert.False(item.activeSelf);
        }

        /// <summary>Ice freezes the enemies for 4 s, health heals, power loads power arrows, the shield blocks a bomb.</summary>
        [Fact]
        public void ItemsActWhenThePlayersArrowCollectsThem()
        {
            Open("EndlessGame");
            HoldFire();
            var player = SingleGame.Instance.currentPlayer;
            var enemyIce = Field<UnityEngine.UI.Image>(LivingEnemies().Single(), "iceImage").gameObject;

            ShootItem(ItemType.Ice);
            Assert.True(enemyIce.activeSelf);
            Host.Wait(4f);
            Assert.False(enemyIce.activeSelf);

            var health = 0;
            // The handler keeps the latest value reported, so the asserts see health only as it
            // changes through OnHealthChanged: 1 after one damage, 2 after the health item.
            player.OnHealthChanged += (value, max) => health = value;
            player.TakeDamge(1);
            Assert.Equal(1, health);
            ShootItem(ItemType.Health);
            Assert.Equal(2, health);

            ShootItem(ItemType.Power);
            Assert.Equal(ArrowType.Power, Field<BaseBow>(player, "currentBow").currentArrow.Type);

            ShootItem(ItemType.Security);
            Assert.True(Field<SecurityKeeper>(player, "securityKeeper").gameObject.activeSelf);
            Object.Instantiate(ItemPrefab(ItemType.Boom), new Vector3(-9f, 4f, 0), Quaternion.identity);
            Host.Wait(3f);
            Assert.Contains(Log, l => l == "BoomItem Trigger Enter");
            Assert.False(player.IsDead);
            Host.Wait(2f);
            // The same bomb, placed two seconds after the first one, now kills, so the shield that
            // stopped the first bomb no longer does.
            Object.Instantiate(ItemPrefab(ItemType.Boom), new Vector3(-9f, 4f, 0), Quaternion.identity);
            Host.Wait(3f);
            Assert.True(player.IsDead);
        }

        /// <summary>A wave ends when its last enemy dies; waves add enemies, move the stones from wave 4 and bring the mid stone at 7.</summary>
        [Fact]
        public void WavesGrowHarder()
        {
            Open("EndlessGame");
            HoldFire();
            var playerStone = SingleGame.Instance.currentPlayerStone.GetComponent<VerticleMove>();
            // Living enemies per wave, indexed by wave - 1: one in waves 1 and 2, two in waves 3
            // to 5, three in waves 6 and 7.
            var enemyCounts = new[] { 1, 1, 2, 2, 2, 3, 3 };
            for (int wave = 1; wave <= 7; wave++)
            {
                Assert.Equal("WAVE " + wave, TextOf("WaveText"));
                var enemies = LivingEnemies();
                Assert.Equal(enemyCounts[wave - 1], enemies.Length);
                Assert.Equal(wave >= 4, playerStone.enabled);
                Assert.Equal(wave >= 4, enemies[0].transform.parent.GetComponent<VerticleMove>().enabled);
                Assert.Equal(wave == 7, IsShown("MidStone"));
                foreach (var enemy in enemies)
                {
                    // Waiting 2 s before each kill and re-reading the text checks that, in wave 3
                    // for example, WAVE 3 still shows after the first of its two enemies has died.
                    Host.Wait(2f);
                    Assert.Equal("WAVE " + wave, TextOf("WaveText"));
                    enemy.TakeDamge(2);
                }
                // The 2 s after the last kill let the next wave come in before the loop's checks
                // read it.
                Host.Wait(2f);
            }
        }

        /// <summary>Pause stops time; resume goes on, replay starts again and menu goes home.</summary>
        [Fact]
        public void PauseResumeReplayAndMenu()
        {
            Open("EndlessGame");
            Click("PauseButton");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(IsShown("PauseDialog"));
            // Time.time must not move during a second of host time while timeScale is 0.
            var time = Time.time;
            Host.Wait(1f);
            Assert.Equal(time, Time.time);
            Click("ResumeButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(IsShown("PauseDialog"));

            // The player dies before Replay, so the living player and WAVE 1 checked below show
            // that the replay starts a new run.
            SingleGame.Instance.currentPlayer.TakeDamge(2);
            Host.Wait(2f);
            Click("PauseButton");
            Click("ReplayButton");
            Host.Wait(0.1f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(SingleGame.Instance.currentPlayer.IsDead);
            Assert.Equal("WAVE 1", TextOf("WaveText"));

            Click("PauseButton");
            Click("MenuButton");
            Assert.Equal("Home", UnityHost.Engine.ActiveSceneName);
            Assert.Equal(1f, Time.timeScale);
        }

        /// <summary>The hint hides after the third shot, counted across plays.</summary>
        [Fact]
        public void TutorialHidesAfterTheFirstShots()
        {
            Open("EndlessGame");
            var tutorial = GameHost.Find<UnityEngine.UI.Text>("Tutorial").transform;
            DragShot(PlayerHand, 60f, 1f);
            DragShot(PlayerHand, 60f, 1f);
            Host.Wait(1f);
            // After two shots the hint keeps scale one; only the third brings its local scale to
            // zero.
            Assert.Equal(Vector3.one, tutorial.localScale);
            DragShot(PlayerHand, 60f, 1f);
            Host.Wait(1f);
            Assert.Equal(Vector3.zero, tutorial.localScale);
        }
    }
}
