// Stand-in for MonoGame's Android-only API (AndroidGameActivity, Game.Activity,
// DisplayOrientation.PortraitUp, TouchPanel.ReleaseAllTouches) on DesktopGL, and for the phone's
// touchscreen and Home button: the left mouse button is one finger on MonoGame's TouchPanel, and the
// Home key leaves the app as Android does (the game is deactivated, its loop ends, and the
// ActivityDriver pauses and resumes the activity). A game that ends by Exit is deactivated too, as
// Android pauses an app that is left. MonoGame keeps the calls this needs internal, so
// they are reached by reflection.
using System;
using System.Reflection;
using Android.App;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Activity { }

    public static class AndroidGameExtensions
    {
        static Activity activity;

        extension(Game)
        {
            public static Activity Activity { get => activity; set => activity = value; }
        }

        extension(DisplayOrientation)
        {
            public static DisplayOrientation PortraitUp => DisplayOrientation.Portrait;
        }

        extension(TouchPanel)
        {
            public static void ReleaseAllTouches() => HostInput.ReleaseAllTouches();
        }
    }

    /// <summary>Feeds the running game the host's input once a frame.</summary>
    internal class HostInput : GameComponent
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", Hidden, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);
        static bool fingerDown, ignoreUntilUp, homeDown;
        static Vector2 lastPosition;

        HostInput(Game game) : base(game) { }

        // Ended games are kept: MonoGame's finalizer of a Game clears state the next game uses.
        static readonly System.Collections.Generic.List<Game> games = new System.Collections.Generic.List<Game>();

        internal static void Attach()
        {
            var game = (Game)typeof(Game).GetProperty("Instance", Hidden).GetValue(null);
            games.Add(game);
            game.Components.Add(new HostInput(game));
            // Of the type Main already subscribes with: delegates of two types can't be combined.
            game.Exiting += new EventHandler<EventArgs>((s, e) => Deactivate(game));
            // The phone's screen is a 480x800 window here: a full-screen mode switch fails under Xvfb.
            var graphics = (GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager));
            graphics.IsFullScreen = false;
            // This device's GL (Mesa under Xvfb) has no multisampled visuals: asking for them fails.
            graphics.PreparingDeviceSettings += (s, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 0;
        }

        internal static void ReleaseAllTouches()
        {
            var window = typeof(TouchPanel).GetField("PrimaryWindow", Hidden).GetValue(null);
            var state = typeof(GameWindow).GetField("TouchPanelState", Hidden).GetValue(window);
            state.GetType().GetMethod("ReleaseAllTouches", Hidden).Invoke(state, null);
            if (fingerDown) ignoreUntilUp = true;
            fingerDown = false;
        }

        public override void Update(GameTime gameTime)
        {
            var mouse = Mouse.GetState();
            var position = new Vector2(mouse.X, mouse.Y);
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (!down) ignoreUntilUp = false;
            if (!ignoreUntilUp)
            {
                if (down && !fingerDown) Touch(TouchLocationState.Pressed, position);
                else if (down && position != lastPosition) Touch(TouchLocationState.Moved, position);
                else if (!down && fingerDown) Touch(TouchLocationState.Released, position);
                fingerDown = down;
            }
            lastPosition = position;

            bool home = Keyboard.GetState().IsKeyDown(Keys.Home);
            if (home && !homeDown) LeaveByHome();
            homeDown = home;
            ActivityDriver.Frame?.Invoke(Game);
        }

        static void Touch(TouchLocationState state, Vector2 position) => addEvent.Invoke(null, new object[] { 1, state, position });

        /// <summary>Android's Home: the game is deactivated through MonoGame's own path, then its loop ends.</summary>
        internal void LeaveByHome()
        {
            Deactivate(Game);
            ActivityDriver.LeftByHome = true;
            Game.Exit();
        }

        /// <summary>Through MonoGame's own path: Deactivated is raised only if the game was still active.</summary>
        static void Deactivate(Game game)
        {
            var platform = typeof(Game).GetField("Platform", Hidden).GetValue(game);
            platform.GetType().GetProperty("IsActive", Hidden).SetValue(platform, false);
        }
    }
}
