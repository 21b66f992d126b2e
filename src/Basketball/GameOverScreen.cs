/*
 * Shows the portrait end-of-game results for the latest stored game of the current mode, choosing
 * a "new record" or plain background depending on whether that game beat the stored best.
 * LoadContent may also show an interstitial ad; if the ad is not ready, it leaves a countdown for
 * Update to retry. Each button works as a press/release pair: Pressed swaps in the highlighted
 * texture and sets a flag, and Released acts only when that flag is set, going to gameplay, the
 * main menu or a high-score screen. Tapping the input box opens the system keyboard, whose
 * callback filters the name, saves it and updates the stored game; Draw then copies the name onto
 * the label every frame.
 */
using System;
using System.Text.RegularExpressions;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework.XNA.AEHighScore;
using MelraRel.Android.GameFramework.XNA.UI;
using MelraRel.WP7.GameFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Basketball;
using MelraRel.Android.GameFramework.XNA.Ad.Helpers;

namespace MelraRel.Basketball
{
	public class GameOverScreen : GameScreen
	{
		private SpriteFont bigFont;
		private SpriteFont normalFont;
		private SpriteFont modeFont;

		private Texture2D menu;
		private Texture2D menuOn;
		private Texture2D replay;
		private Texture2D replayOn;
		private Texture2D submit;
		private Texture2D submitOn;

		private Button menuMenuEntry;
		private Button replayMenuEntry;
		private Button submitMenuEntry;
		private Button inputBoxMenuEntry;
		private Button nameMenuEntry;

		private bool isReplayTap = false;
		private bool isMenuTap = false;
		private bool isSubmitTap = false;

		private string input = "";
		private BasketGameData currentGameData;
		private int highestScore;
		/// <summary>
		/// Used only as a zero point so a count of seconds can be formatted as mm:ss; for example,
		/// 83 seconds gives "01:23", and 3700 seconds gives "01:40" because mm is minutes within
		/// the hour.
		/// </summary>
		private DateTime converted = new DateTime(1970,1,1,0,0,0,0);

		/// <summary>
		/// Zero means no pending ad; LoadContent sets 1 to start a retry window that Update grows
		/// in milliseconds.
		/// </summary>
		private int waitTime = 0;

		private ContentManager contentManager;

		private VariableBank variableBank;
		public GameOverScreen()
		{
			Orientation = DisplayOrientation.Portrait;			
		}

