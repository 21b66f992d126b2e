/*
 * Shows a portrait mode-selection screen with four image buttons in a two-by-two grid over a
 * background. Pressing a button swaps in its highlighted texture and sets that button's tap flag.
 * Releasing it after a press plays a click, writes the chosen mode into Config.CurrentMode and
 * Main.Current.variableBank.ModeNo, and navigates to a new GameplayScreen. LoadContent must run
 * before any handler fires, because it creates the screen-owned ContentManager that the press
 * handlers load from. The back key leads to MainMenuScreen, and UnloadContent detaches that
 * handler and releases every asset the screen loaded.
 */
using System;
using System.Linq;

using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework.UI.Control;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Basketball;

namespace MelraRel.Basketball
{
    public class ModeScreen : GameScreen
    {
        public const float Friction = 0.9f;
        public const float BounceMagnitude = 0.5f;
        private Texture2D mode1;
        private Button modeMenuEntry1;
        /// <summary>
        /// Set only by Mode1Selected; Mode1Released acts only when it is true, so a release with no
        /// press recorded on this button does nothing.
        /// </summary>
        private bool isMode1Tap;

        private Texture2D mode2;
        private Button modeMenuEntry2;
        
        private Texture2D mode3;
        private Button modeMenuEntry3;

        private Texture2D mode4;
        private Button modeMenuEntry4;

        private Vector2 Velocity = Vector2.Zero;

        /// <summary>
        /// Same press-then-release gating for buttons 2 to 4, each set by its own Selected handler.
        /// </summary>
        private bool isMode2Tap;
        private bool isMode3Tap;
        private bool isMode4Tap;

        /// <summary>
        /// Rooted at "Content" and created per screen, so Unload in UnloadContent frees this
        /// screen's textures and sound, including the highlighted textures loaded on press.
        /// </summary>
        private ContentManager contentManager;

        private SoundEffect HitWall;
        private SoundEffectInstance HitWallEffect;

        private Button recommendMenuEntry;
        private Texture2D gameImage;

        /// <summary>
        /// Locks the screen to portrait and enables only the tap gesture.
        /// </summary>
        public ModeScreen()
        {
            Orientation = DisplayOrientation.PortraitUp;
            EnabledGestures = GestureType.Tap;
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        protected override void LoadContent()
        {
            contentManager = new ContentManager(Main.Current.Services, "Content");
            BackKeyPressed += new EventHandler<System.ComponentModel.CancelEventArgs>(Screen_BackKeyPressed);
            // Places the ad at the bottom, using the back-buffer height as the offset.
            BasketballActivity.setAdPositionBottom(Context.Graphics.PreferredBackBufferHeight);
            Main.Current.restore = false;
            Layer backgroundLayer = CreateLayer();
            // Layers are created with ZIndex 1 and 2 so the foreground buttons draw over the
            // background.
            backgroundLayer.ZIndex = 1;
            Layer foregroundLayer = CreateLayer();
            foregroundLayer.ZIndex = 2;

            // Backgroundimage
            backgroundLayer.AddChild(new Background { Image = contentManager.Load<Texture2D>(Resources.T_bg) });
            
            // Buttons
            mode1 = contentManager.Load<Texture2D>(Resources.T_mark_common);
            modeMenuEntry1 = new Button();
            modeMenuEntry1.Background = mode1;
            // Grid layout: columns at x 83 and 276, rows at y 379 and 569; buttons 1 and 2 sit on
            // the top row, 3 and 4 on the bottom.
            modeMenuEntry1.Position = new Vector2(83, 379);
            // Pressed only highlights the button and arms its flag; the Released handler does the
            // selection.
            modeMenuEntry1.Pressed += new EventHandler<TouchEventArgs>(Mode1Selected);
            modeMenuEntry1.Released += new EventHandler<TouchEventArgs>(Mode1Released);
            foregroundLayer.AddChild(modeMenuEntry1);

            mode2 = contentManager.Load<Texture2D>(Resources.T_mark_lining);            
            modeMenuEntry2 = new Button();            
            modeMenuEntry2.Background = mode2;
            modeMenuEntry2.Position = new Vector2(276, 379);
            modeMenuEntry2.Pressed += new EventHandler<TouchEventArgs>(Mode2Selected);
            modeMenuEntry2.Released += new EventHandler<TouchEventArgs>(Mode2Released);
            foregroundLayer.AddChild(modeMenuEntry2);

            mode3 = contentManager.Load<Texture2D>(Resources.T_mark_50basket);
            modeMenuEntry3 = new Button();
            modeMenuEntry3.Background = mode3;
            modeMenuEntry3.Position = new Vector2(83, 569);
            modeMenuEntry3.Pressed += new EventHandler<TouchEventArgs>(Mode3Selected);
            modeMenuEntry3.Released += new EventHandler<TouchEventArgs>(Mode3Released);
            foregroundLayer.AddChild(modeMenuEntry3);

            mode4 = contentManager.Load<Texture2D>(Resources.T_mark_100basket);
            modeMenuEntry4 = new Button();
            modeMenuEntry4.Background = mode4;
            modeMenuEntry4.Position = new Vector2(276, 569);
            modeMenuEntry4.Pressed += new EventHandler<TouchEventArgs>(Mode4Selected);
            modeMenuEntry4.Released += new EventHandler<TouchEventArgs>(Mode4Released);
            foregroundLayer.AddChild(modeMenuEntry4);

            gameImage = contentManager.Load<Texture2D>(Resources.T_btn_recommand);

            HitWall = contentManager.Load<SoundEffect>(Resources.A_button_click);
            HitWallEffect = HitWall.CreateInstance();
            HitWallEffect.Apply3D(new AudioListener(), new AudioEmitter());

            base.LoadContent();
        }        

        public override void UnloadContent()
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in LoadContent.
            BackKeyPressed -= new EventHandler<System.ComponentModel.CancelEventArgs>(Screen_BackKeyPressed);
            contentManager.Unload();
            base.UnloadContent();
        }

