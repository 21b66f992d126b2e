/*
 * Asks the player to rate the game in a portrait dialog with OK and cancel buttons. LoadContent
 * builds the background, themed by Config.CurrentMode, and two buttons. Their Pressed handlers
 * play a click and show the highlighted texture, and their Released handlers act. Cancel only
 * closes the screen; OK closes it and then navigates to the game's store page. All textures come
 * from a screen-owned ContentManager that UnloadContent unloads.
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
using Basketball;

namespace MelraRel.Basketball
{
    public class RatingConfirmScreen : GameScreen
    {
        private Button okMenuEntry;
        private Button cancelMenuEntry;
        private ContentManager contentManager;

        public RatingConfirmScreen()
        {
            Orientation = DisplayOrientation.Portrait;
        }

        protected override void LoadContent()
        {
            // A private manager, so unloading it in UnloadContent frees only this screen's
            // textures.
            contentManager = new ContentManager(Main.Current.Services, "Content");

            Layer backgroundLayer = CreateLayer();
            backgroundLayer.ZIndex = 1;
            Layer MenuLayer = CreateLayer();
            MenuLayer.ZIndex = 2;

            // The background follows the current mode's theme, while both buttons always use the
            // Classic art.
            backgroundLayer.AddChild(new Background
            {
                Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_rate, Config.CurrentMode))
            });

            Texture2D okMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_ok, "Classic"));
            okMenuEntry = new Button();
            okMenuEntry.Background = okMenuEntryNormalTexture;
            // OK sits on the right at x = 268 and cancel on the left at x = 47, both on the row at
            // y = 454.
            okMenuEntry.Position = new Vector2(268, 454);
            okMenuEntry.Pressed += new EventHandler<TouchEventArgs>(OkMenuEntrySelected);
            okMenuEntry.Released += new EventHandler<TouchEventArgs>(okMenuEntry_Released);
            MenuLayer.AddChild(okMenuEntry);

            Texture2D cancelMenuEntryNormalTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_cancle, "Classic"));
            cancelMenuEntry = new Button();
            cancelMenuEntry.Background = cancelMenuEntryNormalTexture;
            cancelMenuEntry.Position = new Vector2(47, 454);
            cancelMenuEntry.Pressed += new EventHandler<TouchEventArgs>(CancelMenuEntrySelected);
            cancelMenuEntry.Released += new EventHandler<TouchEventArgs>(cancelMenuEntry_Released);
            MenuLayer.AddChild(cancelMenuEntry);

            base.LoadContent();
        }
        private void cancelMenuEntry_Released(object sender, TouchEventArgs e)
        {
            ExitScreen();
        }
        private void okMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // The screen is asked to exit first, and the store URI is opened afterwards.
            ExitScreen();
            Navigate("market://details?id=com.example.games.basketball");
        }
        private void OkMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // The pressed texture is fetched on each press; after the first load ContentManager
            // hands back its cached copy.
            Texture2D okMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_okOn, "Classic"));
            okMenuEntry.Background = okMenuEntryOnTexture;
        }
        private void CancelMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            Texture2D cancelMenuEntryOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_cancleOn, "Classic"));
            cancelMenuEntry.Background = cancelMenuEntryOnTexture;
        }
        public override void UnloadContent()
        {
            // Disposes the background and all button textures, including the pressed ones.
            contentManager.Unload();
            base.UnloadContent();
        }
    }
}
