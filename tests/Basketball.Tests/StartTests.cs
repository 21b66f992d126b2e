/*
 * Runs the game through the harness with a script that checks the first focus screen is a
 * LoadingScreen, then steps frames until the main menu has focus.
 */
using System.Collections;
using MelraRel.Basketball;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheHostStartsTheGameAndTheSplashHandsOverToTheMainMenu()
        {
            bool splashSeen = false;
            Run(main => Script(main));

            IEnumerable Script(Main main)
            {
                splashSeen = main.Screens.FocusScreen is LoadingScreen;
                // Passes each yielded step on, so the harness keeps running frames.
                foreach (var _ in UntilFocus<MainMenuScreen>(main)) yield return _;
            }

            Assert.True(splashSeen);
        }
    }
}
