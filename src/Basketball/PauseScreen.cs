/*
 * Pause overlay for a running GameplayScreen, created with that screen so it can close it later.
 * The constructor sets variableBank.IsPause, and the resume button and the back key both hide the
 * ad, clear IsPause and exit only this screen. The menu and mode buttons instead exit the gameplay
 * screen and navigate to MainMenuScreen or ModeScreen. Sound and vibration are each a pair of on
 * and off buttons drawn at the same spot, with only one shown at a time. A tap flips the shared
 * variableBank flag, swaps which button is visible, and saves the choice through
 * StateManager.Shared. The background is picked by Config.CurrentMode, while every button texture
 * uses the "Classic" variant.
 */
using System;
using System.Linq;

using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework.UI.Control;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Basketball;

namespace MelraRel.Basketball
{
    public class PauseScreen : GameScreen
    {
        private Button menuMenuEntry;
        private Button resumeMenuEntry;
        private Button modeMenuEntry;
        /// <summary>
        /// The sound pair: musicMenuEntry is shown while sound is on and musicOffMenuEntry while it
        /// is off. The vibration pair below works the same way.
        /// </summary>
        private Button musicMenuEntry;
        private Button musicOffMenuEntry;
        private Button vibrationMenuEntry;
        private Button vibrationOffMenuEntry;
        /// <summary>
        /// The paused screen, kept so that the menu and mode paths can call ExitScreen on it before
        /// navigating away.
        /// </summary>
        private GameplayScreen gameplayScreen;
        private ContentManager contentManager;

        /// <summary>
        /// IsPause is set on construction, before LoadContent. Only the resume and back-key
        /// handlers clear it.
        /// </summary>
        public PauseScreen(GameplayScreen gameplayScreen)
        {
            Orientation = DisplayOrientation.PortraitUp;
            Main.Current.variableBank.IsPause = true;
            this.gameplayScreen = gameplayScreen;
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        protected override void LoadContent()
        {
            contentManager = new ContentManager(Main.Current.Services, "Content");
            BackKeyPressed += new EventHandler<System.ComponentModel.CancelEventArgs>(Screen_BackKeyPressed);
            // Shows the ad and sets its position to 0; the resume and back paths hide it again.
            BasketballActivity.show();
            BasketballActivity.setAdPosition(0);
            Layer backgroundLayer = CreateLayer();
            backgroundLayer.ZIndex = 1;
            Layer foregroundLayer = CreateLayer();
            foregroundLayer.ZIndex = 2;

            // Background
            backgroundLayer.AddChild(new Background { Image = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_paused, Config.CurrentMode)) });

            //building navigate menu button  
            Texture2D menu = contentManager.Load<Texture2D>(string.Format(Resources.T_homepage_button_menu, "Classic"));
            menuMenuEntry = new Button();            
            menuMenuEntry.Background = menu;
            // Buttons stack in a column at x 141: resume at y 395, mode at 476, and menu at 559.
            // The toggles share a row near y 311.
            menuMenuEntry.Position = new Vector2(141, 559);
            menuMenuEntry.Pressed += new EventHandler<TouchEventArgs>(MenuMenuEntrySelected);
            // Pressed swaps in the highlighted texture; Released performs the navigation.
            menuMenuEntry.Released += new EventHandler<TouchEventArgs>(menuMenuEntry_Released);            
            foregroundLayer.AddChild(menuMenuEntry);

