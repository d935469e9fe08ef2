using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// J2, the Android start-up: permissions, then the expansion (OBB) file, then the next scene.
    /// </summary>
    public class AndroidTests
    {
        [Fact]
        public void PermissionPanelGrantsThePermissionsThenTheExpansionFileLoadsTheGame()
        {
            using (GameSession game = new GameSession("Android"))
            {
                string screen = game.Run("wait 1", "show");
                Assert.Contains("Canvas/LoaderPanel alpha=1", screen);
                Assert.DoesNotContain("Registration Panel", screen);

                string output = game.Run("click Canvas/LoaderPanel/Next", "wait 3", "show");
                Assert.Contains("android.permission.READ_EXTERNAL_STORAGE granted", output);
                Assert.Contains("android.permission.WRITE_EXTERNAL_STORAGE granted", output);
                Assert.Contains("com.android.vending.CHECK_LICENSE granted", output);
                Assert.Contains("Canvas/MainPanel/Registration Panel alpha=1", output);
                Assert.True(File.Exists(Path.Combine(game.root, "data", "obb", "main.1.com.game.cards.obb")));
                game.Dispose();
                // The next launch: the device remembers the grants, so no panel waits for a tap.
                using (GameSession again = new GameSession("Android", game.root))
                {
                    Assert.Contains("Canvas/MainPanel/Registration Panel alpha=1", again.Run("wait 3", "show"));
                }
            }
        }
    }
}
