/*
 * Runs the screen stack on the framework's game loop. Each Update reads touches once, turns the
 * Back button or Escape into a press that lasts one frame, and passes both to ScreenManager, which
 * sends them to the top screen. Each Draw lets every screen draw through one shared AESpriteBatch.
 * The static ScreenMatrix, built from min, is shared state: the sprite batch scales drawing by it,
 * and screens invert it to map touches back to design coordinates.
 */
using System;
using MelraRel.Android.GameFramework.Input;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MelraRel.Android.GameFramework
{
    /// <summary>
    /// The game base: a 480x800 portrait screen scaled to the back buffer, a stack of screens, the
    /// named background content groups and the game modes.
    /// </summary>
    public class AEGame : Game
    {
        /// <summary>Scale from the 480x800 design screen to the back buffer.</summary>
        public static float min = 1f;
        public static Vector2 ScreenSize = new Vector2(480, 800);
        public static Matrix ScreenMatrix = Matrix.Identity;

        /// <summary>
        /// Holds the most recently constructed game, so controls and screens can reach it and its
        /// DefaultFont without a reference.
        /// </summary>
        internal static AEGame Instance { get; private set; }

        private readonly InputState input = new InputState();
        private AESpriteBatch spriteBatch;
        private bool backWasDown;

        public GraphicsDeviceManager Graphics { get; }
        public ScreenManager Screens { get; }
        public BackgroundContentManager BackgroundContent { get; }
        public SpriteFont DefaultFont { get; set; }
        public GameMode[] GameModes { get; set; }
        public GameMode CurrentGameMode { get; set; }
        public bool IsFullScreen { get; set; }
        public bool UpdateCheck { get; set; }

        public AEGame()
        {
            Instance = this;
            Graphics = new GraphicsDeviceManager(this);
            Screens = new ScreenManager(this);
            BackgroundContent = new BackgroundContentManager(Services);
        }

        public void changeGraphicsSize(DisplayOrientation orientation)
        {
            Graphics.PreferredBackBufferWidth = (int)ScreenSize.X;
            Graphics.PreferredBackBufferHeight = (int)ScreenSize.Y;
            // The smaller of the two ratios keeps the whole design screen inside the buffer. The
            // buffer was just set to ScreenSize, so both ratios are 1 here and ScreenMatrix
            // becomes the identity.
            min = Math.Min(Graphics.PreferredBackBufferWidth / ScreenSize.X, Graphics.PreferredBackBufferHeight / ScreenSize.Y);
            ScreenMatrix = Matrix.CreateScale(min);
        }

        protected override void Initialize()
        {
            // Created before base.Initialize, so the batch exists before any screen loads or
            // draws.
            spriteBatch = new AESpriteBatch(GraphicsDevice);
            base.Initialize();
        }

        protected override void Update(GameTime gameTime)
        {
            input.Update();
            // Android's Back key arrives as the GamePad's Back button; on a desktop, Escape.
            bool backDown = GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed
                || Keyboard.GetState().IsKeyDown(Keys.Escape);
            // Only the frame where the button goes from up to down counts, so holding Back closes
            // one screen, not one per frame.
            bool back = backDown && !backWasDown;
            backWasDown = backDown;
            Screens.Update(input, back, gameTime.ElapsedGameTime, gameTime.TotalGameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            Screens.Draw(spriteBatch, gameTime.ElapsedGameTime, gameTime.TotalGameTime);
            base.Draw(gameTime);
        }

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // Forwards to the EventArgs overload, which is the hook subclasses override to act on
            // exit.
            OnExiting(sender, (EventArgs)args);
            base.OnExiting(sender, args);
        }

        protected virtual void OnExiting(object sender, EventArgs args) { }
    }
}