            //building mode menuEntry
            Texture2D mode = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_mode, "Classic"));
            modeMenuEntry = new Button();
            modeMenuEntry.Background = mode;
            modeMenuEntry.Position = new Vector2(141, 476);
            modeMenuEntry.Pressed += new EventHandler<TouchEventArgs>(modeMenuEntrySelected);
            modeMenuEntry.Released += new EventHandler<TouchEventArgs>(modeMenuEntry_Released);    
            foregroundLayer.AddChild(modeMenuEntry);

            //building resume menu entry
            Texture2D resume = contentManager.Load<Texture2D>(string.Format(Resources.T_bnt_resume, "Classic"));
            resumeMenuEntry = new Button();            
            resumeMenuEntry.Background = resume;
            resumeMenuEntry.Position = new Vector2(141, 395);
            resumeMenuEntry.Pressed += new EventHandler<TouchEventArgs>(ResumeMenuEntrySelected);
            resumeMenuEntry.Released += new EventHandler<TouchEventArgs>(resumeMenuEntry_Released);      
            foregroundLayer.AddChild(resumeMenuEntry);
                       
            //building music menu entry
            Texture2D music = contentManager.Load<Texture2D>(string.Format(Resources.T_Sound, "Classic"));
            musicMenuEntry = new Button();
            musicMenuEntry.Background = music;
            musicMenuEntry.Position = new Vector2(137, 311);
            // Toggles subscribe only Released and have no highlighted texture. The on and off
            // buttons share one position, so visibility decides which one the player sees.
            musicMenuEntry.Released += new EventHandler<TouchEventArgs>(MusicMenuEntrySelected);       
            foregroundLayer.AddChild(musicMenuEntry);

            //building music off menu entry
            Texture2D musicOff = contentManager.Load<Texture2D>(string.Format(Resources.T_SoundOff, "Classic"));
            musicOffMenuEntry = new Button();
            musicOffMenuEntry.Background = musicOff;
            musicOffMenuEntry.Position = new Vector2(137, 311);
            musicOffMenuEntry.Released += new EventHandler<TouchEventArgs>(MusicOffMenuEntrySelected);      
            foregroundLayer.AddChild(musicOffMenuEntry);
            
            //building vibration menu entry
            Texture2D vibration = contentManager.Load<Texture2D>(string.Format(Resources.T_vibration, "Classic"));
            vibrationMenuEntry = new Button();            
            vibrationMenuEntry.Background = vibration;
            vibrationMenuEntry.Position = new Vector2(295, 312);   
            vibrationMenuEntry.Released += new EventHandler<TouchEventArgs>(vibrationMenuEntry_Released); 
            foregroundLayer.AddChild(vibrationMenuEntry);

            //building vibration off menu entry
            Texture2D vibrationOff = contentManager.Load<Texture2D>(string.Format(Resources.T_vibrationOff, "Classic"));
            vibrationOffMenuEntry = new Button();
            vibrationOffMenuEntry.Background = vibrationOff;
            vibrationOffMenuEntry.Position = new Vector2(295, 312);
            vibrationOffMenuEntry.Released += new EventHandler<TouchEventArgs>(vibrationOffMenuEntry_Released);       
            foregroundLayer.AddChild(vibrationOffMenuEntry);

            // Initial visibility mirrors the current flags, so exactly one button of each pair
            // starts visible.
            if (Main.Current.variableBank.IsPlaySound == true)
            {
                musicMenuEntry.Visible = true;
                musicOffMenuEntry.Visible = false;
            }
            else
            {
                musicMenuEntry.Visible = false;
                musicOffMenuEntry.Visible = true;
            }

            if (Main.Current.variableBank.IsPlayVibrate == true)
            {
                vibrationMenuEntry.Visible = true;
                vibrationOffMenuEntry.Visible = false;
            }
            else
            {
                vibrationMenuEntry.Visible = false;
                vibrationOffMenuEntry.Visible = true;
            }

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            contentManager.Unload();
            base.UnloadContent();
        }

        private void menuMenuEntry_Released(object sender, TouchEventArgs e)
        {         
            // Closes the paused game first, then replaces this screen with the main menu.
            gameplayScreen.ExitScreen();
            Navigate(new MainMenuScreen());            
        }

        private void resumeMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // Resume leaves the gameplay screen in place and exits only this overlay, returning
            // control to the game with IsPause cleared.
            BasketballActivity.hide();
            Main.Current.variableBank.IsPause = false;
            ExitScreen();
        }

        private void modeMenuEntry_Released(object sender, TouchEventArgs e)
        {
            // Same as the menu path, but goes to mode selection.
            gameplayScreen.ExitScreen();
            Navigate(new ModeScreen());
        }

        private void modeMenuEntrySelected(object sender, TouchEventArgs e)
        {
            // Unlike the menu button, the mode and resume buttons play their click on press rather
            // than on release.
            AudioManager.Current.PlaySoundEffect("button_click");
            modeMenuEntry.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_mode_on, "Classic"));
        }

        private void MenuMenuEntrySelected(object sender, TouchEventArgs e)
        {
            menuMenuEntry.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_homepage_button_menuOn, "Classic"));
        }        
        private void ResumeMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            resumeMenuEntry.Background = contentManager.Load<Texture2D>(string.Format(Resources.T_bnt_resumeOn, "Classic"));
        }
                
        private void MusicMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // Tapping the visible "on" button turns sound off. The click plays before the flag
            // changes.
            Main.Current.variableBank.IsPlaySound = false;
            musicOffMenuEntry.Visible = true;
            musicMenuEntry.Visible = false;

            //change sound effect preference
            StateManager.Shared.Set<bool>("IsPlaySound", Main.Current.variableBank.IsPlaySound);
            StateManager.Shared.Save();
            AudioManager.Current.IsPlaySounds = StateManager.Shared.Get<bool>("IsPlaySound");
        }
        private void MusicOffMenuEntrySelected(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // Tapping the visible "off" button turns sound back on, mirroring
            // MusicMenuEntrySelected.
            Main.Current.variableBank.IsPlaySound = true;
            musicOffMenuEntry.Visible = false;
            musicMenuEntry.Visible = true;

            //change sound effect preference
            StateManager.Shared.Set<bool>("IsPlaySound", Main.Current.variableBank.IsPlaySound);
            StateManager.Shared.Save();
            AudioManager.Current.IsPlaySounds = StateManager.Shared.Get<bool>("IsPlaySound");
        }

        private void vibrationOffMenuEntry_Released(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // Vibration is stored under "VibrationEnabled". Unlike sound, no AudioManager setting
            // is changed here; only the variableBank flag and the stored value change.
            Main.Current.variableBank.IsPlayVibrate = true;
            vibrationOffMenuEntry.Visible = false;
            vibrationMenuEntry.Visible = true;

            //change vibration preference
            StateManager.Shared.Set<bool>("VibrationEnabled", Main.Current.variableBank.IsPlayVibrate);
            StateManager.Shared.Save();
        }

        private void vibrationMenuEntry_Released(object sender, TouchEventArgs e)
        {
            AudioManager.Current.PlaySoundEffect("button_click");
            // Tapping the visible vibration button turns vibration off and shows its off button.
            Main.Current.variableBank.IsPlayVibrate = false;
            vibrationOffMenuEntry.Visible = true;
            vibrationMenuEntry.Visible = false;

            //change vibration preference
            StateManager.Shared.Set<bool>("VibrationEnabled", Main.Current.variableBank.IsPlayVibrate);
            StateManager.Shared.Save();
        }

        private void Screen_BackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The back key behaves exactly like the resume button.
            BasketballActivity.hide();
            Main.Current.variableBank.IsPause = false;
            ExitScreen();
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {           
            // Adds nothing; the base class updates the buttons.
            base.Update(elapsedTime, totalTime);
        }

        /// <summary>
        /// Draws the game from background to foreground.
        /// </summary>
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // The base class draws both layers, background first.
            base.Draw(spriteBatch, elapsedTime, totalTime);
        }               
        
    }
}
