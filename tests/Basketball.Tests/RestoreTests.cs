/*
 * Checks that pressing Home mid-game ends the running Main and brings up a new one with the game
 * restored under a pause screen, keeping the score of 17, level 1 and the pause flag. The first
 * Main is kept so that the wait can tell the new one from it.
 */
using System.Collections;
using MelraRel.Basketball;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class RestoreTests
    {
        [Fact]
        public void LeavingMidGameAndComingBackRestoresThePlayUnderThePause()
        {
            Main first = null;
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in StartPlaying(143, 450)) yield return _;
                first = Main.Current;
                first.variableBank.Score = 17;
                foreach (var _ in PressKey(Keys.Home)) yield return _;
                foreach (var _ in Until(() => Main.Current != first && Main.Current.Screens.FocusScreen is PauseScreen)) yield return _;
                var gameplay = Main.Current.Screens.GetScreen("GameplayScreen");
                Assert.NotNull(gameplay);
                Assert.Equal(17, Main.Current.variableBank.Score);
                Assert.Equal(1, Config.Level);
                Assert.True(Main.Current.variableBank.IsPause);
            }
        }
    }
}