        private void Mode1Released(object sender, TouchEventArgs e)
        {   
            if (isMode1Tap == true)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                // Mode 1 uses the "Classic" look with MODE_CLASSIC_NO.
                Config.CurrentMode = "Classic";
                Main.Current.variableBank.ModeNo = Config.MODE_CLASSIC_NO;
                Navigate(new GameplayScreen());
            }            
        }
        private void Mode2Released(object sender, TouchEventArgs e)
        {
            if (isMode2Tap == true)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                // Mode 2 shares MODE_CLASSIC_NO with mode 1. Only CurrentMode ("Lining") tells
                // them apart, so code keyed on CurrentMode, such as the pause background name, is
                // what changes.
                Main.Current.variableBank.ModeNo = Config.MODE_CLASSIC_NO;
                Config.CurrentMode = "Lining";
                Navigate(new GameplayScreen());
            }
        }
        private void Mode3Released(object sender, TouchEventArgs e)
        {
            if (isMode3Tap == true)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                // Mode 3 keeps the "Classic" look but selects MODE_GOAL50_NO; mode 4 does the same
                // with MODE_GOAL100_NO.
                Main.Current.variableBank.ModeNo = Config.MODE_GOAL50_NO;
                Config.CurrentMode = "Classic";
                Navigate(new GameplayScreen());
            }
        }
        private void Mode4Released(object sender, TouchEventArgs e)
        {
            if (isMode4Tap == true)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                Main.Current.variableBank.ModeNo = Config.MODE_GOAL100_NO;
                Config.CurrentMode = "Classic";
                Navigate(new GameplayScreen());
            }
        }

        private void Mode1Selected(object sender, TouchEventArgs e)
        {
            // ContentManager caches by asset name, so repeated presses return the same highlighted
            // texture instead of reloading it.
            modeMenuEntry1.Background = contentManager.Load<Texture2D>(Resources.T_mark_common_on);
            isMode1Tap = true;
        }
        
        private void Mode2Selected(object sender, TouchEventArgs e)
        {
            modeMenuEntry2.Background = contentManager.Load<Texture2D>(Resources.T_mark_lining_on);
            isMode2Tap = true;
        }
        private void Mode3Selected(object sender, TouchEventArgs e)
        {
            modeMenuEntry3.Background = contentManager.Load<Texture2D>(Resources.T_mark_50basket_on);
            isMode3Tap = true;
        }
        private void Mode4Selected(object sender, TouchEventArgs e)
        {
            modeMenuEntry4.Background = contentManager.Load<Texture2D>(Resources.T_mark_100basket_on);
            isMode4Tap = true;
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {            
            // Adds nothing; the base class updates the layers and their buttons.
            base.Update(elapsedTime, totalTime);
        }

        /// <summary>
        /// Draws the game from background to foreground.
        /// </summary>
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // Drawing comes from the base class, which renders the layers in ZIndex order.
            base.Draw(spriteBatch, elapsedTime, totalTime);
        }

        private void Screen_BackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The back key leaves mode selection for the main menu.
            Navigate(new MainMenuScreen());
        }
        
    }
}
