/*
 * Shows one page of a seven-page help sequence in portrait, with a background picked by game mode
 * and page, buttons for menu, previous, next and contact, and the app version in the bottom-right
 * corner. The page index arrives through the constructor and never changes during the screen's
 * life. Moving between pages builds a fresh HelpScreen with the neighbouring index. Each button
 * swaps to its "on" texture and sets a flag when pressed, and its action runs on release only if
 * that flag was set. All assets come from a content manager owned by this screen, which is emptied
 * on unload.
 */
using System;
using System.ComponentModel;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.XNA.Graphics;

using Android.Content;
using Basketball;

namespace MelraRel.Basketball
{
    public class HelpScreen : GameScreen
    {
        /// <summary>
        /// Page count: valid zero-based page indices run from 0 to 6, and the two ends decide which
        /// arrow buttons are hidden.
        /// </summary>
        private static readonly int helpLength = 7;
        private Button menuMenuEntry;
        private Button nextMenuEntry;
        private Button gobackMenuEntry;
        private Button contactUsMenuEntry;
        private Texture2D contactUs;
        private Texture2D contactUs_On;
        private Texture2D menu;
        private Texture2D menuOn;
        private Texture2D next;
        private Texture2D nextOn;
        private Texture2D goback;
        private Texture2D gobackOn;
        /// <summary>
        /// Each flag is set by its button's Pressed handler and checked by its Released handler, so
        /// a release acts only after a press on that same button.
        /// </summary>
        private bool isMenuTap;
        private bool isNextTap;
        private bool isBackTap;
        private bool isContactUsTap;
        private int page;
        private SpriteFont Arial_14_Font;
        private ContentManager contentManager;
        private Layer backgroundLayer;
        private long time;

        #region Initialization

        /// <summary>
        /// page is zero-based; LoadContent reads it to pick the background image and to decide
        /// which arrows show.
        /// </summary>
        public HelpScreen(int page)
        {
            Orientation = DisplayOrientation.Portrait;
            this.page = page;
        }

        protected override void LoadContent()
        {
            time = System.DateTime.Now.Ticks;

            contentManager = new ContentManager(Main.Current.Services, "Content");

            // Subscribed here and removed in UnloadContent; removing with a new delegate instance
            // works because delegates compare equal by target and method.
            this.BackKeyPressed += new EventHandler<CancelEventArgs>(Screen_BackKeyPressed);

            this.backgroundLayer = this.CreateLayer();
            this.backgroundLayer.ZIndex = 1;

            Layer layer = this.CreateLayer();
            layer.ZIndex = 2;

            // Scales 82 by AEGame.min and rounds up, so a min of 1.5 gives 123 and a min of 0.75
            // gives 62 (61.5 rounded up).
            int adHeight = (int)Math.Ceiling(AEGame.min * 82);
            BasketballActivity.setAdPosition(adHeight);

            Arial_14_Font = contentManager.Load<SpriteFont>(Resources.F_Arial_14);

            // The image name takes the current mode and a one-based page number, so page 0 loads
            // image 1 and page 6 loads image 7.
            backgroundLayer.AddChild(new Background()
            {
                Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_help, Config.CurrentMode, page + 1))
            });

