/*
 * Drives one Classic game to the game-over screen and checks that a typed nickname is kept when
 * valid and refused otherwise, and that the game reaches the online board. The script ends the
 * game by setting the variable bank's score to 12 and leaving one second on the clock. Each
 * nickname is put on console input before the tap on (240, 454) that asks for it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.XNA.AEHighScore;
using MelraRel.Android.GameFramework.XNA.UI;
using MelraRel.Basketball;
using MelraRel.WP7.GameFramework;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class GameOverTests
    {
        [Fact]
        public void TheNameTypedIsKeptWhenValidAndTheBestScoreIsSubmittedOnline()
        {
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in StartPlaying(143, 450)) yield return _;
                var bank = Main.Current.variableBank;
                bank.Score = 12;
                bank.Time = 1;
                foreach (var _ in UntilFocus<GameOverScreen>(Main.Current)) yield return _;
                var mode = Main.Current.GameModes[0];

                // Console input is set before the tap so the answer is already waiting when the
                // prompt reads it.
                Console.SetIn(new StringReader("Ann Lee\n"));
                foreach (var _ in Tap(240, 454)) yield return _;
                foreach (var _ in Until(() => BasketLeaderboard.Current.GetLatest(mode).Nickname == "Ann Lee")) yield return _;
                Assert.Equal("Ann Lee", StateManager.Shared.Get<string>("Nickname"));

                // A name with angle brackets is refused: after 20 frames the latest entry still
                // has the name typed first.
                Console.SetIn(new StringReader("<Ann>\n"));
                foreach (var _ in Tap(240, 454)) yield return _;
                foreach (var _ in Frames(20)) yield return _;
                Assert.Equal("Ann Lee", BasketLeaderboard.Current.GetLatest(mode).Nickname);

                foreach (var _ in Tap(240, 535)) yield return _;
                Assert.IsType<HighScoreScreen>(Main.Current.Screens.FocusScreen);
                Assert.Contains(Leaderboard.Current.GetScores(mode), d => d.Nickname == "Ann Lee" && d.Score >= 12);
            }
        }
    }
}
