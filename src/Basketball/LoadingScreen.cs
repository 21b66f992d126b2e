/*
 * Shows an animated splash screen and, once it finishes, loads the game's shared assets and opens
 * whichever screen the saved state names. LoadContent builds a single layer with the background
 * image, a 7x3 logo sprite sheet and a 1x7 web sprite sheet, and plays the "splash" sound. Update
 * does nothing of its own until the logo reaches its last cell; it then counts elapsed
 * milliseconds, runs one batch of LoadSync calls, and after 1000 ms, with
 * Main.Current.BackgroundContent loaded, navigates on and exits. All assets loaded here go through
 * a screen-owned ContentManager that UnloadContent releases.
 */
#region Using Statements
using System;
using MelraRel.Android.GameFramework.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework.Content;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.Sprite;
using System.ComponentModel;
#endregion

namespace MelraRel.Basketball
{
    /// <summary>
    /// Splash screen that bridges app start-up and the first real screen, choosing that screen from
    /// the "FocusScreen" value kept in StateManager.
    /// </summary>
    public class LoadingScreen : GameScreen
    {
        private SpriteFont Arial_14_Font;
        private ContentManager contentManager;
        /// <summary>
        /// Milliseconds counted only after the logo animation has reached its final cell; it picks
        /// the load phase (50 to 1000) and the navigation phase (over 1000).
        /// </summary>
        private double loadingTime;
        /// <summary>
        /// 21-frame logo animation whose last cell gates everything in Update.
        /// </summary>
        private SingleAutomaticSprite LogoSprite;
        private SingleAutomaticSprite webSprite;

