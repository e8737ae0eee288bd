using System.Linq;
using BraveLin;
using UnityEngine;
using Example;
using Xunit;

namespace Tests
{
    public class LevelTests : GameTest
    {
        private static readonly Vector2 Archer = new Vector2(-8f, -2f);

        private static int ArrowIcons()
        {
            return Enumerable.Range(1, 5).Count(i => IsShown("ArrowIcon" + i));
        }

        /// <summary>A shot straight into the floor.</summary>
        private void Miss()
        {
            DragShot(Archer, -80f, 2f);
            Host.Wait(1f);
        }

        /// <summary>MapSelect's Play opens the saved level; hitting its star wins, pays the arrows left and saves the next level.</summary>
        [Fact]
        public void HittingTheLastStarWinsAndPays()
        {
            Open("MapSelect");
            Click("PlayButton");
            Host.Wait(0.1f);
            Assert.Equal("Level1", UnityHost.Engine.ActiveSceneName);
            Assert.Equal("STAGE 1", TextOf("StageText"));
            Assert.Equal(5, ArrowIcons());

            DragShot(Archer, 15.8f, 5f);
            Assert.False(IsShown("ArcLine"));
            Host.Wait(3f);
            Assert.True(IsShown("WinDialog"));
            Assert.Equal(4, ArrowIcons());
            Assert.Equal("20", TextOf("WinBonusCoin"));
            Assert.Equal(20, Game.Gold);
            Assert.Equal(2, Singleton<MapGame>.Instance.CurentLevel.Value);
            Click("NextButton");
            Host.Wait(0.1f);
            Assert.Equal("STAGE 2", TextOf("StageText"));
        }

        /// <summary>Out of arrows: the more-arrows dialog sells two for 500 gold once a level, then it is game over with an ad.</summary>
        [Fact]
        public void RunningOutOfArrowsOffersMoreThenEndsTheGame()
        {
            Open("Level1");
            Game.Gold = 600;
            for (int i = 0; i < 5; i++) Miss();
            Assert.True(IsShown("MoreArrowDialog"));
            Click("MoreArrowDialogCloseButton");
            Assert.False(IsShown("MoreArrowDialog"));
            Assert.Equal(100, Game.Gold);
            Assert.Equal(2, ArrowIcons());
            Miss();
            Miss();
            Assert.False(IsShown("MoreArrowDialog"));
            Assert.True(IsShown("GameOverDialog"));
            Assert.Contains(Log, l => l.StartsWith("Ad shown: "));
            Click("GameOverReplayButton");
            Host.Wait(0.1f);
            Assert.Equal("STAGE 1", TextOf("StageText"));
        }

        /// <summary>Without the gold the more-arrows dialog counts down to game over; a too short drag spends no arrow.</summary>
        [Fact]
        public void ShortDragsAndTheCountdown()
        {
            Open("Level1");
            Host.Drag(Archer, Archer + new Vector2(-0.2f, 0f));
            Host.Wait(0.5f);
            Assert.Equal(5, ArrowIcons());
            for (int i = 0; i < 5; i++) Miss();
            Click("MoreArrowDialogCloseButton");
            Assert.True(IsShown("MoreArrowDialog"));
            Host.Wait(12f);
            Assert.False(IsShown("MoreArrowDialog"));
            Assert.True(IsShown("GameOverDialog"));
            Click("GameOverMenuButton");
            Assert.Equal("Home", UnityHost.Engine.ActiveSceneName);
            Assert.Equal(1, Singleton<MapGame>.Instance.CurentLevel.Value);
        }

        /// <summary>Level 40: the arrow breaks the rope, the stars swap places, and when they touch the more-life dialog leads to game over.</summary>
        [Fact]
        public void RopeSetsTheStarsMovingUntilTheyTouch()
        {
            Open("Level40");
            var star = GameObject.FindGameObjectsWithTag(TAGS.Star)[0].transform;
            var start = star.position;
            DragShot(Archer, 15.8f, 5f);
            Host.Wait(1f);
            Assert.False(IsShown("Rope"));
            Host.Wait(2f);
            Assert.NotEqual(start, star.position);
            Host.Wait(10f);
            Assert.Empty(GameObject.FindGameObjectsWithTag(TAGS.Star));
            Assert.True(IsShown("MoreLifeDialog"));
            Click("MoreLifeDialogCloseButton");
            Assert.True(IsShown("GameOverDialog"));
        }

        /// <summary>The boom box explodes once; the back button goes to MapSelect; a saved level past 50 starts at 1.</summary>
        [Fact]
        public void BoomBoxBackButtonAndLevelWrap()
        {
            Open("Level2");
            var sound = GameHost.Find<AudioSource>("OneShotAudio");
            DragShot(Archer, 0f, 4.2f);
            DragShot(Archer, 0f, 4.2f);
            Host.Wait(1f);
            Assert.Single(sound.playedClips, c => c.name == "explosion");
            Click("BackButton");
            Assert.Equal("MapSelect", UnityHost.Engine.ActiveSceneName);
            Singleton<MapGame>.Instance.CurentLevel.Value = 51;
            Click("PlayButton");
            Assert.Equal("Level1", UnityHost.Engine.ActiveSceneName);
        }
    }
}
