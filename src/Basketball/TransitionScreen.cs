/*
 * Shows a translucent overlay between levels. After a cleared level it first shows a
 * level-complete image, then the next level's number with a legend image and a continue button.
 * Begin stores the level, sets the two millisecond countdowns, shows the ad and pops this screen
 * over the gameplay screen. LoadContent picks the legend from the stored level. OnEnd can be
 * reached from the countdown, the continue button or the back key; it writes the level to Config,
 * raises End and closes the screen.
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
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework;
using System.ComponentModel;
using Android.Content;
using Android.App;
using Basketball;

namespace MelraRel.Basketball
{
    public class TransitionScreen : GameScreen
    {
        /// <summary>
        /// Raised by OnEnd after Config.Level is updated and before the screen exits.
        /// </summary>
        public event EventHandler End;

        private GameplayScreen gameplayScreen;
        /// <summary>
        /// The level being announced; Begin sets it and OnEnd copies it into Config.Level.
        /// </summary>
        private int level;
        /// <summary>
        /// Milliseconds left before the screen ends by itself: Begin sets 5000 for level 1 and
        /// int.MaxValue otherwise, so in practice later levels end through the continue button or
        /// the back key.
        /// </summary>
        private int timespan;
        /// <summary>
        /// Milliseconds left in the level-complete phase; while it is positive, Update returns
        /// early and Draw shows only the level-complete image.
        /// </summary>
        private int completeTimespan;
        /// <summary>
        /// Makes the continue button visible only once, when the level-complete phase ends.
        /// </summary>
        private bool continueShown;
        private Button continueMenuEntry;
        private Texture2D continueTexture;
        private Texture2D continueOnTexture;
        private Texture2D legend;
        private Texture2D levelBackground, levelCompleteBackground;
        private ContentManager contentManager;

        private Vector2 levelBackgroundPosition = new Vector2(25, 284);
        private Vector2 levelPosition = new Vector2(280, 313);
        /// <summary>
        /// Horizontal step between digit images: digit i is drawn 34 × i pixels to the right of
        /// levelPosition.
        /// </summary>
        private Vector2 levelPositionOffset = new Vector2(34, 0);
        private Vector2 legendPosition = new Vector2(41.5f, 60);

        public TransitionScreen(GameplayScreen gameplayScreen)
        {
            Orientation = DisplayOrientation.Portrait;
            MovedDetectionDisabled = true;
            this.gameplayScreen = gameplayScreen;
        }

        protected override void LoadContent()
        {
            contentManager = new ContentManager(Main.Current.Services, "Content");

            this.BackKeyPressed += new EventHandler<CancelEventArgs>(Screen_BackKeyPressed);

            Layer backgroundLayer = this.CreateLayer();
            backgroundLayer.ZIndex = 1;
            Layer MenuLayer = CreateLayer();
            MenuLayer.ZIndex = 2;

            backgroundLayer.AddChild(new Label
            {
                Background = new Color(7, 8, 18, 180).ToTexture2D(Context.GraphicsDevice, 1, 1),
                Width = 480,
                Height = 800,
            });

            levelBackground = contentManager.Load<Texture2D>(string.Format(Resources.T_level, "Classic"));
            levelCompleteBackground = contentManager.Load<Texture2D>(string.Format(Resources.T_levelcomplete, "Classic"));
            continueTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_continue, "Classic"));
            continueOnTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_continueOn, "Classic"));

            continueMenuEntry = new Button();
            continueMenuEntry.Background = continueTexture;
            continueMenuEntry.Position = new Vector2(142, 492);
            continueMenuEntry.Pressed += new EventHandler<TouchEventArgs>(continueMenuEntry_Selected);
            continueMenuEntry.Released += new EventHandler<TouchEventArgs>(continueMenuEntry_Released);
            // Stays hidden until Update finishes the level-complete phase.
            continueMenuEntry.Visible = false;
            MenuLayer.AddChild(continueMenuEntry);

            // Legend choice: level % 3 == 0 (for example level 3 or 6) gives the three-point
            // legend. A remainder of 1 gives the moving legend when Config.Level is above 2 and
            // the two-point legend otherwise. A remainder of 2 gives the two-point legend.
            // Config.Level still holds its earlier value here, because OnEnd writes the new one.
            switch (level % 3)
            {
                case 0:
                    legend = contentManager.Load<Texture2D>(string.Format(Resources.T_level_3point, Config.CurrentMode));
                    break;
                case 1:
                    if (Config.Level > 2)
                    {
                        legend = contentManager.Load<Texture2D>(string.Format(Resources.T_level_move, Config.CurrentMode));
                    }
                    else
                    {
                        legend = contentManager.Load<Texture2D>(string.Format(Resources.T_level_2point, Config.CurrentMode));
                    }
                    break;
                default:
                    legend = contentManager.Load<Texture2D>(string.Format(Resources.T_level_2point, Config.CurrentMode));
                    break;
            }

            base.LoadContent();
        }

        private void continueMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // The release keeps the pressed texture; OnEnd hides the button straight away.
            continueMenuEntry.Background = continueOnTexture;
            OnEnd();
        }

        private void continueMenuEntry_Selected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            continueMenuEntry.Background = continueOnTexture;
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Update(elapsedTime, totalTime);

            // The countdowns advance only while the screen is active.
            if (IsActive)
            {
                if (completeTimespan>0)
                {
                    // For example, a later level starts at 3000; at about 16 ms per frame the
                    // complete image lasts roughly 188 frames before this branch stops returning.
                    completeTimespan -= elapsedTime.Milliseconds;
                    return;
                }
                if (!continueShown)
                {
                    continueShown = true;
                    continueMenuEntry.Visible = true;
                }
                // With 5000 (level 1) the screen ends by itself five seconds after the complete
                // phase; with int.MaxValue it waits for the player.
                if (timespan > 0)
                {
                    timespan -= elapsedTime.Milliseconds;
                }
                else
                {
                    OnEnd();
                }
            }
        }

        private void OnEnd()
        {
            // Hides the button, plays the start sound and hides the ad before committing the level
            // and notifying listeners.
            continueMenuEntry.Visible = false;
            AudioManager.Current.PlaySoundEffect("start");
            BasketballActivity.hide();
            // Config.Level is written before End fires, so End handlers read the new level.
            Config.Level = level;
			// Clears the static flag on GameplayScreen before the next level begins.
			GameplayScreen.willPassLevel=false;
            if (End!=null)
            {
                End(this, EventArgs.Empty);
            }
            ExitScreen();
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Draw(spriteBatch, elapsedTime, totalTime);

       
            spriteBatch.Begin();
            // During the complete phase only the level-complete image is drawn; the legend and the
            // level number appear after it.
            if (completeTimespan > 0)
            {
                // The IsDisposed checks skip textures that have already been released, for example
                // after the content manager is unloaded.
                if (!levelCompleteBackground.IsDisposed)
                    spriteBatch.Draw(levelCompleteBackground, levelBackgroundPosition, Color.White);
            }
            else
            {
                if (!legend.IsDisposed)
                    spriteBatch.Draw(legend, legendPosition, Color.White);

                if (!levelBackground.IsDisposed)
                    spriteBatch.Draw(levelBackground, levelBackgroundPosition, Color.White);


                string levelString = level.ToString();
                if (Resources.Lang == "zh-CN")
                {
                    // The Chinese layout centres the digits in a 70-pixel slot starting at x =
                    // 205: one digit gives 205 + (70 − 34) / 2 = 223, two digits give 206, and
                    // three digits give 205 − 16 = 189. Other languages keep the default x = 280.
                    // The field is overwritten, so the new value stays after this call.
                    levelPosition = new Vector2(205 + (70 - 34 * levelString.Length) / 2, 313);
                }
                for (int i = 0; i < levelString.Length; i++)
                {
                    // Each digit's texture name is built from the theme and the digit character;
                    // ContentManager caches it, so later frames reuse the same texture.
                    Texture2D texture = contentManager.Load<Texture2D>(string.Format(Resources.T_level_number, "Classic", levelString[i]));
                    spriteBatch.Draw(texture, levelPosition + levelPositionOffset * i, Color.White);
                }
            }
            spriteBatch.End();
        }

        private void Screen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            OnEnd();
        }

        public void Begin(int level)
        {
            this.level = level;
            if (level == 1)
            {
                // Level 1 has no complete phase and ends by itself after 5000 ms.
                timespan = 5000;
            }
            else
            {
                // Later levels show the complete image for 3000 ms and then wait for the continue
                // button.
                completeTimespan = 3000;
                timespan = int.MaxValue;
                continueShown = false;
            }
            // Shows the ad; the next line moves it to 402 scaled by AEGame.min and rounded up, so
            // 402 × 1.5 gives 603.
            BasketballActivity.show();
			//此处为了填补背景下方的广告块
            BasketballActivity.setAdPosition((int)System.Math.Ceiling(402*MelraRel.Android.GameFramework.AEGame.min));
            // The level and timers are set before this screen is popped over the gameplay screen.
            gameplayScreen.Popup(this);
        }

        public override void UnloadContent()
        {
            // Frees the level images, the button textures and every digit texture loaded during
            // Draw.
            contentManager.Unload();

            base.UnloadContent();
        }
    }
}
