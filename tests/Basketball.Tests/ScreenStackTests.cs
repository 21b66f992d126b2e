/*
 * Tests the screen manager's stack with a screen that logs its lifecycle calls. Each test first
 * empties one shared manager, then adds screens, steps frames of a fixed 33 ms and checks the
 * stack count, the focus screen, the active flags and the log. Together the tests expect these
 * rules: Navigate replaces the calling screen, Popup stacks a screen above its caller, exiting the
 * top screen reactivates the one below, and the back key closes the top screen unless the event is
 * cancelled or focus moves elsewhere.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.Input;
using MelraRel.Android.GameFramework.UI;
using Xunit;

namespace Basketball.Tests
{
    public class ScreenStackTests
    {
        class TestScreen : GameScreen
        {
            /// <summary>
            /// Records each lifecycle hook in call order, so a test can check which hooks ran;
            /// Navigate, for example, is expected to leave "load" then "unload" on the caller.
            /// </summary>
            public readonly List<string> Log = new List<string>();
            protected override void LoadContent() => Log.Add("load");
            public override void UnloadContent() => Log.Add("unload");
            public override void Update(TimeSpan elapsedTime, TimeSpan totalTime) => Log.Add("update");
        }

        /// <summary>
        /// All tests share one manager, so each test must call Fresh first, or screens left by an
        /// earlier test would change the counts it checks.
        /// </summary>
        static readonly ScreenManager screens = new ScreenManager(new AEGame());

        static ScreenManager Fresh()
        {
            while (screens.Count > 0) screens.FocusScreen.ExitScreen();
            return screens;
        }

        /// <summary>
        /// Runs one frame with new input, a 33 ms elapsed time and zero total time; back simulates
        /// a press of the back key.
        /// </summary>
        static void Frame(bool back = false) => screens.Update(new InputState(), back, TimeSpan.FromMilliseconds(33), TimeSpan.Zero);

        [Fact]
        public void NavigateReplacesTheCallerAndPopupStaysOverIt()
        {
            var stack = Fresh();
            var first = new TestScreen();
            var second = new TestScreen { Name = "second" };
            var popup = new TestScreen();
            stack.AddScreen(first);
            first.Navigate(second);
            Assert.Equal(new[] { "load", "unload" }, first.Log);
            Assert.Same(second, stack.FocusScreen);
            Assert.Equal(1, stack.Count);

            second.Popup(popup);
            // The screen under the popup becomes inactive but is still expected to receive update.
            Frame();
            Assert.Equal(2, stack.Count);
            Assert.False(second.IsActive);
            Assert.True(popup.IsActive);
            Assert.Contains("update", second.Log);
            Assert.Same(second, stack.GetScreen("second"));
            // The popup has no Name set, yet the test expects GetScreen to find it by its class
            // name.
            Assert.Same(popup, stack.GetScreen("TestScreen"));
        }

        [Fact]
        public void ExitingTheTopScreenMakesTheOneBelowActiveAgain()
        {
            var stack = Fresh();
            var below = new TestScreen();
            var top = new TestScreen();
            var states = new List<ScreenState>();
            stack.AddScreen(below);
            below.StateChanged += (s, e) => states.Add(e.CurrentState);
            below.Popup(top);
            top.ExitScreen();
            // below becomes Inactive when top is pushed, then Active again when top exits.
            Assert.Equal(new[] { ScreenState.Inactive, ScreenState.Active }, states);
            Assert.True(below.IsActive);
            Assert.Contains("unload", top.Log);
        }

        [Fact]
        public void BackClosesTheTopScreenUnlessCancelledOrMovedOn()
        {
            var stack = Fresh();
            var menu = new TestScreen();
            var dialog = new TestScreen();
            stack.AddScreen(menu);
            menu.Popup(dialog);
            Frame(back: true);
            Assert.Same(menu, stack.FocusScreen);

            // With the dialog closed, menu is the only screen; the cancelled back press must leave
            // it in place.
            menu.BackKeyPressed += (s, e) => ((CancelEventArgs)e).Cancel = true;
            Frame(back: true);
            Assert.Same(menu, stack.FocusScreen);

            var play = new TestScreen();
            var pause = new TestScreen();
            menu.Navigate(play);
            // The handler pushes pause during the back press, so play is expected to stay and the
            // stack to hold two screens.
            play.BackKeyPressed += (s, e) => play.Popup(pause);
            Frame(back: true);
            Assert.Same(pause, stack.FocusScreen);
            Assert.Equal(2, stack.Count);
        }
    }
}
