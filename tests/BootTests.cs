/*
 * Checks that a plain boot passes through to the Authentication screen, with its loading card,
 * within three seconds.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start: Loader, AspectRatio, then the Authentication screen.
    /// </summary>
    public class BootTests
    {
        /// <summary>
        /// Three seconds are enough to show the registration panel with a usable SignUp button.
        /// </summary>
        [Fact]
        public void BootReachesTheAuthenticationScreen()
        {
            using (GameSession game = new GameSession())
            {
                string screen = game.Run("wait 3", "show");
                Assert.Contains("Canvas/MainPanel/Registration Panel alpha=1", screen);
                Assert.Contains("Canvas/MainPanel/Registration Panel/SignUp [button]", screen);
            }
        }

        [Fact]
        public void BootShowsTheLoadingCardUntilTheRegistrationPanel()
        {
            using (GameSession game = new GameSession())
            {
                // The card is still shown after one second and hidden by the third; the trailing
                // newline pins the line end so no longer value or suffix matches.
                Assert.Contains("DoNotDestroy/Canvas/LoadingCard/canvasGroup alpha=1\n", game.Run("wait 1", "show"));
                Assert.Contains("DoNotDestroy/Canvas/LoadingCard/canvasGroup alpha=0\n", game.Run("wait 2", "show"));
            }
        }
    }
}
