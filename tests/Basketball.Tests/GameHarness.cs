using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Basketball;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Basketball.Tests
{
    /// <summary>
    /// Starts the app as the host does and runs a script on the game thread, one step a frame, until
    /// the script ends; then the game exits. A touch is put on MonoGame's touch panel as a finger does.
    /// </summary>
    public static class GameHarness
    {
        const int MaxFrames = 30 * 60;

        // The rating prompt pops up over the menu on the fifth start: it counts as answered, unless a
        // test forgets it.
        static GameHarness() => StateManager.Shared.Set("isRating", true);

        // Kept: MonoGame's finalizer of a Game clears state the running games use.
        static Main idle;

        /// <summary>A Main with its game modes, for the classes that read them, without running it.</summary>
        public static Main AnyMain()
        {
            var main = Main.Current ?? (idle = new Main());
            main.GameModes ??= new[]
            {
                new GameMode(0, "Basketball_Score_Android", "Classic", Order.Descending, ScoreFormat.NoFormating),
                new GameMode(1, "Basketball_50_Android", "Challenge50", Order.Ascending, ScoreFormat.UseStopwatch),
                new GameMode(2, "Basketball_100_Android", "Challenge100", Order.Ascending, ScoreFormat.UseStopwatch),
            };
            return main;
        }

        public static void ForgetRatingPrompt() => StateManager.Shared.Remove("isRating");

        public static void Run(Func<Main, IEnumerable> script)
        {
            Exception error = null;
            IEnumerator steps = null;
            int frames = 0;
            ActivityDriver.Frame = game =>
            {
                try
                {
                    steps ??= script((Main)game).GetEnumerator();
                    if (!steps.MoveNext()) game.Exit();
                    else if (++frames > MaxFrames) throw new TimeoutException("the script did not end in " + MaxFrames + " frames");
                }
                catch (Exception e)
                {
                    error = e;
                    game.Exit();
                }
            };
            try
            {
                ActivityDriver.Start(typeof(BasketballActivity));
            }
            finally
            {
                ActivityDriver.Frame = null;
            }
            if (error != null) throw new Exception("script failed", error);
        }

        /// <summary>Frames until the condition holds.</summary>
        public static IEnumerable Until(Func<bool> condition)
        {
            while (!condition()) yield return null;
        }

        public static IEnumerable Frames(int count)
        {
            for (int i = 0; i < count; i++) yield return null;
        }

        public static IEnumerable UntilFocus<T>(Main main) where T : GameScreen => Until(() => main.Screens.FocusScreen is T);

        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        public static void Touch(TouchLocationState state, float x, float y) => addEvent.Invoke(null, new object[] { 7, state, new Vector2(x, y) });

        /// <summary>A key (Escape is Android's Back, Home its Home) held for a few frames.</summary>
        public static IEnumerable PressKey(Keys key)
        {
            var keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Add(key);
            yield return null;
            yield return null;
            keys.Remove(key);
            yield return null;
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>From the main menu through Play and the mode card at (x, y) to the game in play.</summary>
        public static IEnumerable StartPlaying(float x, float y)
        {
            foreach (var _ in Until(() => Main.Current.Screens.FocusScreen is MainMenuScreen)) yield return _;
            foreach (var _ in Tap(240, 510)) yield return _;
            foreach (var _ in Tap(x, y)) yield return _;
            foreach (var _ in Until(() => Main.Current.Screens.FocusScreen is GameplayScreen)) yield return _;
        }

        /// <summary>A finger down on (x, y) and up again a few frames later.</summary>
        public static IEnumerable Tap(float x, float y)
        {
            Touch(TouchLocationState.Pressed, x, y);
            yield return null;
            yield return null;
            Touch(TouchLocationState.Released, x, y);
            yield return null;
            yield return null;
        }
    }
}
