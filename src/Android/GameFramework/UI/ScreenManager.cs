/*
 * Keeps the screens in a list whose last entry is the focus. AddScreen and RemoveScreen load or
 * unload a screen and then call FocusChanged. FocusChanged compares the top with the remembered
 * focus and, only when it has moved, raises StateChanged and resets the touch panel's gestures.
 * Each Update gives input and Back to the top screen first, then updates every screen still on the
 * stack.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelraRel.Android.GameFramework.Input;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace MelraRel.Android.GameFramework.UI
{
    /// <summary>
    /// The stack of screens. Every screen updates and draws, bottom first; only the top one is active:
    /// it gets the touches and the Back key.
    /// </summary>
    public class ScreenManager
    {
        private readonly List<GameScreen> screens = new List<GameScreen>();
        private GameScreen focus;

        public ScreenManager(AEGame game)
        {
            Game = game;
        }

        public AEGame Game { get; }

        public int Count => screens.Count;

        public GameScreen FocusScreen => screens.Count > 0 ? screens[screens.Count - 1] : null;

        public GameScreen GetScreen(string name) => screens.FirstOrDefault(s => s.Name == name);

        public void AddScreen(GameScreen screen)
        {
            // The manager is set before Load so that LoadContent can already reach Context;
            // loading runs before the Active event.
            screen.ScreenManager = this;
            screens.Add(screen);
            screen.Load();
            FocusChanged();
        }

        public void RemoveScreen(GameScreen screen)
        {
            // Removing a screen that isn't on the stack does nothing and unloads nothing.
            if (!screens.Remove(screen))
                return;
            screen.UnloadContent();
            FocusChanged();
        }

        private void FocusChanged()
        {
            var top = FocusScreen;
            if (top == focus)
                return;
            var previous = focus;
            focus = top;
            // A screen that has just left the stack gets no Inactive event, only its unload.
            if (previous != null && screens.Contains(previous))
                previous.OnStateChanged(ScreenState.Inactive);
            if (top != null)
            {
                TouchPanel.EnabledGestures = top.EnabledGestures;
                top.OnStateChanged(ScreenState.Active);
            }
        }

        internal void Update(InputState input, bool backPressed, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            var top = FocusScreen;
            if (top != null)
            {
                top.HandleInput(input);
                // Handling input may already have navigated away; in that case Back isn't sent to
                // the old top.
                if (backPressed && FocusScreen == top)
                {
                    var e = new CancelEventArgs();
                    top.OnBackKeyPressed(e);
                    // Back closes the screen unless a handler cancelled it or moved on already.
                    if (!e.Cancel && FocusScreen == top)
                        top.ExitScreen();
                }
            }
            foreach (var screen in screens.ToArray())
            {
                // Screens removed earlier in this loop are skipped; screens added during it wait
                // for the next frame.
                if (screens.Contains(screen))
                    screen.Update(elapsedTime, totalTime);
            }
        }

        internal void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            foreach (var screen in screens.ToArray())
                screen.Draw(spriteBatch, elapsedTime, totalTime);
        }
    }
}