        /// <summary>
        /// Guards the LoadSync batch so it runs once, even though the load window spans many
        /// frames.
        /// </summary>
        private Boolean isLoaded = false;
        public LoadingScreen()
        {
            // Orientation is set in the constructor so it is in place before LoadContent builds
            // the layout at fixed portrait coordinates.
            Orientation = DisplayOrientation.Portrait;
        }
        protected override void LoadContent()
        {
            // The back key during the splash quits the whole app rather than navigating anywhere.
            BackKeyPressed += new EventHandler<CancelEventArgs>(SplashScreen_BackKeyPressed);
            // A private ContentManager rooted at "Content" ties the splash textures and font to
            // this screen, so UnloadContent can drop them without touching content other screens
            // load.
            contentManager = new ContentManager(Main.Current.Services,"Content");
            Layer backgroundLayer = CreateLayer();
            // Background and both sprites share this one layer, so their order of AddChild calls
            // decides how they stack.
            backgroundLayer.ZIndex = 1;

            Background background = new Background();
            background.Image = contentManager.Load<Texture2D>(Resources.T_splash_bg);
            backgroundLayer.AddChild(background);

            LogoSprite = new SingleAutomaticSprite();
            LogoSprite.Texture = contentManager.Load<Texture2D>(Resources.T_splash_logo);
            // 7 columns by 3 rows gives 21 frames; at 100 ms each the logo plays for about 2.1
            // seconds before Update starts counting.
            LogoSprite.SheetSize = new Point(7, 3);
            // Each frame is the texture divided evenly by the grid, using integer division; a
            // 700x300 sheet gives 100x100 frames, and any leftover pixels are dropped.
            LogoSprite.FrameSize = new Point(LogoSprite.Texture.Width / LogoSprite.SheetSize.X, LogoSprite.Texture.Height / LogoSprite.SheetSize.Y);
            LogoSprite.CurrentFrame = new Point(0, 0);
            LogoSprite.Position = new Vector2(104f, 258f);
            LogoSprite.Scale = 1f;
            LogoSprite.TimeSpanPerFrame = TimeSpan.FromMilliseconds(100);
            // Looping is off, so the animation can reach the final cell (6, 2) that Update tests
            // for.
            LogoSprite.IsFrameLoop = false;
            backgroundLayer.AddChild(LogoSprite);

            webSprite = new SingleAutomaticSprite();
            webSprite.Texture = contentManager.Load<Texture2D>(Resources.T_splash_url);
            // One column of 7 rows, so frames run top to bottom and each frame spans the full
            // texture width.
            webSprite.SheetSize = new Point(1, 7);
            webSprite.FrameSize = new Point(webSprite.Texture.Width / webSprite.SheetSize.X, webSprite.Texture.Height / webSprite.SheetSize.Y);
            webSprite.CurrentFrame = new Point(0, 0);
            webSprite.Position = new Vector2(100f, 732f);
            webSprite.Scale = 1f;
            webSprite.TimeSpanPerFrame = TimeSpan.FromMilliseconds(100);
            webSprite.IsFrameLoop = false;
            backgroundLayer.AddChild(webSprite);


            Arial_14_Font = contentManager.Load<SpriteFont>(Resources.F_Arial_14);
            AudioManager.Current.PlaySoundEffect("splash");
            // Base LoadContent is called after the layer and its children are created.
            base.LoadContent();
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // Both coordinates must equal the last grid cell; for the 7x3 logo that is (6, 2), so
            // nothing below runs while the logo is still playing.
            if (LogoSprite.CurrentFrame.X == LogoSprite.SheetSize.X - 1 && LogoSprite.CurrentFrame.Y == LogoSprite.SheetSize.Y - 1)
            {
                // TimeSpan.Milliseconds is only the milliseconds component (0 to 999) of the frame
                // time, not TotalMilliseconds; at about 16 ms per frame the total passes 50 on the
                // fourth frame (64) and 1000 after about 63 frames.
                loadingTime += elapsedTime.Milliseconds;
                // A total of exactly 1000 matches neither this test nor the navigation test below,
                // so that frame does nothing and the next frame's time moves it past 1000.
                if (loadingTime > 50 && loadingTime < 1000)
                {
                    if (!isLoaded)
                    {
                        // The flag is set before the loads, so later frames in the 50 to 1000
                        // window skip the whole batch.
                        isLoaded = true;
                        // Each call passes a group ("game" here), the key the asset is stored
                        // under, and its resource path; the keys are the names other screens must
                        // use to find these assets.
                        LoadSync<SpriteFont>("game","timeFont", Resources.F_time);
                        LoadSync<SpriteFont>("game","timeFont40", Resources.F_time40);
                        LoadSync<SpriteFont>("game","scoreFont", Resources.F_score);
                        LoadSync<SpriteFont>("game","smallScoreFont", Resources.F_smallscore);
                        LoadSync<SpriteFont>("game","continuousFont", Resources.F_continuous);
                        LoadSync<SpriteFont>("game","multipleFont", Resources.F_multiple);

                        LoadSync<Texture2D>("game","Continuous_goal", Resources.T_Continuous_goal);
                        LoadSync<Texture2D>("game","Additional_score", Resources.T_Additional_score);
                        LoadSync<Texture2D>("game","lamp0", Resources.T_lamp0);
                        LoadSync<Texture2D>("game","lamp1", Resources.T_lamp1);
                        LoadSync<Texture2D>("game","lamp2", Resources.T_lamp2);
                        LoadSync<Texture2D>("game","lamp3", Resources.T_lamp3);
                        LoadSync<Texture2D>("game","lamp4", Resources.T_lamp4);
                        LoadSync<Texture2D>("game","lamp5", Resources.T_lamp5);
                        LoadSync<Texture2D>("game","lamp6", Resources.T_lamp6);
                        LoadSync<Texture2D>("game","lamp7", Resources.T_lamp7);
                        LoadSync<Texture2D>("game","lamp8", Resources.T_lamp8);
                        LoadSync<Texture2D>("game","lamp9", Resources.T_lamp9);
                        LoadSync<Texture2D>("game","lamp10", Resources.T_lamp10);
                        LoadSync<Texture2D>("game","lamp11", Resources.T_lamp11);
                        LoadSync<Texture2D>("game","lamp12", Resources.T_lamp12);
                        LoadSync<Texture2D>("game","lamp13", Resources.T_lamp13);
                        LoadSync<Texture2D>("game","lamp14", Resources.T_lamp14);
                        LoadSync<Texture2D>("game","lamp15", Resources.T_lamp15);
                        LoadSync<Texture2D>("game","lamp16", Resources.T_lamp16);
                        LoadSync<Texture2D>("game","lamp17", Resources.T_lamp17);
                        LoadSync<Texture2D>("game","scorePlus", Resources.T_plue);
                        LoadSync<Texture2D>("game","n0", Resources.T_n0);
                        LoadSync<Texture2D>("game","n1", Resources.T_n1);
                        LoadSync<Texture2D>("game","n2", Resources.T_n2);
                        LoadSync<Texture2D>("game","n3", Resources.T_n3);
                        LoadSync<Texture2D>("game","n4", Resources.T_n4);
                        LoadSync<Texture2D>("game","n5", Resources.T_n5);
                        LoadSync<Texture2D>("game","n6", Resources.T_n6);
                        LoadSync<Texture2D>("game","n7", Resources.T_n7);
                        LoadSync<Texture2D>("game","n8", Resources.T_n8);
                        LoadSync<Texture2D>("game","n9", Resources.T_n9);
                        LoadSync<Texture2D>("game","nb0", Resources.T_nb0);
                        LoadSync<Texture2D>("game","nb1", Resources.T_nb1);
                        LoadSync<Texture2D>("game","nb2", Resources.T_nb2);
                        LoadSync<Texture2D>("game","nb3", Resources.T_nb3);
                        LoadSync<Texture2D>("game","nb4", Resources.T_nb4);
                        LoadSync<Texture2D>("game","nb5", Resources.T_nb5);
                        LoadSync<Texture2D>("game","nb6", Resources.T_nb6);
                        LoadSync<Texture2D>("game","nb7", Resources.T_nb7);
                        LoadSync<Texture2D>("game","nb8", Resources.T_nb8);
                        LoadSync<Texture2D>("game","nb9", Resources.T_nb9);

                        LoadSync<Texture2D>("game","shadow", Resources.T_shadow);

                        LoadSync<Texture2D>("game","bitHoopBack", Resources.T_basketry_up);
                        // Loads frames numbered from 1 up to the Hoop constant, inclusive; for i =
                        // 1 the key is "bitHoopFront1" and the path is Resources.T_basketry
                        // formatted with 1.
                        for (int i = 1; i <= Hoop.HOOPFRONT_ANIMIATION_IMAGE_SIZE; i++)
                        {
                            LoadSync<Texture2D>("game",string.Format("bitHoopFront{0}", i), string.Format(Resources.T_basketry, i));
                        }
                        LoadSync<Texture2D>("game","bitShadow", Resources.T_basketry_shadow);

                        LoadSync<Texture2D>("game","basketry0", Resources.T_basketry0);
                        LoadSync<Texture2D>("game","basketry1", Resources.T_basketry1);
                        LoadSync<Texture2D>("game","basketry2", Resources.T_basketry2);
                        LoadSync<Texture2D>("game","f1110061", Resources.T_1110061);
                        LoadSync<Texture2D>("game","f1110062", Resources.T_1110062);
                        LoadSync<Texture2D>("game","f1110063", Resources.T_1110063);
                        LoadSync<Texture2D>("game","f1110064", Resources.T_1110064);
                        LoadSync<Texture2D>("game","f1110065", Resources.T_1110065);
                        LoadSync<Texture2D>("game","f1110066", Resources.T_1110066);
                        LoadSync<Texture2D>("game","f1110067", Resources.T_1110067);
                        LoadSync<Texture2D>("game","f1110068", Resources.T_1110068);
                        LoadSync<Texture2D>("game","f1110069", Resources.T_1110069);
                        LoadSync<Texture2D>("game","f1110070", Resources.T_1110070);
                        LoadSync<Texture2D>("game","f1110071", Resources.T_1110071);
                        LoadSync<Texture2D>("game","f1110072", Resources.T_1110072);
                        LoadSync<Texture2D>("game","f1110073", Resources.T_1110073);
                        LoadSync<Texture2D>("game","f1110074", Resources.T_1110074);
                        LoadSync<Texture2D>("game","f1110075", Resources.T_1110075);
                        LoadSync<Texture2D>("game","f1110076", Resources.T_1110076);

                        LoadSync<Texture2D>("game","_2PointTexture", Resources.T_Scoreboard2);
                        LoadSync<Texture2D>("game","_3PointTexture", Resources.T_Scoreboard3);
                        LoadSync<Texture2D>("game","comeTexture", Resources.T_comeon);
                        LoadSync<Texture2D>("game","gameOverTexture", Resources.T_Scoreboard_gameover);
                        LoadSync<Texture2D>("game","greatTexture", Resources.T_Scoreboard_great);
                        LoadSync<Texture2D>("game","pointsTexture", Resources.T_Scoreboard_points);

                        // Same numbering scheme as the hoop loop, keyed "fireTexture1" upward,
                        // with the count taken from Scoreboard's constant.
                        for (int i = 1; i <= Scoreboard.HOOPFRONT_ANIMIATION_IMAGE_SIZE; i++)
                        {
                            LoadSync<Texture2D>("game",string.Format("fireTexture{0}", i), string.Format(Resources.T_Scoreboard_fire, i));
                        }
                        
                        // These two assets go to the "icon" group instead of "game".
                        LoadSync<Texture2D>("icon", "icon", Resources.T_icon);
                        LoadSync<SpriteFont>("icon", "modefont", Resources.F_mode);
                    }
                    
                }
                else if (loadingTime > 1000 && Main.Current.BackgroundContent.IsLoaded)
                {
                    // The saved focus screen decides where the app resumes; each case also sets
                    // Main.Current.restore, which is true for the mode, gameplay-family and
                    // game-over screens and false for the rest.
                    switch (StateManager.Shared.Get<string>("FocusScreen"))
                    {
                        case "ModeScreen":
                            Main.Current.restore = true;
                            Navigate(new ModeScreen());
                            break;
                        case "HelpScreen":
                            Main.Current.restore = false;
                            Navigate(new HelpScreen(0));
                            break;
                        case "QuitConfirmScreen":
                            Main.Current.restore = false;
                            MainMenuScreen mainmenuscreen = new MainMenuScreen();
                            Navigate(mainmenuscreen);
                            // The popup is opened on the same MainMenuScreen instance that was
                            // just navigated to, so the quit confirmation shows over the main
                            // menu.
                            mainmenuscreen.Popup(new QuitConfirmScreen());
                            break;
                        // GameplayScreen, PauseScreen and TransitionScreen all resume the same
                        // way: a new GameplayScreen with a PauseScreen popped over it.
                        case "GameplayScreen":
                            Main.Current.restore = true;
                            GameplayScreen gameplayscreen = new GameplayScreen();
                            Navigate(gameplayscreen);
                            gameplayscreen.Popup(new PauseScreen(gameplayscreen));
                            break;
                        case "PauseScreen":
                            Main.Current.restore = true;
                            GameplayScreen gameplayscreen_p = new GameplayScreen();
                            Navigate(gameplayscreen_p);
                            gameplayscreen_p.Popup(new PauseScreen(gameplayscreen_p));
                            break;
                        case "TransitionScreen":
                            Main.Current.restore = true;
                            GameplayScreen gameplayscreen_t = new GameplayScreen();
                            Navigate(gameplayscreen_t);
                            gameplayscreen_t.Popup(new PauseScreen(gameplayscreen_t));
                            break;
                        case "GameOverScreen":
                            Main.Current.restore = true;
                            Navigate(new GameOverScreen());
                            break;
                        case "BasketballHighScoreScreen":
                            Main.Current.restore = false;
                            Navigate(new BasketballHighScoreScreen());
                            break;
                        // Any other or missing "FocusScreen" value falls back to the main menu
                        // without restore.
                        default:
                            Main.Current.restore = false;
                            Navigate(new MainMenuScreen());
                            break;
                    }
                    // ExitScreen runs after the new screen has been navigated to, and the
                    // navigation branch only runs once both the 1000 ms wait and the background
                    // load are done.
                    ExitScreen();
                }
            }
            // Base Update runs every frame, so the sprites keep animating while this method is
            // still waiting.
            base.Update(elapsedTime, totalTime);
        }

        public override void UnloadContent()
        {
            // Unloading this screen's own ContentManager releases only what LoadContent loaded
            // through it: the background, both sprite sheets and the font.
            contentManager.Unload();
            base.UnloadContent();
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // All visible content lives in the layer, so drawing is left entirely to the base
            // class.
            base.Draw(spriteBatch, elapsedTime, totalTime);
        }
        
        private void SplashScreen_BackKeyPressed(Object sender, CancelEventArgs e)
        {
            // Calls Main.Current.Exit directly, so pressing back during the splash closes the app.
            Main.Current.Exit();
        }
    }
}
