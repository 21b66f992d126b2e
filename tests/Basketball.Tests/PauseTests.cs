/*
 * Starts a Classic game and presses Back to open the pause screen. It checks that the clock holds
 * for 70 frames while paused and runs down again after the resume tap at (240, 430).
 */
using System.Collections;
using MelraRel.Basketball;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class PauseTests
    {
        [Fact]
        public void BackPausesTheClockAndResumeRunsItOn()
        {
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in StartPlaying(143, 450)) yield return _;
                var bank = Main.Current.variableBank;
                foreach (var _ in PressKey(Keys.Escape)) yield return _;
                Assert.IsType<PauseScreen>(Main.Current.Screens.FocusScreen);
                // The time is read just after the pause, so any change over the 70 frames would
                // mean the clock kept running.
                int time = bank.Time;
                foreach (var _ in Frames(70)) yield return _;
                Assert.Equal(time, bank.Time);

                foreach (var _ in Tap(240, 430)) yield return _;
                Assert.IsType<GameplayScreen>(Main.Current.Screens.FocusScreen);
                foreach (var _ in Frames(70)) yield return _;
                Assert.True(bank.Time < time);
            }
        }
    }
}