		protected override void LoadContent ()
		{
			// A screen-owned ContentManager lets UnloadContent release exactly the fonts and
			// textures loaded here, so those fields must not be used after unloading.
			contentManager = new ContentManager (Main.Current.Services,"Content");
			variableBank = Main.Current.variableBank;

			this.BackKeyPressed += Screen_BackKeyPressed;

			// The flag lives on the activity, so it stays set across screens; the ad logic runs
			// only while no interstitial has been shown.
			if (!((BasketballActivity)Game.Activity).isIsAdShowd) {
				if (!AdmobHelper.IsAdIsReady ())
					BasketballActivity.createInterstitialAd ();
						
				Random rand = new Random ();
				// Next(10) yields 0 to 9, so values 0 to 6 pass, giving a 7-in-10 chance of trying
				// to show the ad.
				if (rand.Next (10) < 7) {
					if (AdmobHelper.IsAdIsReady ()) {
						((BasketballActivity)Game.Activity).isIsAdShowd = true;
						AdmobHelper.showIsAd ();
					} else{
						waitTime = 1;
					}				
				}
			}

			BasketballActivity.show ();
			// The banner offset is 92 scaled by AEGame.min and rounded up; for example, a min of
			// 1.5 gives 138.
			BasketballActivity.setAdPosition ((int)Math.Ceiling ((double)(92f*AEGame.min)));

			bigFont = contentManager.Load<SpriteFont> (Resources.F_gameoverbigscore);	
			normalFont = contentManager.Load<SpriteFont> (Resources.F_main);
			modeFont = contentManager.Load<SpriteFont> (Resources.F_harlow50);

			// Any ModeNo other than the two goal modes falls through to the classic record.
			if (variableBank.ModeNo == Config.MODE_GOAL50_NO) {
				currentGameData = BasketLeaderboard.Current.GetLatest (Main.Current.GameModes [Config.MODE_GOAL50_NO]);
			} else if (variableBank.ModeNo == Config.MODE_GOAL100_NO) {
				currentGameData = BasketLeaderboard.Current.GetLatest (Main.Current.GameModes [Config.MODE_GOAL100_NO]);
			} else {
				currentGameData = BasketLeaderboard.Current.GetLatest (Main.Current.GameModes [Config.MODE_CLASSIC_NO]);
			}
				
			var bgLayer = CreateLayer ();
			bgLayer.ZIndex = 1;
			var menuLayer = CreateLayer ();
			menuLayer.ZIndex = 2;

			if (StateManager.Shared.Contains ("Nickname")) {
				input = StateManager.Shared.Get<String> ("Nickname");
			} else {
				input = "Player1";
			}

			highestScore = Config.HighestScore;

			// ModeNo below 1 is scored as points, where higher wins; other modes store a time in
			// seconds, where lower wins and a best of 0 means no record yet. For example, a best
			// of 95 and a run of 80 selects the record background and sets the best to 80, shown
			// as 01:20.
			if (variableBank.ModeNo < 1) {
				if (currentGameData.Score > highestScore) {
					bgLayer.AddChild (new Background () {
						Image = contentManager.Load<Texture2D> (string.Format (Resources.T_bg_gameover_newrecord, Config.CurrentMode))
					});     
					// Only this screen's copy is raised; Draw and the submit path read it, and
					// Config.HighestScore is left unchanged here.
					highestScore = currentGameData.Score;
				} else {
					bgLayer.AddChild (new Background () {
						Image = contentManager.Load<Texture2D> (string.Format (Resources.T_bg_gameover, Config.CurrentMode))
					});  
				}
			} else {				
				if (highestScore == 0 || currentGameData.Score < highestScore) {
					bgLayer.AddChild (new Background () {
						Image = contentManager.Load<Texture2D> (string.Format (Resources.T_bg_gameover_newrecord, "Goal"))
					});
					highestScore = currentGameData.Score;
				} else {
					bgLayer.AddChild (new Background () {
						Image = contentManager.Load<Texture2D> (string.Format (Resources.T_bg_gameover, "Goal"))
					});
				}
			}
		
			// All button textures are loaded with "Classic", whatever the mode.
			menu = contentManager.Load<Texture2D> (string.Format (Resources.T_button_menu, "Classic"));
			menuOn = contentManager.Load<Texture2D> (string.Format (Resources.T_button_menuOn, "Classic"));

			menuMenuEntry = new Button ();
			// Fixed layout coordinates stack the buttons: submit at y 500, replay at 590, menu at
			// 680.
			menuMenuEntry.Position = new Vector2 (138,680);
			menuMenuEntry.Background = menu;
			menuMenuEntry.Pressed += MenuMenuEntrySelected;
			menuMenuEntry.Released += menuReleased;
			menuLayer.AddChild (menuMenuEntry);

			replay = contentManager.Load<Texture2D> (string.Format (Resources.T_button_play_again, "Classic"));
			replayOn = contentManager.Load<Texture2D> (string.Format (Resources.T_button_play_againOn, "Classic"));

			replayMenuEntry = new Button ();
			replayMenuEntry.Background = replay;
			replayMenuEntry.Position = new Vector2 (138,590);
			replayMenuEntry.Pressed += ReplayMenuEntrySelected;
			replayMenuEntry.Released += replayReleased;
			menuLayer.AddChild (replayMenuEntry);

			submit = contentManager.Load<Texture2D> (string.Format (Resources.T_bnt_submit, "Classic"));
			submitOn = contentManager.Load<Texture2D> (string.Format (Resources.T_bnt_submit_on, "Classic"));

			submitMenuEntry = new Button ();
			submitMenuEntry.Background = submit;
			submitMenuEntry.Position = new Vector2 (138,500);
			submitMenuEntry.Pressed += SubmitMenuEntrySelected;
			submitMenuEntry.Released += SumitReleased;
			menuLayer.AddChild (submitMenuEntry);

			Texture2D inputBox = contentManager.Load<Texture2D> (string.Format (Resources.T_inputbox, "Classic"));

			inputBoxMenuEntry = new Button ();
			inputBoxMenuEntry.Background = inputBox;
			inputBoxMenuEntry.Position = new Vector2 (101, 424);
			inputBoxMenuEntry.Pressed += BeginShowKeyboardInput;
			menuLayer.AddChild (inputBoxMenuEntry);

			// A label with no handlers; it starts with the record's nickname, and Draw overwrites
			// it with input whenever input is non-empty.
			nameMenuEntry = new Button ();
			nameMenuEntry.Text = currentGameData.Nickname.ToString ();
			nameMenuEntry.Color = Color.Black;
			nameMenuEntry.Position = new Vector2 (110, 436);
			menuLayer.AddChild (nameMenuEntry);

			base.LoadContent ();
		}
		public override void UnloadContent ()
		{
			contentManager.Unload ();
			base.UnloadContent ();
		}		

