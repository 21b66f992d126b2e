/*
 * Shows a black portrait screen with a centred "Loading" label while it requests the game's fonts
 * and textures, then moves on to whichever screen the shared state names. The work is split across
 * two Update calls using the isLoaded flag. The first call passes every asset to LoadSync, using a
 * group name ("game" or "icon"), a key and a resource name. The next call reads "FocusScreen" from
 * StateManager.Shared, sets Main.Current.restore, navigates to the matching screen and exits this
 * one. The back key closes the whole application.
 */
using System;
using System.ComponentModel;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;
using MelraRel.Android.GameFramework.Sprite;
using System.Runtime.Serialization.Json;
namespace MelraRel.Basketball
{
    /// <summary>
    /// A splash screen shown on startup.
    /// </summary>
    public class BackLoadingScreen : GameScreen
    {
        /// <summary>
        /// Font for the "Loading" label. It is loaded through this screen's own contentManager, so
        /// it is only valid until UnloadContent runs.
        /// </summary>
        private SpriteFont Arial_14_Font;
        /// <summary>
        /// A private ContentManager rooted at "Content" that holds only the Arial font. It is
        /// unloaded together with this screen, independently of whatever LoadSync loads into.
        /// </summary>
        private ContentManager contentManager;
        private double loadingTime;
        private SingleAutomaticSprite LogoSprite, webSprite;

        public BackLoadingScreen()
        {
            // The layout below assumes a 480x800 portrait surface: the background texture is that
            // size and the label is centred on x = 240.
            this.Orientation = DisplayOrientation.Portrait;
        }

