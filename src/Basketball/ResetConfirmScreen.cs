/*
 * Confirms a high-score reset in a portrait dialog that holds the high-score screen passed to its
 * constructor. Releasing OK closes the dialog and then calls Reset on that screen; cancel and the
 * back key only close it. The buttons show highlighted textures on press, without a sound, and act
 * on release. LoadContent moves the ad to position 0. UnloadContent moves the ad back to a
 * position scaled by AEGame.min and then unloads the screen's own ContentManager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework;
using Android.Content;
using MelraRel.Android.GameFramework.UI.Control;
using System.ComponentModel;
using Basketball;

namespace MelraRel.Basketball
{
    public class ResetConfirmScreen : GameScreen
    {
        private Button okMenuEntry;
        private Button cancelMenuEntry;

        /// <summary>
        /// The screen whose Reset runs when OK is released; it comes from the constructor and must
        /// be non-null for that path.
        /// </summary>
        private BasketballHighScoreScreen highScoreScreen;
        private ContentManager contentManager;

        public ResetConfirmScreen(BasketballHighScoreScreen highScoreScreen)
        {
            Orientation = DisplayOrientation.Portrait;
            this.highScoreScreen = highScoreScreen;
        }
        protected override void LoadContent()
        {
            contentManager = new ContentManager(Main.Current.Services, "Content");

            this.BackKeyPressed += new EventHandler<CancelEventArgs>(Screen_BackKeyPressed);

            Layer backgroundLayer = CreateLayer();
            backgroundLayer.ZIndex = 1;
            Layer MenuLayer = CreateLayer();
            MenuLayer.ZIndex = 2;

            // The background art uses the current mode's theme; the buttons use the Classic art.
            backgroundLayer.AddChild(new Background
            {
                Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_reset, Config.CurrentMode))
            });

            Texture2D okMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_score_btn_ok, "Classic"));
            okMenuEntry = new Button();
            okMenuEntry.Background = okMenuEntryNormalTexture;
            okMenuEntry.Position = new Vector2(52, 470);
            okMenuEntry.Pressed += new EventHandler<TouchEventArgs>(OkMenuEntrySelected);
            okMenuEntry.Released += new EventHandler<TouchEventArgs>(okMenuEntry_Released);
            MenuLayer.AddChild(okMenuEntry);

            Texture2D cancelMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_score_btn_cancle, "Classic"));
            cancelMenuEntry = new Button();
            cancelMenuEntry.Background = cancelMenuEntryNormalTexture;
            cancelMenuEntry.Position = new Vector2(272, 470);
            cancelMenuEntry.Pressed += new EventHandler<TouchEventArgs>(CancelMenuEntrySelected);
            cancelMenuEntry.Released += new EventHandler<TouchEventArgs>(cancelMenuEntry_Released);
            MenuLayer.AddChild(cancelMenuEntry);
            // The ad stays at position 0 while the dialog is shown; UnloadContent moves it back.
            BasketballActivity.setAdPosition(0);
            base.LoadContent();
        }
        private void cancelMenuEntry_Released(object sender, TouchEventArgs e)
        {
            ExitScreen();
        }
        private void okMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // Exit is requested first, and the scores are reset on the high-score screen after
            // that.
            base.ExitScreen();
            highScoreScreen.Reset();
        }
        private void OkMenuEntrySelected(object sender, TouchEventArgs e)
        {
            // Only the texture changes on press here; no click sound is played.
            Texture2D okMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_score_btn_okOn, "Classic"));
            okMenuEntry.Background = okMenuEntryOnTexture;
        }
        private void CancelMenuEntrySelected(object sender, TouchEventArgs e)
        {
            Texture2D cancelMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_score_btn_cancleOn, "Classic"));
            cancelMenuEntry.Background = cancelMenuEntryOnTexture;
        }
        private void Screen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            ExitScreen();
        }
        public override void UnloadContent()
        {
            // The ad position is 82 scaled by AEGame.min and rounded up: 82 × 1.5 = 123 stays 123,
            // and 82 × 0.9 = 73.8 becomes 74.
            BasketballActivity.setAdPosition((int)System.Math.Ceiling(82 * MelraRel.Android.GameFramework.AEGame.min));
            contentManager.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// Update is empty and does not call base.Update, so no base per-frame update runs for this
        /// screen.
        /// </summary>
        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
        }
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Draw(spriteBatch, elapsedTime, totalTime);
        }
    }
}
