/*
 * Checks that every named scene opens and reports itself, then that Host.Run text commands click,
 * drag and press keys. A command returns an empty string on success and otherwise a message naming
 * the problem.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        /// <summary>Every scene opens by name and shows its texts; typed commands drive the game and unknown ones say so.</summary>
        [Fact]
        public void ScenesOpenByNameAndCommandsDriveThem()
        {
            // Four named scenes plus Level1 to Level50; a short wait runs each scene before show
            // is expected to begin with its name.
            foreach (var scene in new[] { "Home", "MapSelect", "EndlessGame", "MultiplyGame" }.Concat(Enumerable.Range(1, 50).Select(i => "Level" + i)))
            {
                Open(scene);
                Host.Run("wait 0.1");
                Assert.StartsWith("Scene: " + scene, Host.Run("show"));
            }

            Open("MapSelect");
            // Play, then the drag, then Space lead to Level1; BackButton later returns to
            // MapSelect.
            Assert.Equal(string.Empty, Host.Run("click PlayButton"));
            Assert.Equal(string.Empty, Host.Run("drag -8 -2 -12 -3 0.3"));
            Assert.Equal(string.Empty, Host.Run("key Space"));
            Assert.Contains("Scene: Level1", Host.Run("show"));
            Assert.Equal("No active button called Nothing", Host.Run("click Nothing"));
            Assert.Equal("No active input field called Nothing", Host.Run("type Nothing abc"));
            Assert.Equal("Unknown key Q", Host.Run("key Q"));
            Assert.Equal("Unknown command: jump 3", Host.Run("jump 3"));
            Host.Run("click BackButton");
            Assert.Contains("Scene: MapSelect", Host.Run("show"));
        }
    }
}
