/*
 * Writes a VariableBank and a list of BasketGameData to a named store and saves it. It then reads
 * both back through a second StateManager on the same name and compares the fields, including a
 * nested vector and the game mode. A key that was never set is expected to return the default int,
 * 0.
 */
using System.Collections.Generic;
using MelraRel.Android.GameFramework;
using MelraRel.Basketball;
using MelraRel.Basketball.Engine;
using MelraRel.WP7.GameFramework;
using Xunit;

namespace Basketball.Tests
{
    public class StateManagerTests
    {
        [Fact]
        public void AVariableBankAndAListOfGameDataComeBackFromStorage()
        {
            var mode = new GameMode(1, "Basketball_50_Android", "Challenge50", Order.Ascending, ScoreFormat.UseStopwatch);
            GameHarness.AnyMain();
            var store = new StateManager("__StateManagerTests");
            store.Set("bank", new VariableBank { Level = 4, Score = 61, ballPositions = new[] { new AEVector3(1, 2, 3) } });
            store.Set("list", new List<BasketGameData> { new BasketGameData { Mode = mode, Nickname = "Ann", Score = 75, made = 50 } });
            store.Save();

            // A new instance on the same name means the values must come from saved storage, not
            // from memory held by the first store.
            var again = new StateManager("__StateManagerTests");
            var bank = again.Get<VariableBank>("bank");
            var list = again.Get<List<BasketGameData>>("list");

            Assert.Equal(4, bank.Level);
            Assert.Equal(61, bank.Score);
            // Checks that a nested array of vectors survives the round trip, down to the z
            // component.
            Assert.Equal(3f, bank.ballPositions[0].z);
            Assert.Equal("Ann", list[0].Nickname);
            Assert.Equal(75, list[0].Score);
            Assert.Equal("Basketball_50_Android", list[0].Mode.ModeName);
            Assert.Equal(Order.Ascending, list[0].Mode.Order);
            Assert.Equal(0, again.Get<int>("missing"));
        }
    }
}
