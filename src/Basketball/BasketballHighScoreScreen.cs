/*
 * Shows a portrait screen with the local high-score tables of three game modes, switched by a row
 * of three tab buttons, plus buttons to clear scores, return to the main menu and open the online
 * score screen. LoadContent creates every control and the contentManager before its first
 * ShowScore call, and ShowScore and Reset depend on those fields being set. ShowScore records the
 * selected mode in currentShowScore, swaps tab and background textures, and rebuilds the labels on
 * dataLayer from BasketLeaderboard. Reset reads currentShowScore to pick which leaderboard to
 * clear. Press handlers swap a button to its highlighted texture, and release handlers restore it
 * before acting.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.ComponentModel;

using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.XNA;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.WP7.GameFramework;
using System.Collections.Generic;

using MelraRel.Android.GameFramework.XNA.UI;
using Basketball;

namespace MelraRel.Basketball
{
    public class BasketballHighScoreScreen : GameScreen
    {
        /// <summary>
        /// Used only to measure nickname widths in ShowScore; the labels themselves are not given
        /// this font here.
        /// </summary>
        private SpriteFont font;

        // 메뉴항목
        private Button menuMenuEntry;
        private Button resetMenuEntry;
        private Button onLineMenuEntry;

        private Texture2D menu;
        private Texture2D menuOn;
        private Texture2D reset;
        private Texture2D resetOn;
        private Texture2D onLine;
        private Texture2D onLineOn;

        /// <summary>
        /// Created in LoadContent with root folder Content, and every texture and the font go
        /// through it, so UnloadContent releases them together. XNA's ContentManager caches loaded
        /// assets by name, so the repeated Load calls in the handlers get back the cached texture.
        /// </summary>
        ContentManager contentManager;

        /// <summary>
        /// Holds only the score labels; ShowScore and Reset empty it whole, so any other child
        /// added here would be removed as well.
        /// </summary>
        Layer dataLayer;

        Button btnClassic;
        Button btn50;
        Button btn100;

        /// <summary>
        /// Fixed zero point for formatting a count of seconds as minutes and seconds; the format
        /// keeps no hours, so 3725 seconds shows as 02:05.
        /// </summary>
        DateTime converted = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        Background background;

        /// <summary>
        /// Mode index of the table on screen; Reset uses it to choose which leaderboard to clear.
        /// </summary>
        private int currentShowScore;

        /// <summary>
        /// Fixes the screen to portrait before any content is loaded.
        /// </summary>
        public BasketballHighScoreScreen()
        {
            Orientation = Microsoft.Xna.Framework.DisplayOrientation.Portrait;
        }

        public GameScreen LocalBackScreen { get; set; }
        public int SelectButtonType { get; set; }

        protected override void LoadContent()
        {
            // Sets the ad position to 82 scaled by AEGame.min and rounded up, so a factor of 0.75
            // gives 61.5 and then 62.
            BasketballActivity.setAdPosition((int)Math.Ceiling(82 * AEGame.min));

            // Reapplies the same ad position each time this screen becomes Active again, because
            // other code, such as onLineEntryReleased, moves the ad elsewhere.
            StateChanged += new EventHandler<ScreenStateChangedEventArgs>(HighScoreScreen_StateChanged);
            contentManager = new ContentManager(Main.Current.Services, "Content");
            BackKeyPressed += new EventHandler<CancelEventArgs>(Screen_BackKeyPressed);

            font = contentManager.Load<SpriteFont>(Resources.F_main);

            // Three layers stack by ZIndex: background at 1, buttons at 2 and score labels at 3,
            // so the text draws above both.
            Layer bgLayer = CreateLayer();
            bgLayer.ZIndex = 1;

            Layer GlobalLayer = CreateLayer();
            GlobalLayer.ZIndex = 2;

            dataLayer = CreateLayer();
            dataLayer.ZIndex = 3;

            background = new Background();
            bgLayer.AddChild(background);

            btnClassic = new Button();
            // The three mode tabs share y = 166. They start with their unselected textures, and
            // ShowScore swaps in the highlighted one at the end of LoadContent.
            btnClassic.Position = new Vector2(0, 166);
            btnClassic.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_classic, "Classic"));
            btnClassic.Pressed += new EventHandler<TouchEventArgs>(btnClassic_Pressed);
            btnClassic.Released += new EventHandler<TouchEventArgs>(btnClassic_Released);
            GlobalLayer.AddChild(btnClassic);

            btn50 = new Button();
            btn50.Position = new Vector2(107, 166);
            btn50.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge50, "Classic"));
            btn50.Pressed += new EventHandler<TouchEventArgs>(btn50_Pressed);
            btn50.Released += new EventHandler<TouchEventArgs>(btn50_Released);
            GlobalLayer.AddChild(btn50);

            btn100 = new Button();
            btn100.Position = new Vector2(288, 166);
            btn100.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge100, "Classic"));
            btn100.Pressed += new EventHandler<TouchEventArgs>(btn100_Pressed);
            btn100.Released += new EventHandler<TouchEventArgs>(btn100_Released);
            GlobalLayer.AddChild(btn100);

            reset = contentManager.Load<Texture2D>(string.Format(Resources.T_button_clearscore, "Classic"));
            resetOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_clearscoreOn, "Classic"));
            resetMenuEntry = new Button();
            // Centers the button on x = 240, so a 200-pixel-wide texture gives x = 240 - 100 =
            // 140.
            resetMenuEntry.Position = new Vector2(240 - reset.Width / 2, 598);
            resetMenuEntry.Background = reset;
            resetMenuEntry.Pressed += new EventHandler<TouchEventArgs>(ResetMenuEntrySelected);
            resetMenuEntry.Released += new EventHandler<TouchEventArgs>(ResetMenuEntryReleased);
            GlobalLayer.AddChild(resetMenuEntry);
            // 메뉴 항목 작성
            menu = contentManager.Load<Texture2D>(string.Format(Resources.T_button_menu, "Classic"));
            menuOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_menuOn, "Classic"));
            menuMenuEntry = new Button();
            menuMenuEntry.Background = menu;
            menuMenuEntry.Pressed += new EventHandler<TouchEventArgs>(MenuMenuEntrySelected);
            menuMenuEntry.Released += new EventHandler<TouchEventArgs>(MenuMenuEntryReleased);
            menuMenuEntry.Position = new Vector2(24, 700);
            GlobalLayer.AddChild(menuMenuEntry);

            // 메뉴 항목 작성
            onLine = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_online, "Classic"));
            onLineOn = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_online_on, "Classic"));
            onLineMenuEntry = new Button();
            onLineMenuEntry.Position = new Vector2(264, 700);
            onLineMenuEntry.Background = onLine;
            onLineMenuEntry.Pressed += new EventHandler<TouchEventArgs>(onLineEntrySelected);
            onLineMenuEntry.Released += new EventHandler<TouchEventArgs>(onLineEntryReleased);
            GlobalLayer.AddChild(onLineMenuEntry);

            // Must run after every control above exists, because ShowScore sets the tab and
            // background textures and fills dataLayer. The first table shown is classic mode.
            ShowScore(Config.MODE_CLASSIC_NO);
            this.currentShowScore = Config.MODE_CLASSIC_NO;

            base.LoadContent();
        }

        private void HighScoreScreen_StateChanged(object sender, ScreenStateChangedEventArgs e)
        {
            if (e.CurrentState == ScreenState.Active)
            {
                BasketballActivity.setAdPosition((int)Math.Ceiling(82 * AEGame.min));
            }
        }

        /// <summary>
        /// Draws the table for one mode. It highlights that mode's tab, resets the other two, and
        /// loads either the classic background or the background shared by both challenge modes. It
        /// then replaces all labels on dataLayer with at most eight rows. An index matching no case
        /// changes no textures but still fetches and lists that mode's scores.
        /// </summary>
        private void ShowScore(int modeIndex)
        {
            currentShowScore = modeIndex;

            switch (modeIndex)
            {
                case Config.MODE_CLASSIC_NO:
                    background.Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_highscore_classic, "Classic"));
                    btnClassic.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_classic_on, "Classic"));
                    btn50.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge50, "Classic"));
                    btn100.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge100, "Classic"));
                    break;
                case Config.MODE_GOAL50_NO:
                    background.Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_highscore_challenge, "Classic"));
                    btnClassic.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_classic, "Classic"));
                    btn50.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge50_on, "Classic"));
                    btn100.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge100, "Classic"));
                    break;
                case Config.MODE_GOAL100_NO:
                    background.Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_highscore_challenge, "Classic"));
                    btnClassic.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_classic, "Classic"));
                    btn50.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge50, "Classic"));
                    btn100.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge100_on, "Classic"));
                    break;
            }
            // Rows appear in the order the leaderboard returns them.
            List<BasketGameData> datas = BasketLeaderboard.Current.GetList(Main.Current.GameModes[modeIndex]);

            var color = new Color(231, 230, 105);
            // Both offsets are zero, so each label sits at its literal coordinates.
            var nickOffset = Vector2.Zero;
            var numberOffset = Vector2.Zero;

            dataLayer.Clear();
            int index = 0;
            // Each row places five labels at the same y: score at x = 400, FG at 325, missed at
            // 240, made at 160 and nickname at 38. Rows are 37 pixels apart from y = 276, so the
            // fourth row (index 3) sits at y = 387.
            foreach (var data in datas)
            {
                // Classic mode shows the raw score; the other modes treat the score as a count of
                // seconds.
                var l = new Label();
                // A time score of 95 shows as 01:35, whatever the device's time zone.
                l.Text = (modeIndex == Config.MODE_CLASSIC_NO) ? data.Score.ToString() : converted.AddSeconds(data.Score).ToString("mm:ss");
                l.Color = Color.White;
                l.Position = new Vector2(400, 276 + index * 37) + nickOffset;
                dataLayer.AddChild(l);

                var l1 = new Label();
                // FG is held in tenths: 475 shows as 47.5, and the format pads to two digits so 52
                // shows as 05.2.
                l1.Text = (data.FG / 10f).ToString("00.0");
                l1.Color = Color.White;
                l1.Position = new Vector2(325, 276 + index * 37) + numberOffset;
                dataLayer.AddChild(l1);

                var l2 = new Label();
                l2.Text = data.Missed.ToString();
                l2.Color = Color.White;
                l2.Position = new Vector2(240, 276 + index * 37) + numberOffset;
                dataLayer.AddChild(l2);

                var l3 = new Label();
                l3.Text = data.made.ToString();
                l3.Color = Color.White;
                l3.Position = new Vector2(160, 276 + index * 37) + numberOffset;
                dataLayer.AddChild(l3);

                // A null nickname is shown as Player1.
                var nickname = (data.Nickname == null) ? "Player1" : data.Nickname;
                // A name wider than 120 pixels gets two dots appended. Then the character just
                // before the dots (Length - 3) is removed until the whole string fits, so
                // Basketballer becomes Basketballer.. then Basketballe.. and so on. The name keeps
                // its start and always ends with the dots.
                if (font.MeasureString(nickname).X > 120)
                {
                    nickname += "..";

                    while (font.MeasureString(nickname).X > 120)
                    {
                        nickname = nickname.Remove(nickname.Length - 3, 1);
                    }
                }

                var l4 = new Label();
                l4.Text = nickname;
                l4.Color = color;
                l4.Position = new Vector2(38, 276 + index * 37) + numberOffset;
                dataLayer.AddChild(l4);

                index++;

                // Stops after the eighth row, so longer lists are cut off.
                if (index == 8)
                {
                    break;
                }
            }


        }

        /// <summary>
        /// Releases every asset loaded through contentManager, including the textures currently on
        /// the buttons, before the base cleanup.
        /// </summary>
        public override void UnloadContent()
        {
            contentManager.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// Restores the normal texture before leaving for the main menu.
        /// </summary>
        void MenuMenuEntryReleased(object sender, TouchEventArgs e)
        {
            menuMenuEntry.Background = menu;
            Navigate(new MainMenuScreen());
        }
        /// <summary>
        /// Restores the normal texture, then opens ResetConfirmScreen as a popup, passing this
        /// instance to it.
        /// </summary>
        void ResetMenuEntryReleased(object sender, TouchEventArgs e)
        {
            resetMenuEntry.Background = reset;
            ResetConfirmScreen confirmScreen = new ResetConfirmScreen(this);
            Popup(confirmScreen);
        }

        /// <summary>
        /// Leaves for the shared HighScoreScreen, which lists scores by mode index.
        /// </summary>
        void onLineEntryReleased(object sender, TouchEventArgs e)
        {
            SpriteFont font = Get<SpriteFont>("icon",
       "modefont");
            // With DefaultCharacter set, characters missing from the font are drawn as * instead
            // of making text measuring or drawing throw.
            font.DefaultCharacter = '*';


            HighScoreScreen screen = new HighScoreScreen
            {
                HSModeFont = font,
                Name = "highscoreScreen",
                Orientation = DisplayOrientation.Portrait
            };

            //HighScoreScreen는 통합객체로 종료시 BasketballHighScoreScreen으로 돌아오지 않는다. 버젼 문제인듯

            screen.LocalBackScreen = new BasketballHighScoreScreen();
            // Both the back screen and the back-key handler supply a fresh
            // BasketballHighScoreScreen, so returning reloads content and shows the classic table
            // again.
            screen.highScoreListType = HighScoreListType.ModeIndex;
            screen.BackKeyPressed += new EventHandler<CancelEventArgs>(highscoreScreen_BackKeyPressed);
            // Moves the ad to the bottom using the back buffer height before navigating; a
            // returning screen sets it again in LoadContent.
            BasketballActivity.setAdPositionBottom(Context.Graphics.PreferredBackBufferHeight);
            Navigate(screen);
        }

        /// <summary>
        /// The sender is the online screen, so the navigation starts from it; the Cancel flag is
        /// left untouched.
        /// </summary>
        void highscoreScreen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            (sender as GameScreen).Navigate(new BasketballHighScoreScreen());
        }

        void profileMenuEntryReleased(object sender, TouchEventArgs e)
        {
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_profile, "Classic"));
        }
        void profileMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_profile_on, "Classic"));
        }
        /// <summary>
        /// Each press swaps in the highlighted texture, and the matching release handler puts the
        /// normal one back.
        /// </summary>
        void onLineEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            onLineMenuEntry.Background = onLineOn;
        }
        void MenuMenuEntrySelected(object sender, TouchEventArgs e)
        {
            menuMenuEntry.Background = menuOn;
        }
        void ResetMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            resetMenuEntry.Background = resetOn;
        }

        void btnClassic_Pressed(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_classic_on, "Classic"));
        }

        /// <summary>
        /// On release the tab's normal texture is restored first, then ShowScore sets the
        /// highlighted texture on the chosen tab, so the released tab ends up highlighted.
        /// </summary>
        void btnClassic_Released(object sender, TouchEventArgs e)
        {
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_classic, "Classic"));
            ShowScore(Config.MODE_CLASSIC_NO);
        }

        void btn50_Pressed(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge50_on, "Classic"));

        }

        void btn50_Released(object sender, TouchEventArgs e)
        {
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge50, "Classic"));
            ShowScore(Config.MODE_GOAL50_NO);
        }
        void btn100_Pressed(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge100_on, "Classic"));
        }

        void btn100_Released(object sender, TouchEventArgs e)
        {
            (sender as Button).Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_challenge100, "Classic"));
            ShowScore(Config.MODE_GOAL100_NO);
        }

        /// <summary>
        /// Clears the stored scores of the mode on screen only and empties the labels, while the
        /// tab highlight and background stay as they are. An unmatched currentShowScore clears no
        /// leaderboard but still empties the table.
        /// </summary>
        public void Reset()
        {
            switch (currentShowScore)
            {
                case Config.MODE_CLASSIC_NO:
                    BasketLeaderboard.Current.Clear(Main.Current.GameModes[Config.MODE_CLASSIC_NO]);
                    break;
                case Config.MODE_GOAL50_NO:
                    BasketLeaderboard.Current.Clear(Main.Current.GameModes[Config.MODE_GOAL50_NO]);
                    break;
                case Config.MODE_GOAL100_NO:
                    BasketLeaderboard.Current.Clear(Main.Current.GameModes[Config.MODE_GOAL100_NO]);
                    break;
            }

            dataLayer.Clear();
        }

        /// <summary>
        /// Hardware back goes straight to the main menu; e.Cancel is not set.
        /// </summary>
        void Screen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            Navigate(new MainMenuScreen());
            
        }

        /// <summary>
        /// Updates the state of this object.
        /// </summary>
        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Update(elapsedTime, totalTime);
        }
        /// <summary>
        /// Draws this screen.
        /// </summary>
        /// <param name="elapsedTime">Time elapsed since the last call to Update.</param>
        /// <param name="totalTime">Total amount of time passed since the game started.</param>
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Draw(spriteBatch, elapsedTime, totalTime);
        }

    }
}