		private void replayReleased (object sender, TouchEventArgs e)
		{
			// Navigation happens only if Pressed fired on this same button first.
			if (isReplayTap) {
				// The banner is hidden and Main.Current.restore is cleared before a fresh gameplay
				// screen is created.
				BasketballActivity.hide();

				Main.Current.restore = false;
				AudioManager.Current.PlaySoundEffect ("button_click");
				this.Navigate (new GameplayScreen ());

			}
		}
		private void menuReleased (object sender, TouchEventArgs e)
		{
			if (isMenuTap) {
				this.Navigate (new MainMenuScreen ());
			}
		}
		private void SumitReleased (object sender, TouchEventArgs e)
		{			
			if (isSubmitTap) {		
				// Moves the banner to the bottom edge of the back buffer height.
				BasketballActivity.setAdPositionBottom (this.Context.Graphics.PreferredBackBufferHeight);
				AudioManager.Current.PlaySoundEffect ("button_click");

				GameData data = new GameData ();

				if (variableBank.ModeNo == Config.MODE_GOAL50_NO) {
					data.Mode = Main.Current.GameModes [Config.MODE_GOAL50_NO];
				} else if (variableBank.ModeNo == Config.MODE_GOAL100_NO) {
					data.Mode = Main.Current.GameModes [Config.MODE_GOAL100_NO];
				} else {
					data.Mode = Main.Current.GameModes [Config.MODE_CLASSIC_NO];	
				}

				data.Score = highestScore;
				data.Nickname = input;

				// Submits highestScore under the stored record's mode name, with a null callback.
				Leaderboard.Current.SubmitScore (currentGameData.Mode.ModeName, highestScore, null);	

				// Builds a high-score screen showing the local list, with
				// BasketballHighScoreScreen as its local back screen.
				var highscoreScreen = new HighScoreScreen () {
					HSModeFont = this.Get<SpriteFont> ("icon", "modefont"),
					Name = "highscoreScreen",
					Orientation = DisplayOrientation.Portrait,
					LocalBackScreen = new BasketballHighScoreScreen (),
					highScoreListType = HighScoreListType.Local
				};
				// Pressing Back on that screen makes it navigate to BasketballHighScoreScreen
				// instead of returning here.
				highscoreScreen.BackKeyPressed += highscoreScreen_BackKeyPressed;
				BasketballActivity.setAdPositionBottom (this.Context.Graphics.PreferredBackBufferHeight);
				this.Navigate (highscoreScreen);
			}
		}
		private void highscoreScreen_BackKeyPressed (object sender, EventArgs e)
		{
			(sender as GameScreen).Navigate (new BasketballHighScoreScreen ());
		}
		private void MenuMenuEntrySelected(object sender, MelraRel.Android.GameFramework.TouchEventArgs e)
		{			
			menuMenuEntry.Background = menuOn;
			isMenuTap = true;
		}
		private void ReplayMenuEntrySelected(object sender, MelraRel.Android.GameFramework.TouchEventArgs e)
		{			
			replayMenuEntry.Background = replayOn;
			isReplayTap = true;
		}
		private void SubmitMenuEntrySelected(object sender, MelraRel.Android.GameFramework.TouchEventArgs e)
		{			
			submitMenuEntry.Background = submitOn;
			isSubmitTap = true;
		}

