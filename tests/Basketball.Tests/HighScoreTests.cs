/*
 * Checks the local high-score screen and the online board's ranking. The first test seeds Classic
 * and Challenge50 with known entries and opens the board. It resets the shown mode through its
 * confirm screen, then shows the time mode under a zone half an hour off UTC. The second test
 * submits the same three scores to an ascending mode and a descending mode and reads back the
 * order and ranks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.XNA.AEHighScore;
using MelraRel.Basketball;
using MelraRel.WP7.GameFramework;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class HighScoreTests
    {
        [Fact]
        public void TheLocalBoardShowsSavedGamesAndResetClearsTheShownModeOnly()
        {
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in UntilFocus<MainMenuScreen>(Main.Current)) yield return _;
                var modes = Main.Current.GameModes;
                BasketLeaderboard.Current.Clear(modes[0]);
                BasketLeaderboard.Current.Clear(modes[1]);
                BasketLeaderboard.Current.Save(new BasketGameData { Mode = modes[0], Score = 30, Nickname = "Ann" });
                BasketLeaderboard.Current.Save(new BasketGameData { Mode = modes[0], Score = 45, Nickname = "Bo" });
                BasketLeaderboard.Current.Save(new BasketGameData { Mode = modes[1], Score = 80, Nickname = "Cy" });
                foreach (var _ in Tap(410, 535)) yield return _;
                var board = (BasketballHighScoreScreen)Main.Current.Screens.FocusScreen;
                var rows = Field<List<object>>(Field<Layer>(board, "dataLayer"), "children");
                Assert.Equal(10, rows.Count);

                foreach (var _ in Tap(240, 628)) yield return _;
                Assert.IsType<ResetConfirmScreen>(Main.Current.Screens.FocusScreen);
                foreach (var _ in Tap(132, 500)) yield return _;
                // Confirming at (132, 500) gives focus back to the same board instance, not to a
                // new one.
                Assert.Same(board, Main.Current.Screens.FocusScreen);
                // rows is the list read before the reset, so this passes only if the reset empties
                // that same list.
                Assert.Empty(rows);
                Assert.Empty(BasketLeaderboard.Current.GetList(modes[0]));
                // The Challenge50 entry is still there: reset clears the shown mode only.
                Assert.Single(BasketLeaderboard.Current.GetList(modes[1]));

                // Shown half an hour off UTC, a time score keeps its minutes. The zone is set only
                // while the board shows it: saved games take their timestamps from the local clock.
                Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
                TimeZoneInfo.ClearCachedData();
                foreach (var _ in Tap(190, 195)) yield return _;
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
                // The 80 seconds saved for Challenge50 show as 01:20, so the half-hour offset does
                // not shift the minutes.
                Assert.Equal("01:20", ((Label)rows[0]).Text);
            }
        }

        [Fact]
        public void TheOnlineBoardRanksByTheModesOrder()
        {
            var fastest = new GameMode(1, "HighScoreTests_Time", "Time", Order.Ascending, ScoreFormat.UseStopwatch);
            var highest = new GameMode(0, "HighScoreTests_Score", "Score", Order.Descending, ScoreFormat.NoFormating);
            Leaderboard.Current.Initialize();
            foreach (var score in new[] { 90, 60, 75 })
            {
                Leaderboard.Current.SubmitScore(fastest.ModeName, score, null);
                Leaderboard.Current.SubmitScore(highest.ModeName, score, null);
            }
            // The same submissions 90, 60 and 75 come back smallest first in the ascending mode
            // and largest first in the descending one.
            Assert.Equal(new[] { 60, 75, 90 }, Leaderboard.Current.GetScores(fastest).Select(d => d.Score));
            Assert.Equal(new[] { 90, 75, 60 }, Leaderboard.Current.GetScores(highest).Select(d => d.Score));
            Assert.Equal(new[] { 1, 2, 3 }, Leaderboard.Current.GetScores(highest).Select(d => d.Rank));
        }
    }
}