            // Button textures are always formatted with "Classic", while the background follows
            // Config.CurrentMode.
            menu = contentManager.Load<Texture2D>(string.Format(Resources.T_button_menu, "Classic"));
            menuOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_menuOn, "Classic"));
            menuMenuEntry = new Button();
            menuMenuEntry.Position = new Vector2(141, 664);
            menuMenuEntry.Background = menu;
            menuMenuEntry.Pressed += new EventHandler<TouchEventArgs>(MenuMenuEntrySelected);
            menuMenuEntry.Released += new EventHandler<TouchEventArgs>(MenuMenuEntryReleased);
            layer.AddChild(menuMenuEntry);

            next = contentManager.Load<Texture2D>(string.Format(Resources.T_button_right, "Classic"));
            nextOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_rightOn, "Classic"));
            nextMenuEntry = new Button();
            nextMenuEntry.Position = new Vector2(400, 425);
            nextMenuEntry.Background = next;
            nextMenuEntry.Pressed += new EventHandler<TouchEventArgs>(nextMenuEntrySelected);
            nextMenuEntry.Released += new EventHandler<TouchEventArgs>(nextMenuEntryReleased);
            layer.AddChild(nextMenuEntry);

            goback = contentManager.Load<Texture2D>(string.Format(Resources.T_button_left, "Classic"));
            gobackOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_leftOn, "Classic"));
            gobackMenuEntry = new Button();
            gobackMenuEntry.Position = new Vector2(15, 425);
            gobackMenuEntry.Background = goback;
            gobackMenuEntry.Pressed += new EventHandler<TouchEventArgs>(gobackMenuEntrySelected);
            gobackMenuEntry.Released += new EventHandler<TouchEventArgs>(gobackMenuEntryReleased);
            layer.AddChild(gobackMenuEntry);


            contactUs = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_contactus, "Classic"));
            contactUs_On = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_contactus_on, "Classic"));
            contactUsMenuEntry = new Button();
            contactUsMenuEntry.Position = new Vector2(399, 8);
            contactUsMenuEntry.Background = contactUs;
            contactUsMenuEntry.Pressed += new EventHandler<TouchEventArgs>(ContactUsMenuEntrySelected);
            contactUsMenuEntry.Released += new EventHandler<TouchEventArgs>(ContactUsMenuEntryReleased);
            layer.AddChild(contactUsMenuEntry);


            // Hiding the arrows at either end keeps page within 0..6, since the arrow handlers
            // step the index without a range check.
            if (page == 0)
            {
                gobackMenuEntry.Visible = false;
            }

            if (page == helpLength - 1)
            {
                nextMenuEntry.Visible = false;
            }

            base.LoadContent();
        }


        public override void UnloadContent()
        {
            this.BackKeyPressed -= new EventHandler<CancelEventArgs>(Screen_BackKeyPressed);
            // Releases every asset loaded through this manager, including the font and the button
            // textures, so nothing on this screen may draw after this call.
            contentManager.Unload();

            base.UnloadContent();
        }
        #endregion

        #region Menu Entry Event Handlers
        void MenuMenuEntryReleased(object sender, TouchEventArgs e)
        {
            if (isMenuTap)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                Navigate(new MainMenuScreen());
            }
        }

        void gobackMenuEntryReleased(object sender, TouchEventArgs e)
        {
            if (isBackTap)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                // The prefix decrement also changes this screen's own page field before the new
                // screen receives it, so from page 3 the field becomes 2 and the new screen shows
                // page 2.
                Navigate(new HelpScreen(--page));
            }
        }

        void nextMenuEntryReleased(object sender, TouchEventArgs e)
        {
            if (isNextTap)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                Navigate(new HelpScreen(++page));
            }
        }

        void ContactUsMenuEntryReleased(object sender, TouchEventArgs e)
        {
            if (isContactUsTap)
            {
                AudioManager.Current.PlaySoundEffect("button_click");
                // Builds a send intent whose subject joins OS version, device ID, app version and
                // device name, giving "Basketball <os> support-<id>-<version>-<device>".
                // StartActivity then lets Android hand the intent to an app that handles sends.
                Intent ii = new Intent(Intent.ActionSend);
                ii.SetType("plain/text");
                ii.PutExtra(Intent.ExtraEmail, new String[] { "support@studio.example" });//设置邮件地址
                ii.PutExtra(Intent.ExtraSubject, "Basketball " + EnvironmentInformation.OSVersion +
                    " support-" + GetDeviceUniqueID() + "-" + EnvironmentInformation.AppVersion + "-" + EnvironmentInformation.DeviceName);
                Game.Activity.StartActivity(ii);
            }
        }

        /// <summary>
        /// A press only highlights the button and arms its flag; the action itself waits for
        /// Released.
        /// </summary>
        void MenuMenuEntrySelected(object sender, TouchEventArgs e)
        {
            menuMenuEntry.Background = menuOn;
            isMenuTap = true;
        }

        void gobackMenuEntrySelected(object sender, TouchEventArgs e)
        {
            gobackMenuEntry.Background = gobackOn;
            isBackTap = true;
        }

        void nextMenuEntrySelected(object sender, TouchEventArgs e)
        {
            nextMenuEntry.Background = nextOn;
            isNextTap = true;
        }

        void ContactUsMenuEntrySelected(object sender, TouchEventArgs e)
        {
            contactUsMenuEntry.Background = contactUs_On;
            isContactUsTap = true;
        }

        /// <summary>
        /// The hardware back key goes straight to the main menu from any help page, and setting
        /// Cancel tells the raising code the press was handled.
        /// </summary>
        void Screen_BackKeyPressed(object sender, CancelEventArgs e)
        {
            Navigate(new MainMenuScreen());
            e.Cancel = true;
        }
        #endregion

        #region Update and Draw
        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Update(elapsedTime, totalTime);
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            base.Draw(spriteBatch, elapsedTime, totalTime);

            // The version string is measured on every frame, so its position follows the length of
            // the text.
            Vector2 measure = Arial_14_Font.MeasureString(Resources.M_version_prefix + EnvironmentInformation.AppVersion);
            Vector2 pad = new Vector2(10, 10);

            // Places the text's bottom-right corner 10 pixels in from the screen's bottom-right;
            // on a 480x800 screen, text measuring 100x20 starts at (370, 770).
            Vector2 position = AEGame.ScreenSize - measure - pad;



            spriteBatch.Begin();
            spriteBatch.DrawString(Arial_14_Font, Resources.M_version_prefix + EnvironmentInformation.AppVersion, position, Color.White);
            spriteBatch.End();

        }
        #endregion

        /// <summary>
        /// Returns EnvironmentInformation.DeviceId unchanged; ContactUsMenuEntryReleased puts the
        /// result into the support mail subject.
        /// </summary>
        public static string GetDeviceUniqueID()
        {
            return EnvironmentInformation.DeviceId;
        }
    }
}
