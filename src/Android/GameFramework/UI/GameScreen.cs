/*
 * A screen is a set of layers, created in LoadContent and driven by the ScreenManager. While on
 * the stack, it is updated and drawn every frame, layers by ascending ZIndex. While on top, it
 * also gets the touches, mapped back to the 480x800 design screen and handed to layers from the
 * highest ZIndex down. Navigate, Popup and ExitScreen change the stack through the manager, which
 * raises StateChanged as focus moves; content groups go through the game's
 * BackgroundContentManager, so screens share them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using MelraRel.Android.GameFramework.Input;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.WP7.GameFramework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace MelraRel.Android.GameFramework.UI
{
    public enum ScreenState { Active, Inactive }

    public class ScreenStateChangedEventArgs : EventArgs
    {
        public ScreenStateChangedEventArgs(ScreenState currentState)
        {
            CurrentState = currentState;
        }

        public ScreenState CurrentState { get; }
    }

    /// <summary>A screen on the stack: layers of controls and sprites, drawn in ZIndex order.</summary>
    public class GameScreen
    {
        private readonly List<Layer> layers = new List<Layer>();
        private GestureType enabledGestures;
        private string name;

        public event EventHandler<CancelEventArgs> BackKeyPressed;
        public event EventHandler<ScreenStateChangedEventArgs> StateChanged;

        public string Name
        {
            // A screen with no set name goes by its type name, which is what
            // ScreenManager.GetScreen matches.
            get => name ?? GetType().Name;
            set => name = value;
        }

        public DisplayOrientation Orientation { get; set; }

        /// <summary>When set, Moved touches don't reach this screen's controls.</summary>
        public bool MovedDetectionDisabled { get; set; }

        public GestureType EnabledGestures
        {
            get => enabledGestures;
            set
            {
                // The value reaches the touch panel now only while the screen is on top; otherwise
                // ScreenManager applies it when the screen becomes the focus.
                enabledGestures = value;
                if (IsActive)
                    TouchPanel.EnabledGestures = value;
            }
        }

        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// Before the screen joins a manager, this falls back to the last constructed game.
        /// </summary>
        public AEGame Context => ScreenManager?.Game ?? AEGame.Instance;

        public bool IsActive => ScreenManager != null && ScreenManager.FocusScreen == this;

        public Layer CreateLayer()
        {
            var layer = new Layer();
            layers.Add(layer);
            return layer;
        }

        internal void Load() => LoadContent();

        protected virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // OrderBy is stable, so layers with equal ZIndex keep their creation order. The array
            // snapshot lets children add or remove layers during the loop.
            foreach (var layer in layers.OrderBy(l => l.ZIndex).ToArray())
                layer.Update(elapsedTime, totalTime);
        }

        public virtual void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            foreach (var layer in layers.OrderBy(l => l.ZIndex).ToArray())
                layer.Draw(spriteBatch, elapsedTime, totalTime);
        }

        /// <summary>Hands this frame's touches to the controls, top layer first.</summary>
        public virtual bool HandleInput(InputState input)
        {
            // Touches arrive in back buffer pixels; with a scale of 2, a touch at (200,400)
            // becomes (100,200) on the design screen.
            var inverse = Matrix.Invert(AEGame.ScreenMatrix);
            foreach (var touch in input.TouchState)
            {
                InputType type;
                // Touches in any other state are skipped, and Moved touches are skipped too when
                // MovedDetectionDisabled is set.
                if (touch.State == TouchLocationState.Pressed) type = InputType.Pressed;
                else if (touch.State == TouchLocationState.Released) type = InputType.Released;
                else if (touch.State == TouchLocationState.Moved && !MovedDetectionDisabled) type = InputType.Moved;
                else continue;
                var position = Vector2.Transform(touch.Position, inverse);
                foreach (var layer in layers.OrderByDescending(l => l.ZIndex).ToArray())
                {
                    // The first layer that takes the touch keeps it from reaching lower layers.
                    if (layer.HandleInput(position, type, touch.Id))
                        break;
                }
            }
            return false;
        }

        internal void OnBackKeyPressed(CancelEventArgs e) => BackKeyPressed?.Invoke(this, e);

        internal void OnStateChanged(ScreenState state) => StateChanged?.Invoke(this, new ScreenStateChangedEventArgs(state));

        /// <summary>Replaces this screen with the given one.</summary>
        public void Navigate(GameScreen screen)
        {
            var manager = ScreenManager;
            // Removing first makes the screen below the top for a moment: with stack A, B, calling
            // B.Navigate(C) raises Active on A, then Inactive on A and Active on C.
            manager.RemoveScreen(this);
            manager.AddScreen(screen);
        }

        /// <summary>Opens the address with the system (store, web page).</summary>
        public void Navigate(string uri) => Game.Activity.StartActivity(Intent.ParseUri(uri, IntentUriType.None));

        /// <summary>Puts the given screen on top; this one stays below it.</summary>
        public void Popup(GameScreen screen) => ScreenManager.AddScreen(screen);

        /// <summary>
        /// Does nothing for a screen that never joined a manager.
        /// </summary>
        public void ExitScreen() => ScreenManager?.RemoveScreen(this);

        public void LoadSync<T>(string group, string key, string assetName) => Context.BackgroundContent.Load<T>(group, key, assetName);

        public T Get<T>(string group, string key) => Context.BackgroundContent.Get<T>(group, key);
    }
}
