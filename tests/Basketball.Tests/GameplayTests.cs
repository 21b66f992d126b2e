/*
 * Plays Classic through the harness to check scoring, level passing and the end of the game, and
 * checks the pass-score table and the swipe line without running the game. The long script swipes
 * the first ball toward the hoop and then sets the clock to one second twice. The first time, the
 * score has been raised past level 1's pass score, so the transition screen leads to level 2. The
 * second time there is no raise, so the game ends.
 */
using System.Collections;
using System.Reflection;
using MelraRel.Android.GameFramework.XNA.AEHighScore;
using MelraRel.Basketball;
using MelraRel.Basketball.util;
using MelraRel.WP7.GameFramework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class GameplayTests
    {
        [Fact]
        public void ASwipeFromABallToTheHoopScoresTheLevelPassesAtItsScoreAndTimeUpBelowItEndsTheGame()
        {
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in StartPlaying(143, 450)) yield return _;
                var bank = Main.Current.variableBank;
                Assert.Equal(40, bank.Time);
                var gameplay = (GameplayScreen)Main.Current.Screens.FocusScreen;
                // The balls array is a private field of GameplayScreen and is read by reflection,
                // so renaming that field breaks this test.
                var balls = Field<Ball[]>(gameplay, "balls");
                var ball = balls[0];
                var start = ball.getScreenPosition();
                // Where the balls stood, for a shot that doesn't score (seen once in CI, not reproduced).
                string layout = string.Join(" ", System.Array.ConvertAll(balls, b => b.RealCurrentPosition.toString()));
                // A swipe is a press on the ball's screen position, a move to (240, 200) and a
                // release; the two empty frames let the press register before the move.
                Touch(TouchLocationState.Pressed, start.x, start.y);
                yield return null;
                yield return null;
                Touch(TouchLocationState.Moved, 240, 200);
                yield return null;
                Touch(TouchLocationState.Released, 240, 200);
                foreach (var _ in Frames(90)) yield return _;
                Assert.Equal(1, bank.ShootCounter);
                Assert.True(bank.Goals == 1, "no goal from the balls at " + layout);
                Assert.Contains(bank.Score, new[] { 2, 3 });

                // Adding 30 lifts the score to 32 or 33, past level 1's pass score of 30, so the
                // time-up leads to the transition screen and not to game over.
                bank.Score += 30;
                bank.Time = 1;
                foreach (var _ in UntilFocus<TransitionScreen>(Main.Current)) yield return _;
                foreach (var _ in Frames(100)) yield return _;
                foreach (var _ in Tap(240, 527)) yield return _;
                Assert.IsType<GameplayScreen>(Main.Current.Screens.FocusScreen);
                Assert.Equal(2, Config.Level);
                Assert.Equal(25, bank.Time);

                // Level 2 passes at 65 and the score is still 32 or 33, so this time-up ends the
                // game.
                bank.Time = 1;
                foreach (var _ in UntilFocus<GameOverScreen>(Main.Current)) yield return _;
                var saved = BasketLeaderboard.Current.GetLatest(Main.Current.GameModes[0]);
                Assert.Equal(bank.Score, saved.Score);
                Assert.Equal(1, saved.made);
                Assert.Equal(1000, saved.FG);
            }
        }

        [Fact]
        public void AChallengeEndsWhenTheScoreReachesItsTargetAndRecordsTheTime()
        {
            Run(main => Script());

            IEnumerable Script()
            {
                foreach (var _ in StartPlaying(143, 640)) yield return _;
                var bank = Main.Current.variableBank;
                foreach (var _ in Frames(70)) yield return _;
                Assert.True(bank.Time >= 2);
                bank.Score = 50;
                foreach (var _ in UntilFocus<GameOverScreen>(Main.Current)) yield return _;
                var saved = BasketLeaderboard.Current.GetLatest(Main.Current.GameModes[1]);
                // In a challenge the saved score is the elapsed time, not the points.
                Assert.Equal(bank.Time, saved.Score);
            }
        }

        [Fact]
        public void PassScoresAddUpLevelByLevel()
        {
            var pass = typeof(GameplayScreen).GetMethod("CalculatePassLevelScore", BindingFlags.NonPublic | BindingFlags.Instance);
            // The screen is made without running its constructor, so the pass-score method must
            // not need anything the constructor sets.
            var screen = (GameplayScreen)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameplayScreen));
            Assert.Equal(30, pass.Invoke(screen, new object[] { 1 }));
            // The pass scores are cumulative: 30, then 35, 40, 25 and 60 more.
            Assert.Equal(65, pass.Invoke(screen, new object[] { 2 }));
            Assert.Equal(105, pass.Invoke(screen, new object[] { 3 }));
            Assert.Equal(130, pass.Invoke(screen, new object[] { 4 }));
            Assert.Equal(190, pass.Invoke(screen, new object[] { 5 }));
        }

        [Fact]
        public void TheSwipeLineIsCarriedOnToTheHoopsHeight()
        {
            var swipe = new UserInput();
            swipe.setP1(100, 700);
            swipe.setP2(200, 500);
            // The line through (100, 700) and (200, 500) moves 1 in x for every 2 that y falls, so
            // at y 300 it gives x = 100 + (700 - 300) / 2 = 300.
            Assert.Equal(300f, swipe.getXAtY(300));
            Assert.Equal(100f, swipe.getXAtY(700));
        }
    }
}