        protected override void LoadContent()
        {
            // handle the back key
            BackKeyPressed += new EventHandler<CancelEventArgs>(SplashScreen_BackKeyPressed);
            // Shares the game's service provider, so it uses the same graphics device as the rest
            // of the game.
            contentManager = new ContentManager(Main.Current.Services, "Content");
            Arial_14_Font = contentManager.Load<SpriteFont>(Resources.F_Arial_14);
            // create layer
            Layer layer = CreateLayer();
            // The layer holds a single full-screen black background; the label is drawn on top of
            // it in Draw.
            layer.ZIndex = 1;
            layer.AddChild(new Background { Image = Color.Black.ToTexture2D(this.Context.GraphicsDevice, 480, 800) });

            // Called after the layer and its background exist, and after the back-key handler is
            // attached.
            base.LoadContent();
        }
        /// <summary>
        /// False until the first Update. The first call requests every asset; later calls take the
        /// navigation branch instead, so loading is never repeated.
        /// </summary>
        bool isLoaded;
        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            if (!isLoaded)
            {
                isLoaded = true;
                // The keys given here (for example "timeFont") are the second argument. Code that
                // looks these assets up must use the same group and key strings.
                this.LoadSync<SpriteFont>("game", "timeFont", Resources.F_time);
                this.LoadSync<SpriteFont>("game", "timeFont40", Resources.F_time40);
                this.LoadSync<SpriteFont>("game", "scoreFont", Resources.F_score);
                this.LoadSync<SpriteFont>("game", "smallScoreFont", Resources.F_smallscore);
                this.LoadSync<SpriteFont>("game", "continuousFont", Resources.F_continuous);
                this.LoadSync<SpriteFont>("game", "multipleFont", Resources.F_multiple);
                this.LoadSync<Texture2D>("game", "Continuous_goal", Resources.T_Continuous_goal);
                this.LoadSync<Texture2D>("game", "Additional_score", Resources.T_Additional_score);
                this.LoadSync<Texture2D>("game", "lamp0", Resources.T_lamp0);
                this.LoadSync<Texture2D>("game", "lamp1", Resources.T_lamp1);
                this.LoadSync<Texture2D>("game", "lamp2", Resources.T_lamp2);
                this.LoadSync<Texture2D>("game", "lamp3", Resources.T_lamp3);
                this.LoadSync<Texture2D>("game", "lamp4", Resources.T_lamp4);
                this.LoadSync<Texture2D>("game", "lamp5", Resources.T_lamp5);
                this.LoadSync<Texture2D>("game", "lamp6", Resources.T_lamp6);
                this.LoadSync<Texture2D>("game", "lamp7", Resources.T_lamp7);
                this.LoadSync<Texture2D>("game", "lamp8", Resources.T_lamp8);
                this.LoadSync<Texture2D>("game", "lamp9", Resources.T_lamp9);
                this.LoadSync<Texture2D>("game", "lamp10", Resources.T_lamp10);
                this.LoadSync<Texture2D>("game", "lamp11", Resources.T_lamp11);
                this.LoadSync<Texture2D>("game", "lamp12", Resources.T_lamp12);
                this.LoadSync<Texture2D>("game", "lamp13", Resources.T_lamp13);
                this.LoadSync<Texture2D>("game", "lamp14", Resources.T_lamp14);
                this.LoadSync<Texture2D>("game", "lamp15", Resources.T_lamp15);
                this.LoadSync<Texture2D>("game", "lamp16", Resources.T_lamp16);
                this.LoadSync<Texture2D>("game", "lamp17", Resources.T_lamp17);
                this.LoadSync<Texture2D>("game", "scorePlus", Resources.T_plue);
                this.LoadSync<Texture2D>("game", "n0", Resources.T_n0);
                this.LoadSync<Texture2D>("game", "n1", Resources.T_n1);
                this.LoadSync<Texture2D>("game", "n2", Resources.T_n2);
                this.LoadSync<Texture2D>("game", "n3", Resources.T_n3);
                this.LoadSync<Texture2D>("game", "n4", Resources.T_n4);
                this.LoadSync<Texture2D>("game", "n5", Resources.T_n5);
                this.LoadSync<Texture2D>("game", "n6", Resources.T_n6);
                this.LoadSync<Texture2D>("game", "n7", Resources.T_n7);
                this.LoadSync<Texture2D>("game", "n8", Resources.T_n8);
                this.LoadSync<Texture2D>("game", "n9", Resources.T_n9);
                this.LoadSync<Texture2D>("game", "nb0", Resources.T_nb0);
                this.LoadSync<Texture2D>("game", "nb1", Resources.T_nb1);
                this.LoadSync<Texture2D>("game", "nb2", Resources.T_nb2);
                this.LoadSync<Texture2D>("game", "nb3", Resources.T_nb3);
                this.LoadSync<Texture2D>("game", "nb4", Resources.T_nb4);
                this.LoadSync<Texture2D>("game", "nb5", Resources.T_nb5);
                this.LoadSync<Texture2D>("game", "nb6", Resources.T_nb6);
                this.LoadSync<Texture2D>("game", "nb7", Resources.T_nb7);
                this.LoadSync<Texture2D>("game", "nb8", Resources.T_nb8);
                this.LoadSync<Texture2D>("game", "nb9", Resources.T_nb9);
                this.LoadSync<Texture2D>("game", "shadow", Resources.T_shadow);
                this.LoadSync<Texture2D>("game", "bitHoopBack", Resources.T_basketry_up);
                // Resources.T_basketry is a format string that receives the frame index. With a
                // count of 3, this loop requests the keys bitHoopFront1, bitHoopFront2 and
                // bitHoopFront3, starting from 1 and including the upper bound.
                for (int i = 1; i <= Hoop.HOOPFRONT_ANIMIATION_IMAGE_SIZE; i++)
                {
                    this.LoadSync<Texture2D>("game", string.Format("bitHoopFront{0}", i), string.Format(Resources.T_basketry, i));
                }
                this.LoadSync<Texture2D>("game", "bitShadow", Resources.T_basketry_shadow);
                this.LoadSync<Texture2D>("game", "basketry0", Resources.T_basketry0);
                this.LoadSync<Texture2D>("game", "basketry1", Resources.T_basketry1);
                this.LoadSync<Texture2D>("game", "basketry2", Resources.T_basketry2);
                this.LoadSync<Texture2D>("game", "f1110061", Resources.T_1110061);
                this.LoadSync<Texture2D>("game", "f1110062", Resources.T_1110062);
                this.LoadSync<Texture2D>("game", "f1110063", Resources.T_1110063);
                this.LoadSync<Texture2D>("game", "f1110064", Resources.T_1110064);
                this.LoadSync<Texture2D>("game", "f1110065", Resources.T_1110065);
                this.LoadSync<Texture2D>("game", "f1110066", Resources.T_1110066);
                this.LoadSync<Texture2D>("game", "f1110067", Resources.T_1110067);
                this.LoadSync<Texture2D>("game", "f1110068", Resources.T_1110068);
                this.LoadSync<Texture2D>("game", "f1110069", Resources.T_1110069);
                this.LoadSync<Texture2D>("game", "f1110070", Resources.T_1110070);
                this.LoadSync<Texture2D>("game", "f1110071", Resources.T_1110071);
                this.LoadSync<Texture2D>("game", "f1110072", Resources.T_1110072);
                this.LoadSync<Texture2D>("game", "f1110073", Resources.T_1110073);
                this.LoadSync<Texture2D>("game", "f1110074", Resources.T_1110074);
                this.LoadSync<Texture2D>("game", "f1110075", Resources.T_1110075);
                this.LoadSync<Texture2D>("game", "f1110076", Resources.T_1110076);
                this.LoadSync<Texture2D>("game", "_2PointTexture", Resources.T_Scoreboard2);
                this.LoadSync<Texture2D>("game", "_3PointTexture", Resources.T_Scoreboard3);
                this.LoadSync<Texture2D>("game", "comeTexture", Resources.T_comeon);
                this.LoadSync<Texture2D>("game", "gameOverTexture", Resources.T_Scoreboard_gameover);
                this.LoadSync<Texture2D>("game", "greatTexture", Resources.T_Scoreboard_great);
                this.LoadSync<Texture2D>("game", "pointsTexture", Resources.T_Scoreboard_points);
                // Uses Scoreboard's own frame count, so the number of fireTexture frames is set
                // separately from the number of hoop frames.
                for (int i = 1; i <= Scoreboard.HOOPFRONT_ANIMIATION_IMAGE_SIZE; i++)
                {
                    this.LoadSync<Texture2D>("game", string.Format("fireTexture{0}", i), string.Format(Resources.T_Scoreboard_fire, i));
                }
                // The icon and mode font go into the separate "icon" group, not into "game".
                this.LoadSync<Texture2D>("icon", "icon", Resources.T_icon);
                this.LoadSync<SpriteFont>("icon", "modefont", Resources.F_mode);
            }
            else
            {
                // Chooses the next screen from the "FocusScreen" string kept in shared state. A
                // missing value (null) or any unlisted name falls through to the main menu.
                switch (StateManager.Shared.Get<string>("FocusScreen"))
                {
                    case "ModeScreen":
                        // restore is set to true only for the mode, gameplay, pause, transition
                        // and game-over cases; every other path sets it to false.
                        Main.Current.restore = true;
                        base.Navigate(new ModeScreen());
                        break;
                    case "HelpScreen":
                        Main.Current.restore = false;
                        base.Navigate(new HelpScreen(0));
                        break;
                    case "QuitConfirmScreen":
                        Main.Current.restore = false;
                        MainMenuScreen main = new MainMenuScreen();
                        base.Navigate(main);
                        // The popup is attached after Navigate, so the quit confirmation opens
                        // over a freshly created main menu.
                        main.Popup(new QuitConfirmScreen());
                        break;
                    // All three names resume the same way: a new gameplay screen with a pause
                    // popup opened over it.
                    case "GameplayScreen":
                    case "PauseScreen":
                    case "TransitionScreen":
                        Main.Current.restore = true;
                        GameplayScreen gameplay = new GameplayScreen();
                        base.Navigate(gameplay);
                        gameplay.Popup(new PauseScreen(gameplay));
                        break;
                    case "GameOverScreen":
                        Main.Current.restore = true;
                        base.Navigate(new GameOverScreen());
                        break;
                    case "BasketballHighScoreScreen":
                        Main.Current.restore = false;
                        base.Navigate(new BasketballHighScoreScreen());
                        break;
                    // Listing null explicitly documents that the no-saved-state case shares the
                    // default path.
                    case null:
                    default:
                        Main.Current.restore = false;
                        base.Navigate(new MainMenuScreen());
                        break;
                }
                // Runs after the navigation for every case, so this screen removes itself once the
                // next screen has been requested.
                base.ExitScreen();
            }
            // Reached on both the loading call and the navigation call, so the base screen is
            // updated each time.
            base.Update(elapsedTime, totalTime);
        }

        public override void UnloadContent()
        {
            // Releases only what contentManager loaded, which here is the Arial font.
            contentManager.Unload();
            base.UnloadContent();
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // Draw everything.
            base.Draw(spriteBatch, elapsedTime, totalTime);
            // A separate Begin/End pair after base.Draw puts the label on top of the black
            // background layer.
            spriteBatch.Begin();
            // The x position is centred horizontally: 240 minus half the measured width, so a
            // width of 70 gives x = 205. The y value of 400 is where the text's top edge sits, at
            // the middle of 800, so the label is not centred vertically.
            spriteBatch.DrawString(Arial_14_Font, "Loading", new Vector2(240f - Arial_14_Font.MeasureString("Loading").X / 2f, 400), Color.White);
            spriteBatch.End();
        }

        void SplashScreen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            // Exits the whole application instead of leaving this screen, and the cancel flag in e
            // is left untouched.
            Main.Current.Exit();
        }
    }
}
