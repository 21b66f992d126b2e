/*
 * Tests library parts on their own: isolated storage saves, the local leaderboard's keeping and
 * formatting, the perspective, gravity and frame-rate maths, the message box, and texture loading
 * with on-screen messages. Most tests run without the game loop. The graphics test runs inside the
 * harness because it needs the game's GraphicsDevice. Culture, Config and the level are static
 * state, so the tests that change them restore them in finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Basketball;
using MelraRel.Basketball.Engine;
using MelraRel.Common;
using MelraRel.WP7.GameFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static Basketball.Tests.GameHarness;

namespace Basketball.Tests
{
    public class IsolatedStorageHelperTests
    {
        [Fact]
        public void StringsBytesAndStreamsAreSavedInFoldersMadeOnTheWay()
        {
            Assert.True(IsolatedStorageHelper.Save("LibTests/a/b/text.txt", "long text"));
            // Saving a shorter text over a longer one reads back as the short text alone, so a
            // save replaces the file rather than writing over its start.
            Assert.True(IsolatedStorageHelper.Save("LibTests/a/b/text.txt", "short"));
            Assert.Equal("short", IsolatedStorageHelper.Get<string>("LibTests/a/b/text.txt"));

            Assert.True(IsolatedStorageHelper.Save("LibTests/bytes", new byte[] { 1, 2 }));
            // Append adds to the end: 1, 2 and then 3 read back as 1, 2, 3.
            Assert.True(IsolatedStorageHelper.Save("LibTests/bytes", new byte[] { 3 }, IsolatedStorageWriteMode.Append));
            Assert.Equal(new byte[] { 1, 2, 3 }, IsolatedStorageHelper.Get<byte[]>("LibTests/bytes"));

            var stream = new MemoryStream(new byte[] { 9, 8, 7 });
            // The stream is at position 2, yet all 3 bytes are saved, so the save copies from the
            // start of the stream.
            stream.Position = 2;
            Assert.True(IsolatedStorageHelper.Save("LibTests/stream", stream));
            using (var read = IsolatedStorageHelper.Get<Stream>("LibTests/stream"))
                Assert.Equal(3, read.Length);

            // Appending to a file that does not exist returns false and does not create the file,
            // so the read that follows gives null.
            Assert.False(IsolatedStorageHelper.Save("LibTests/missing", "x", IsolatedStorageWriteMode.Append));
            Assert.Null(IsolatedStorageHelper.Get<string>("LibTests/missing"));
        }
    }

    public class BasketLeaderboardTests
    {
        static GameMode Mode(string name, Order order) => new GameMode(0, name, name, order, ScoreFormat.Time);

        static BasketGameData Data(GameMode mode, int score, long timestamp, string nickname = "P")
        {
            // AnyMain runs first so that a Main with game modes exists before an entry is built.
            AnyMain();
            return new BasketGameData { Mode = mode, Score = score, Timestamp = timestamp, Nickname = nickname };
        }

        [Fact]
        public void TenBestAreKeptInTheModesOrder()
        {
            var board = BasketLeaderboard.Current;
            var fastest = Mode("LibTests_Fastest", Order.Ascending);
            board.Clear(fastest);
            // Ten entries, 10 to 100, fill the board. In ascending order 500 is worse than all of
            // them and is dropped, and 5 is best and pushes 100 out, which leaves 5 through 90.
            for (int i = 1; i <= 10; i++) board.Save(Data(fastest, i * 10, i));
            board.Save(Data(fastest, 500, 11));
            board.Save(Data(fastest, 5, 12));
            var list = board.GetList(fastest);
            Assert.Equal(new[] { 5, 10, 20, 30, 40, 50, 60, 70, 80, 90 }, list.Select(d => d.Score));
            Assert.Equal(Enumerable.Range(1, 10), list.Select(d => d.Rank));
            Assert.Equal(5, board.GetHighest(fastest).Score);
            Assert.Equal(12, board.GetLatest(fastest).Timestamp);

            var highest = Mode("LibTests_Highest", Order.Descending);
            board.Clear(highest);
            board.Save(Data(highest, 10, 1));
            board.Save(Data(highest, 30, 2));
            Assert.Equal(30, board.GetHighest(highest).Score);
            Assert.Null(board.GetLatest(Mode("LibTests_Empty", Order.Descending)));
        }

        [Fact]
        public void UpdateFindsTheEntryByTimestampAndClearKeepsTheNickname()
        {
            var board = BasketLeaderboard.Current;
            var mode = Mode("LibTests_Update", Order.Descending);
            board.Clear(mode);
            board.Save(Data(mode, 10, 100, "Ann"));
            board.Save(Data(mode, 20, 200, "Bo"));
            // Update finds the entry by its timestamp of 100 and changes only its nickname, so the
            // list still reads 20 before 10.
            board.Update(Data(mode, 10, 100, "Cy"));
            Assert.Equal(new[] { "Bo", "Cy" }, board.GetList(mode).Select(d => d.Nickname));

            board.Clear(mode);
            Assert.Empty(board.GetList(mode));
            // The nickname survives the clear because it is kept in the leaderboard's own state
            // under a key per mode.
            Assert.Equal("Cy", new StateManager("__AELeaderBoard").Get<string>("LatestNickname_LibTests_Update"));
        }

        [Fact]
        public void ScoresAreFormattedByTheModesFormat()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the decimal point, so the expected strings do not depend
            // on the machine's culture.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                var board = BasketLeaderboard.Current;
                // 75.3 is 1 minute 15.3 seconds; 3725.5 is 1 hour 2 minutes 5.5 seconds, and only
                // this one shows an hours field.
                Assert.Equal("01:15.3", board.FormatScore(Mode("t", Order.Ascending), 75.3));
                Assert.Equal("01:02:05.5", board.FormatScore(Mode("t", Order.Ascending), 3725.5));
                // Integer format cuts the fraction: 7.9 shows as 7, not 8.
                Assert.Equal("7", board.FormatScore(new GameMode(0, "i", "i", Order.Descending, ScoreFormat.Integer), 7.9));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    public class EngineTests
    {
        [Fact]
        public void ThePerspectiveSqueezesDepthAndGoesBothWays()
        {
            PerspectiveTransform.setPerspective(480, 240, 200, 800);
            var screen = new AEVector3();
            PerspectiveTransform.fromRealToScreen(new AEVector3(240, 100, 0), screen);
            Assert.Equal(240f, screen.x, 3);
            Assert.Equal(650f, screen.y, 3);
            Assert.Equal(0.5f, PerspectiveTransform.getWidthRatio(new AEVector3(0, 200, 0)), 3);
            Assert.Equal(0.5f, PerspectiveTransform.getScaleRatio(new AEVector3(0, 200, 0)), 3);

            var real = new AEVector3();
            // Back from the screen, as the aim does it at the hoop's depth: y is the height h + z.
            PerspectiveTransform.fromRealToScreen(new AEVector3(100, 200, 30), screen);
            // The y is flipped against 800 before going back; the round trip then returns the same
            // x, y and z.
            screen.y = 800 - screen.y;
            PerspectiveTransform.fromScreenToReal(screen, real);
            Assert.Equal(100f, real.x, 2);
            Assert.Equal(200f, real.y, 2);
            Assert.Equal(30f, real.z, 2);
            PerspectiveTransform.fromRealToScreen(new AEVector3(100, 100, 30), screen);
            screen.y = 800 - screen.y;
            PerspectiveTransform.fromScreenToReal(screen, real);
            Assert.Equal(100f, real.x, 2);
            Assert.Equal(100f, real.y, 2);
            // The aim on every third level, where the hoop's h + z less z comes out above full depth.
            float backWallHeight = 0.65f, hoopHeight = 800 * backWallHeight * 0.559f;
            PerspectiveTransform.setPerspective(480, 240, (1f - backWallHeight) * 800 - 21, 800);
            PerspectiveTransform.fromScreenToReal(new AEVector3(240, PerspectiveTransform.CG + hoopHeight, hoopHeight), real);
            Assert.Equal(PerspectiveTransform.CG, real.y, 2);
        }

        [Fact]
        public void TheBallsPathIsAParabola()
        {
            // With a peak of 100 at 750, the point halfway to the peak (375) is at 100 × (1 -
            // 0.5²) = 75, 1125 mirrors it, and 1500 lands back at 0.
            Assert.Equal(75f, GravityPath.getHeight(375, 750, 100), 3);
            Assert.Equal(100f, GravityPath.getHeight(750, 750, 100));
            Assert.Equal(75f, GravityPath.getHeight(1125, 750, 100), 3);
            Assert.Equal(0f, GravityPath.getHeight(1500, 750, 100));
            Assert.Equal(666.7f, GravityPath.getHalftime(1000, 25, 100), 1);
            // 0.4 is 2 × 100 / 500.
            Assert.Equal(0.4f, GravityPath.getInitialSpeed(100, 500), 3);
        }

        [Fact]
        public void FrameRatesAreCappedAndLevelsDivisibleByThreeUseTheThreePointCourt()
        {
            int level = Config.Level;
            try
            {
                // Asking for 60 gives 30, the cap, and the period is 1000 / 30 truncated to 33.
                Assert.Equal(30, Config.setUpdateFrequency(60));
                Assert.Equal(33, Config.getUpdateFrequency());
                Assert.Equal(30, Config.descreaseUpdateFrequency());
                // With autoAdjust on, decreasing from 15 falls to 10 and stays there; 1000 / 10
                // gives the period of 100.
                Config.autoAdjust = true;
                Config.setUpdateFrequency(15);
                Assert.Equal(10, Config.descreaseUpdateFrequency());
                Assert.Equal(10, Config.descreaseUpdateFrequency());
                Assert.Equal(100, Config.getUpdateFrequency());
                Assert.Equal(15, Config.increaseUpdateFrequency());

                // Level 3 is divisible by three, so it gets a smaller hoop scale and a longer air
                // time than level 4.
                Config.Level = 3;
                Assert.Equal(0.76f, Config.HOOP_SCALE);
                Assert.Equal(1250, Config.BALL_SHOOT_AIR_TIME);
                Config.Level = 4;
                Assert.Equal(1f, Config.HOOP_SCALE);
                Assert.Equal(1000, Config.BALL_SHOOT_AIR_TIME);
            }
            finally
            {
                Config.autoAdjust = false;
                Config.setUpdateFrequency(30);
                Config.Level = level;
            }
        }
    }

    public class DialogTests
    {
        [Fact]
        public void TheMessageBoxAnswerComesOnALaterCall()
        {
            // The first call only opens the dialog and returns null. The typed 1 is the index of
            // Cancel and comes back from a second call once the guide has closed.
            Console.SetIn(new StringReader("1\n"));
            var buttons = new[] { "OK", "Cancel" };
            Assert.Null(MessageBox.ShowMessageBox("Quit", "Sure?", buttons, 0, MessageBoxIcon.None));
            Assert.True(SpinWait.SpinUntil(() => !Guide.IsVisible, 5000));
            Thread.Sleep(50);
            Assert.Equal(1, MessageBox.ShowMessageBox("Quit", "Sure?", buttons, 0, MessageBoxIcon.None));
            Assert.False(MessageBox.Showing);
        }
    }

    public class GraphicsLibraryTests
    {
        [Fact]
        public void TexturesLoadPremultipliedAndMessagesShowForTheirTimeWhereNamed()
        {
            Run(main => Script(main));

            IEnumerable Script(Main main)
            {
                // A 1×1 pixel of (200, 100, 50) at alpha 128 goes out as a PNG and comes back
                // premultiplied: 200 × 128 / 255 ≈ 100 and 100 × 128 / 255 ≈ 50, with 2 allowed
                // for rounding.
                var source = new Texture2D(main.GraphicsDevice, 1, 1);
                source.SetData(new[] { new Color(200, 100, 50, 128) });
                var png = new MemoryStream();
                source.SaveAsPng(png, 1, 1);
                png.Position = 0;
                var loaded = Helper.LoadTextureStream(main.GraphicsDevice, png);
                var pixel = new Color[1];
                loaded.GetData(pixel);
                Assert.InRange(pixel[0].R, 98, 102);
                Assert.InRange(pixel[0].G, 48, 52);
                Assert.Equal(128, pixel[0].A);
                // A load keeps nothing on the device but the target it returns.
                var resources = Field<IList>(main.GraphicsDevice, "_resources");
                int before = resources.Count;
                png.Position = 0;
                Helper.LoadTextureStream(main.GraphicsDevice, png).Dispose();
                Assert.Equal(before, resources.Count);

                var batch = new AESpriteBatch(main.GraphicsDevice);
                var message = new Message(source, 100, MessagePosition.BottomRight);
                var frame = new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(60));
                message.Draw(frame, batch, new Rectangle(0, 0, 480, 800));
                // BottomRight puts the 1×1 texture against the edges of the bounds: 480 - 1 and
                // 800 - 1.
                Assert.Equal(479f, Field<float>(message, "x"));
                Assert.Equal(799f, Field<float>(message, "y"));
                // Each draw takes the frame's 60 ms off the duration of 100, so after two draws it
                // is at -20.
                message.Draw(frame, batch, new Rectangle(0, 0, 480, 800));
                Assert.True(message.Duration <= 0);
                yield break;
            }
        }
    }
}
