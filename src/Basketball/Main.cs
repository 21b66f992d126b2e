/*
 * Runs the basketball game on top of the AEGame base. The constructor fixes a portrait,
 * full-screen, multisampled 30 fps loop. Initialize restores or creates the VariableBank, sets up
 * the leaderboard, runs base initialization and then the launch routine. That routine updates
 * launch counters and reads sound and vibration settings from StateManager.Shared. It also starts
 * the looping background song and queues a loading screen chosen by the activity's isPaused flag.
 * LoadContent registers the font, sound effects and three score modes. OnDeactivated writes
 * gameplay state, the VariableBank and the focused screen's name back to the same shared store and
 * saves it, and the next launch reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelraRel.Android.GameFramework.XNA;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.AEHighScore;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Microsoft.Xna.Framework.Media;

using Basketball;
using MelraRel.Android.GameFramework.XNA.Ad.Helpers;

namespace MelraRel.Basketball
{
    public class Main : AEGame
    {
        private const int AD_RETRY_TIMESPAN = 30;

        public bool IsApplicationInstancePreserved;
        public bool restore = false;
        public Song backgroundSong;
        private bool isDeactivated = false;
        private Config config;
        private float DrawTime = 0;
        List<string> strs = new List<string>();
        public static Main Current{get;private set;}
        public VariableBank variableBank{get;set;}
        public Config Config {
            get {
                return this.config;
            }
            set {
                this.config = value;
            }
        }
        /// <summary>
        /// A translation by the zero vector, so this is the identity matrix; GlobalMatrix starts
        /// from it.
        /// </summary>
        public static readonly Matrix DefaultMatrix = Matrix.CreateTranslation (Vector3.Zero);
        private Matrix globalMatrix = DefaultMatrix;
        
        
        public Main () : base ()
        {
            Current = this;
            this.Config = new Config ();
            Config.CurrentMode = "Classic";
            Content.RootDirectory = "Content";
            // 333333 ticks of 100 ns is about 33.3 ms, so with the fixed time step Update runs
            // roughly 30 times per second.
            TargetElapsedTime = TimeSpan.FromTicks( 333333 );
            IsFixedTimeStep = true;
            // While the game is inactive, the loop sleeps one second between ticks.
            InactiveSleepTime = TimeSpan.FromSeconds (1d);
            IsFullScreen = true;
            Graphics.IsFullScreen = true;
            // Works with PreferMultiSampling below: once the device exists, the handler requests 4
            // samples.
            Graphics.DeviceCreated += new EventHandler<EventArgs> (Graphics_DeviceCreated);
            Graphics.SupportedOrientations = DisplayOrientation.Portrait;
            this.changeGraphicsSize (DisplayOrientation.Portrait);
            Graphics.PreferMultiSampling = true;
            Graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
            UpdateCheck = true;
            Deactivated += new EventHandler<EventArgs> (Game_Deactivated);
            
            
            Exiting += new EventHandler<EventArgs>(SetUserIdleDetectionMode_Exiting);
           
        }

        #region Lifecycle
        
        void Game_Deactivated (object sender, EventArgs e)
        {
        }
        
        void Graphics_DeviceCreated (object sender, EventArgs e)
        {
            Graphics.GraphicsDevice.PresentationParameters.MultiSampleCount = 4;
        }
        
        protected override void Initialize ()
        {
            // Restores the VariableBank stored by OnDeactivated, or starts a new one when the
            // stored value is null.
            if(StateManager.Shared.Get<VariableBank> ("variableBank")==null)
            {
                variableBank = new VariableBank ();
                
            }
            else
            {
                variableBank=StateManager.Shared.Get<VariableBank> ("variableBank");
            }
            
            InitializeLeaderBoard ();
            base.Initialize ();
            
            // Runs after base initialization because it plays backgroundSong, which LoadContent
            // assigns, and it needs variableBank from above.
            AEGame_Launching ();
        }

        protected override void LoadContent ()
        {
            DefaultFont = Content.Load<SpriteFont> (Resources.F_main);
            // Characters missing from the font are drawn as '*' instead of making string drawing
            // throw.
            DefaultFont.DefaultCharacter= '*';
            backgroundSong = Content.Load<Song> (Resources.A_background);
            AudioManager.Current.AddSoundEffect ("button_click", Content.Load<SoundEffect> (Resources.A_button_click));
            AudioManager.Current.AddSoundEffect ("landing", Content.Load<SoundEffect> (Resources.A_landing));
            AudioManager.Current.AddSoundEffect ("goal", Content.Load<SoundEffect> (Resources.A_goal));
            AudioManager.Current.AddSoundEffect ("timeout", Content.Load<SoundEffect> (Resources.A_timeout));
            AudioManager.Current.AddSoundEffect ("gameover", Content.Load<SoundEffect> (Resources.A_gameover));
            AudioManager.Current.AddSoundEffect ("newrecord", Content.Load<SoundEffect> (Resources.A_newrecord));

            AudioManager.Current.AddSoundEffect ("alarm", Content.Load<SoundEffect> (Resources.A_alarm));
            AudioManager.Current.AddSoundEffect ("hithoop", Content.Load<SoundEffect> (Resources.A_hithoop));
            AudioManager.Current.AddSoundEffect ("hitwall", Content.Load<SoundEffect> (Resources.A_hitwall));
            AudioManager.Current.AddSoundEffect ("start", Content.Load<SoundEffect> (Resources.A_start));

            AudioManager.Current.AddSoundEffect ("shoot", Content.Load<SoundEffect> (Resources.A_shoot));
   			
   			AudioManager.Current.AddSoundEffect ("wowo", Content.Load<SoundEffect> (Resources.A_wowo));
   			AudioManager.Current.AddSoundEffect ("plause", Content.Load<SoundEffect> (Resources.A_plause));
   			
   			AudioManager.Current.AddSoundEffect ("splash", Content.Load<SoundEffect> (Resources.A_splash));
   			AudioManager.Current.IsPlaySounds = true; 
            

            // CurrentGameMode indexes this array with Config.MODE_CLASSIC_NO, the number the
            // classic mode is built with. Classic scores sort descending as plain numbers. The 50
            // and 100 challenges sort ascending and are shown as stopwatch times.
            GameModes = new GameMode [] { new GameMode (Config.MODE_CLASSIC_NO, "Basketball_Score_Android", Resources.M_classic, Order.Descending, ScoreFormat.NoFormating) ,
                new GameMode (Config.MODE_GOAL50_NO, "Basketball_50_Android", Resources.M_challenge50, Order.Ascending, ScoreFormat.UseStopwatch),
                new GameMode (Config.MODE_GOAL100_NO, "Basketball_100_Android", Resources.M_challenge100, Order.Ascending, ScoreFormat.UseStopwatch)
                    
            };
            CurrentGameMode = GameModes [Config.MODE_CLASSIC_NO];
            RecommendGameManager.Initialize (GraphicsDevice, id: Config.APP_ID);
        }

        #endregion

        #region Game Setup

		private void AEGame_Launching ()
		{
		    // Every launch, including a rebuild after a pause, increments both runCount and
		    // LaunchCount.
		    int runCount= StateManager.Shared.Get<int>("runCount");
		    StateManager.Shared.Set<int>("runCount",runCount + 1);

		    // A cold start always lands on the main menu. After a pause, the FocusScreen name
		    // saved by OnDeactivated is left in place.
		    if (!((BasketballActivity)Game.Activity).isPaused)
		        StateManager.Shared.Set<string>("FocusScreen", "MainMenuScreen");
		    
			int LaunchCount= StateManager.Shared.Get<int>("LaunchCount");
			StateManager.Shared.Set<int>("LaunchCount", LaunchCount+=1);

			// Sound defaults to on when no preference was stored, and the result is copied into
			// variableBank.
			if(StateManager.Shared.Contains("IsPlaySound"))
                AudioManager.Current.IsPlaySounds = StateManager.Shared.Get<bool>("IsPlaySound");
            else
                AudioManager.Current.IsPlaySounds=true;
            variableBank.IsPlaySound = AudioManager.Current.IsPlaySounds;
            // The song starts only if the game controls the media player, sounds are on, no other
            // music is active and it is not already playing. It then loops.
            if (MediaPlayer.GameHasControl && AudioManager.Current.IsPlaySounds && !BasketballActivity.isMusicActive() && MediaPlayer.State != MediaState.Playing)
            {
                MediaPlayer.Play(backgroundSong);
                MediaPlayer.IsRepeating = true;
            }
			
			// Vibration likewise defaults to on when no VibrationEnabled value was stored.
			if(StateManager.Shared.Contains("VibrationEnabled"))
                variableBank.IsPlayVibrate = StateManager.Shared.Get<bool>("VibrationEnabled");
            else
                variableBank.IsPlayVibrate=true;

            restore = false;
            // A resumed game gets BackLoadingScreen and a cold start gets LoadingScreen. isPaused
            // is cleared afterwards, so the flag affects one relaunch only.
            if (((BasketballActivity)Game.Activity).isPaused) {
                
                Screens.AddScreen (new BackLoadingScreen ());
                isDeactivated = false;
            } else {
                Screens.AddScreen(new LoadingScreen ());
            }
            
            ((BasketballActivity)Microsoft.Xna.Framework.Game.Activity).isPaused = false;
            
		}

        #endregion

        #region Updates

        protected override void OnActivated (object sender, EventArgs args)
        {
            base.OnActivated (sender, args);
        }

        /// <summary>
        /// Saves what the next Main needs, since the activity builds a new one after a pause. That
        /// means the gameplay screen's own state, the VariableBank and the focused screen's type
        /// name, and then Save persists the store.
        /// </summary>
        protected override void OnDeactivated (object sender, EventArgs args)
        {
            base.OnDeactivated (sender, args);
            isDeactivated = true;
            if (RecommendGameManager.Current != null) RecommendGameManager.Current.OnDeactivated ();
            if (Screens.Count > 0) {    
                GameplayScreen gameplayScreen = (GameplayScreen)Screens.GetScreen ("GameplayScreen");
                if (gameplayScreen != null)
                    gameplayScreen.SaveState();
            }
            StateManager.Shared.Set<VariableBank> ("variableBank", variableBank);
            if (Screens.FocusScreen != null) {
                StateManager.Shared.Set<string> ("FocusScreen", Screens.FocusScreen.GetType ().Name);
               
            }
            
  
            StateManager.Shared.Save ();
        }

        protected override void OnExiting (object sender, EventArgs args)
        {
            base.OnExiting (sender, args);
        }

        protected override void Update (GameTime gameTime)
        {
            base.Update (gameTime);
        }

        protected override void Draw (GameTime gameTime)
        {
            try {
                // The screen is cleared to black every frame before the base draws. Any exception
                // from either step is caught and that frame is skipped.
                GraphicsDevice.Clear (Color.Black);
                base.Draw (gameTime);
            } catch (Exception e) {}
        }

        #endregion

        public Matrix  GlobalMatrix {
            get {
                return this.globalMatrix;
            }            
            set {
                this.globalMatrix=value;
            }
        }

        #region User Idle Detection

        public void SetUserIdleDetectionMode_Exiting (object sender, EventArgs args)
        {
        }

        #endregion

        #region Score Loop Initialize

        private void InitializeScoreLoop ()
        {
        }
        #endregion

        #region Leaderboard Initlialize

        private void InitializeLeaderBoard ()
        {
            // Uses the same Config.APP_ID that LoadContent passes to RecommendGameManager, and
            // runs before base initialization.
            Leaderboard.Current.HighScoreAppId = Config.APP_ID;
            Leaderboard.Current.Initialize ();
        }
        #endregion
    }
}