		private void BeginShowKeyboardInput(object sender, TouchEventArgs e)
		{          
			// Opens the keyboard only when the Guide is not already visible, so two keyboard
			// sessions are not requested at once.
			if (!Guide.IsVisible) {
				try {

					PlayerIndex playerIndex = PlayerIndex.One;
					string title = Resources.M_basketball;
					string description = Resources.M_yourname;
					string defaultText = input;
					// Runs when the keyboard closes. A null result leaves input unchanged, but the
					// save and record update below still run.
					AsyncCallback callback = result => {
						String inputtext = Guide.EndShowKeyboardInput (result); 
						if (inputtext != null) {
							inputtext = inputtext.Trim ();
							// This regex string checks for valid 
							Regex pattern = new Regex (@"^[a-z0-9A-Z\s_\-\@\#\$\%\&\.\*]+$");
							// Input made only of letters, digits, whitespace and the listed
							// symbols is accepted; any other input keeps the previous name.
							if (pattern.IsMatch (inputtext)) {							
								var font = Main.Current.DefaultFont;
								// Drops the last character until the DefaultFont width is at most
								// 200, so a name measuring 230 loses characters one at a time
								// until it fits.
								while (font.MeasureString (inputtext).X > 200) {
									inputtext = inputtext.Remove (inputtext.Length - 1);
								}
								input = inputtext;
							}
						} 
						// Persists the name under "Nickname", the key LoadContent reads, so the
						// next results screen starts with it.
						StateManager.Shared.Set<String> ("Nickname", input);
						StateManager.Shared.Save ();
						currentGameData.Nickname = input;
						BasketLeaderboard.Current.Update (currentGameData);
					}; 
					Object state = null;
					// The call returns at once, and the result arrives later through the callback.
					Guide.BeginShowKeyboardInput (playerIndex, title, description, defaultText, callback, state);
				} catch {
				}
			}
		}	

		private void Screen_BackKeyPressed (object sender, EventArgs e)
		{
				this.Navigate (new MainMenuScreen ());
		}
		public override void Update (TimeSpan elapsedTime, TimeSpan totalTime)
		{
			// Because waitTime starts at 1, the ad is tried on each frame after about 1000 ms, and
			// the wait is abandoned after 2000 ms if the ad never becomes ready.
			if (waitTime > 0) {
				// Milliseconds is the millisecond component of the span, which equals the frame
				// duration for frames shorter than one second.
				waitTime += elapsedTime.Milliseconds;
				if (waitTime > 1000) {
					if (AdmobHelper.IsAdIsReady ()) {
						((BasketballActivity)Game.Activity).isIsAdShowd = true;
						AdmobHelper.showIsAd ();
						waitTime = 0;
					} else if (waitTime > 2000) {
						waitTime = 0;
					}
				}
			}
			
			base.Update (elapsedTime, totalTime);
		}
		public override void Draw (AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
		{
			// The layers are drawn first, so the text below appears over the background and
			// buttons.
			base.Draw (spriteBatch, elapsedTime, totalTime);
			if (input != null && input != "") {
				nameMenuEntry.Text = input;
			}
				
			spriteBatch.Begin ();
			// Points modes show score, level, shots and made baskets; goal modes show this run's
			// time, the best time, the target and misses.
			if (variableBank.ModeNo < 1) {
				spriteBatch.DrawString (bigFont, currentGameData.Score.ToString (), new Vector2 (300, 200), new Color (231,230,105));
				spriteBatch.DrawString (normalFont, Config.Level.ToString (), new Vector2 (302, 263), Color.White);
				spriteBatch.DrawString (normalFont, currentGameData.TotalShoot.ToString (), new Vector2 (302, 300), Color.White);
				spriteBatch.DrawString (normalFont, currentGameData.made.ToString (), new Vector2 (302, 334), Color.White);
			} else {
				spriteBatch.DrawString (modeFont, converted.AddSeconds (currentGameData.Score).ToString ("mm:ss"), new Vector2 (290, 195), new Color (238,137,0));
				spriteBatch.DrawString (normalFont, converted.AddSeconds (highestScore).ToString("mm:ss"), new Vector2 (302, 263), Color.White);
				// The target is shown as the text "050" or "100", chosen by mode.
				spriteBatch.DrawString (normalFont, variableBank.ModeNo == Config.MODE_GOAL50_NO ? "050" : "100", new Vector2 (302, 300), Color.White);
				spriteBatch.DrawString (normalFont, currentGameData.Missed.ToString (), new Vector2 (302, 334), Color.White);
			}
			// FG is divided by 1000 and the percent format multiplies by 100, so 456 gives "45.6%"
			// and 50 gives "05.0%".
			spriteBatch.DrawString (normalFont, (currentGameData.FG / 1000f).ToString ("00.0%"), new Vector2 (302, 372), Color.White);
			spriteBatch.End ();
		}
}
}
