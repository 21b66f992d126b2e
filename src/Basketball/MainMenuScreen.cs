/*
 * Builds a portrait main menu from textures loaded through the screen's own ContentManager, with
 * buttons on one layer and the background on another. Most buttons switch to an "on" texture when
 * pressed, then play a click and navigate when released. The setup button toggles isShowOption,
 * and Update slides the option mask between two x positions; the music and vibration buttons are
 * shown only while the mask rectangle covers their top-left points. Draw crops the mask at the
 * setup button's right edge and draws the on/off icons. Sound and vibration toggles are saved to
 * StateManager, and LoadContent decides once per load whether the next Update pops the rating
 * prompt.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using Android.Content;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework.UI.Control;
using Basketball;

namespace MelraRel.Basketball
{
	public class MainMenuScreen:GameScreen
	{
		/// <summary>
		/// Set in LoadContent when the rating prompt is due and cleared by the first Update that
		/// pops it, so the prompt opens at most once per load.
		/// </summary>
		bool isShow;
		bool isRecommend;
		/// <summary>
		/// Seconds for one full slide of the mask; it is the divisor in Update, so the speed is
		/// (326 - 211) / 0.2 = 575 pixels per second.
		/// </summary>
		double optionMaskAnimationTime = 0.2;
		/// <summary>
		/// Flipped on each release of the setup button; Update moves the mask toward the end
		/// position while true and back toward the start while false.
		/// </summary>
		bool isShowOption;
		Button helpMenuEntry;
		Button playMenuEntry;
		Button highScoreMenuEntry;
		Button setupMenuEntry;
		Button moregamesMenuEntry;
		Button musicMenuEntry;
		Button vibrationMenuEntry;
		Button rateUsMenuEntry;
		Texture2D help;
		Texture2D helpOn;
		Texture2D play;
		Texture2D playOn;
		Texture2D highscore;
		Texture2D highscoreOn;
		Texture2D setup;
		Texture2D setupOn;
		Texture2D musicBlank;
		Texture2D music;
		Texture2D musicOff;
		Texture2D vibration;
		Texture2D vibrationOff;
		Texture2D moregames;
		Texture2D moregamesOn;
		Texture2D rateUs;
		Texture2D rateUsOn;
		Texture2D optionMask;
		/// <summary>
		/// The start and end positions differ only in x (211 and 326), so the mask slides
		/// horizontally over 115 pixels.
		/// </summary>
		Vector2 optionMaskStartPosition;
		Vector2 optionMaskEndPosition;
		Vector2 optionMaskPosition;
		/// <summary>
		/// Rebuilt every Update from the current mask position and texture size, and used only to
		/// test whether the icon positions are covered.
		/// </summary>
		Rectangle optioinMaskRectangle;
		/// <summary>
		/// These top-left points are both the button positions and the points tested against the
		/// mask rectangle.
		/// </summary>
		Vector2 vibrationPosition;
		Vector2 musicPosition;
		Texture2D gameImage;
		Button recommendMenuEntry;

		public MainMenuScreen()
		{
			Orientation = DisplayOrientation.Portrait;
			Name = "MainMenuScreen";
		}

		Layer buttonLayer;
		ContentManager contentManager;
		/// <summary>
		/// Every texture loaded here belongs to contentManager, and UnloadContent releases all of
		/// them together with a single Unload call.
		/// </summary>
		protected override void LoadContent()
		{
			contentManager = new ContentManager(
				Main.Current.Services, "Content");
			BackKeyPressed += MenuScreen_BackKeyPressed;

			//play bg sound
			if (AudioManager.Current.IsPlaySounds && ! BasketballActivity.isMusicActive())
				if (MediaPlayer.State != MediaState.Playing)
				{
					// The song starts only if sounds are enabled, the activity reports no other
					// music active, and the player is not already playing, so returning to the
					// menu does not restart it.
					MediaPlayer.Play((Context as Main).backgroundSong);
					MediaPlayer.IsRepeating = true;
				}
			
			BasketballActivity.setAdPositionBottom(Context.Graphics.PreferredBackBufferHeight);

			//add background
			Layer bgLayer = CreateLayer();
			// The button layer gets the higher z-index of the two layers.
			bgLayer.ZIndex = 1;
			buttonLayer = CreateLayer();
			buttonLayer.ZIndex = 2;
			bgLayer.AddChild(new Background()
				{
					Image = contentManager.Load<Texture2D>(
					string.Format(Resources.T_bg_basket_homepage, "Classic"))
				});

			//help
			help = contentManager.Load<Texture2D>(string.Format(Resources.T_button_help, "Classic"));
			helpOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_help_on, "Classic"));

			helpMenuEntry = new Button();
			helpMenuEntry.Position = new Vector2(30, 490);
			helpMenuEntry.Background = help;
			helpMenuEntry.Pressed += HelpMenuEntrySelected;
			helpMenuEntry.Released += HelpMenuEntryReleased;
			buttonLayer.AddChild(helpMenuEntry);
			//play button 	
			play = contentManager.Load<Texture2D>(string.Format(Resources.T_button_play, "Classic"));
			playOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_play_on, "Classic"));

			playMenuEntry = new Button();
			playMenuEntry.Position = new Vector2(179, 451);
			playMenuEntry.Background = play;
			playMenuEntry.Pressed += PlayMenuEntrySelected;
			playMenuEntry.Released += PlayMenuEntryReleased;
			buttonLayer.AddChild(playMenuEntry);
			//highscore button


			highscore = contentManager.Load<Texture2D>(string.Format(Resources.T_button_highscore, "Classic"));
			highscoreOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_highscore_on, "Classic"));
			highScoreMenuEntry = new Button();
			highScoreMenuEntry.Position = new Vector2(365, 490);
			highScoreMenuEntry.Background = highscore;
			highScoreMenuEntry.Pressed += HighScoreMenuEntrySelected;
			highScoreMenuEntry.Released += HighScoreMenuEntryReleased;
			buttonLayer.AddChild(highScoreMenuEntry);

			//setting button


			setup = contentManager.Load<Texture2D>(string.Format(Resources.T_button_setup, "Classic"));
			setupOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_setup_on, "Classic"));
			setupMenuEntry = new Button();
			setupMenuEntry.Position = new Vector2(275, 603);
			setupMenuEntry.Background = setup;
			setupMenuEntry.Pressed += setupMenuEntry_Selected;
			setupMenuEntry.Released += setupMenuEntry_Released;
			buttonLayer.AddChild(setupMenuEntry);

			// The mask starts hidden at the start position; only Update moves it.
			optionMask = contentManager.Load<Texture2D>(string.Format(Resources.T_mask, "Classic"));
			optionMaskStartPosition = new Vector2(211, 618);
			optionMaskEndPosition = new Vector2(326, 618);
			optionMaskPosition = optionMaskStartPosition;

			//moregames button
			moregames = contentManager.Load<Texture2D>(string.Format(Resources.T_button_moregame, "Classic"));
			moregamesOn = contentManager.Load<Texture2D>(string.Format(Resources.T_button_moregame_on, "Classic"));
			moregamesMenuEntry = new Button();
			moregamesMenuEntry.Position = new Vector2(119, 603);
			moregamesMenuEntry.Background = moregames;
			moregamesMenuEntry.Pressed += MoreGamesMenuEntrySelected;
			moregamesMenuEntry.Released += MoreGamesMenuEntryReleased;
			buttonLayer.AddChild(moregamesMenuEntry);


			//music button

			musicBlank = new Texture2D(Main.Current.GraphicsDevice, 50, 50);
			music = contentManager.Load<Texture2D>(string.Format(Resources.T_button_sound, "Classic"));
			musicMenuEntry = new Button();
			musicPosition = new Vector2(364, 622);
			musicMenuEntry.Position = musicPosition;
			musicMenuEntry.Background = music;
			// Sound toggles on press; this button has no Released handler and no highlighted
			// texture.
			musicMenuEntry.Pressed += MusicMenuEntrySelected;
			// The music and vibration buttons start hidden; Update shows them only when the
			// sliding mask covers their positions.
			musicMenuEntry.Visible = false;
			buttonLayer.AddChild(musicMenuEntry);

			//vibration button

			musicOff = contentManager.Load<Texture2D>(string.Format(Resources.T_button_sound_off, "Classic"));
			vibration = contentManager.Load<Texture2D>(string.Format(Resources.T_button_vibration, "Classic"));
			vibrationMenuEntry = new Button();
			vibrationPosition = new Vector2(416, 622);
			vibrationMenuEntry.Position = vibrationPosition;
			vibrationMenuEntry.Background = vibration;
			// Vibration also toggles on press, even though the handler's name says released.
			vibrationMenuEntry.Pressed += vibrationMenuEntry_Released;
			vibrationMenuEntry.Visible = false;
			buttonLayer.AddChild(vibrationMenuEntry);

			vibrationOff = contentManager.Load<Texture2D>(string.Format(Resources.T_button_vibration_off, "Classic"));

			//rateus button
			rateUs = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_rateus, "Classic"));
			rateUsMenuEntry = new Button();
			rateUsMenuEntry.Position = new Vector2(384, 8);
			rateUsMenuEntry.Background = rateUs;

			rateUsMenuEntry.Pressed += RateUsMenuEntrySelected;
			rateUsMenuEntry.Released += RateUsMenuEntryReleased;
			buttonLayer.AddChild(rateUsMenuEntry);

			rateUsOn = contentManager.Load<Texture2D>(string.Format(Resources.T_btn_rateus_on, "Classic"));

			// Starts with a bundled image at the origin. ClickBounds is sized to this image and is
			// not changed when Current_Refreshed later swaps the background.
			gameImage = contentManager.Load<Texture2D>(Resources.T_btn_recommand);
			recommendMenuEntry = new Button();
			recommendMenuEntry.Position = Vector2.Zero;
			recommendMenuEntry.Background = gameImage;
			recommendMenuEntry.ClickBounds = new Rectangle(0, 0, gameImage.Width, gameImage.Height);
			recommendMenuEntry.Released += recommendMenuEntry_Released;
			buttonLayer.AddChild(recommendMenuEntry);

			// Missing keys fall back to 0 and false. The prompt is due only when runCount exactly
			// equals Config.RATING_COUNT, and isRating is saved as true at once, so later loads
			// never prompt again even if the count stays the same.
			int runCount = 0;
			bool isRating = false;
			if (StateManager.Shared.Contains("runCount"))
			{
				runCount = StateManager.Shared.Get<int>("runCount");
			}
			if (StateManager.Shared.Contains("isRating"))
			{
				isRating = StateManager.Shared.Get<bool>("isRating");
			}

			if (runCount == Config.RATING_COUNT && !isRating)
			{
				isShow = true;
				StateManager.Shared.Set("isRating", true);
				StateManager.Shared.Save();
			}

			// The handler is attached before NextRecommend so that a refresh raised by the request
			// reaches this screen.
			RecommendGameManager.Current.Refreshed += Current_Refreshed;
			RecommendGameManager.Current.NextRecommend();

			base.LoadContent();
		}

		/// <summary>
		/// Repeats the recommendation request from the end of LoadContent: it attaches
		/// Current_Refreshed and asks for the next recommendation.
		/// </summary>
		public void Screen_StateChanged(object sender, ScreenStateChangedEventArgs e)
		{
			RecommendGameManager.Current.Refreshed += Current_Refreshed;
			RecommendGameManager.Current.NextRecommend();
		}

		/// <summary>
		/// Replaces only the drawn texture; the click area set in LoadContent keeps the size of the
		/// original image.
		/// </summary>
		void Current_Refreshed(RecommendApp recommend)
		{
			gameImage = recommend.IconTexture;
			recommendMenuEntry.Background = gameImage;
		}

		/// <summary>
		/// Hands the download to the current recommendation when one exists; otherwise it opens a
		/// fixed store page through an Android intent.
		/// </summary>
		void recommendMenuEntry_Released(object sender, TouchEventArgs e)
		{
			if (RecommendGameManager.Current.Recommend != null)
			{
				RecommendGameManager.Current.Recommend.AppDownload(sender, e);
			} else
			{
				Intent shortCut = Intent.ParseUri("market://details?id=com.example.games.coinmania", IntentUriType.None);
				Game.Activity.StartActivity(shortCut);
			}
		}

		/// <summary>
		/// Detaches from the shared RecommendGameManager, which outlives this screen, so its
		/// refreshes stop reaching a screen whose textures are unloaded here.
		/// </summary>
		public override void UnloadContent()
		{
			RecommendGameManager.Current.Refreshed -= Current_Refreshed;
			recommendMenuEntry.Released -= recommendMenuEntry_Released;
			BackKeyPressed -= MenuScreen_BackKeyPressed;
			contentManager.Unload();
			musicBlank.Dispose();
			base.UnloadContent();
		}

		/// <summary>
		/// Restores the normal texture before leaving for the help screen, which is opened with
		/// argument 0.
		/// </summary>
		void HelpMenuEntryReleased(object sender, TouchEventArgs e)
		{
			AudioManager.Current.PlaySoundEffect("button_click");
			(sender as Button).Background = help;
			Navigate(new HelpScreen(0));
		}

		void HighScoreMenuEntryReleased(object sender, TouchEventArgs e)
		{
			AudioManager.Current.PlaySoundEffect("button_click");
			Navigate(new BasketballHighScoreScreen());
		}

		void highscoreScreen_BackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Navigate(new MainMenuScreen());
		}

		void PlayMenuEntryReleased(object sender, TouchEventArgs e)
		{
			AudioManager.Current.PlaySoundEffect("button_click");
			Navigate(new ModeScreen());

		}

		/// <summary>
		/// A random number is appended to the query string on each visit.
		/// </summary>
		void MoreGamesMenuEntryReleased(object sender, TouchEventArgs e)
		{
			AudioManager.Current.PlaySoundEffect("button_click");
			moregamesMenuEntry.Background = moregames;
			Navigate("http://www.games.example/moregames/?b=" + RandomManager.Current.Next(10000));
		}

		/// <summary>
		/// The Selected handlers run on Pressed and only swap in the highlighted texture; the
		/// matching Released handlers do the action.
		/// </summary>
		void HelpMenuEntrySelected(object sender, TouchEventArgs e)
		{
			helpMenuEntry.Background = helpOn;
		}

		void RateUsMenuEntrySelected(object sender, TouchEventArgs e)
		{
			rateUsMenuEntry.Background = rateUsOn;
		}

		void HighScoreMenuEntrySelected(object sender, TouchEventArgs e)
		{
			highScoreMenuEntry.Background = highscoreOn;
		}

		void PlayMenuEntrySelected(object sender, TouchEventArgs e)
		{
			playMenuEntry.Background = playOn;	
		}

		void MoreGamesMenuEntrySelected(object sender, TouchEventArgs e)
		{
			moregamesMenuEntry.Background = moregamesOn;
		}

		/// <summary>
		/// A second tap before the slide finishes reverses it from wherever the mask is, because
		/// Update always moves from the current position.
		/// </summary>
		void setupMenuEntry_Released(object sender, TouchEventArgs e)
		{
			setupMenuEntry.Background = setup;
			isShowOption = !isShowOption;
		}

		void setupMenuEntry_Selected(object sender, TouchEventArgs e)
		{
			setupMenuEntry.Background = setupOn;
		}

		/// <summary>
		/// The click sound plays only when sound is being turned off, before it is disabled. The
		/// new value is saved under "IsPlaySound" and read back into AudioManager, so the audio
		/// flag and the stored setting match.
		/// </summary>
		void MusicMenuEntrySelected(object sender, TouchEventArgs e)
		{
			if (Main.Current.variableBank.IsPlaySound)
			{
				AudioManager.Current.PlaySoundEffect("button_click");
				Main.Current.variableBank.IsPlaySound = false;
			} else
			{
				Main.Current.variableBank.IsPlaySound = true;
			}
			
			StateManager.Shared.Set("IsPlaySound", Main.Current.variableBank.IsPlaySound);
			StateManager.Shared.Save();
			
			AudioManager.Current.IsPlaySounds = StateManager.Shared.Get<bool>("IsPlaySound");
			
			
			if (AudioManager.Current.IsPlaySounds)
			{
				// Turning sound back on restarts the song only if the game has control of the
				// media player and it is not already playing; turning sound off stops a playing
				// song.
				if (MediaPlayer.GameHasControl)
					if (MediaPlayer.State != MediaState.Playing)
					{
						MediaPlayer.Play((Context as Main).backgroundSong);
						MediaPlayer.IsRepeating = true;
					}
			} else
				if (MediaPlayer.State == MediaState.Playing)
					MediaPlayer.Stop();
		}

		/// <summary>
		/// Flips the vibration flag and saves it under "VibrationEnabled"; Draw picks the icon from
		/// the same flag.
		/// </summary>
		void vibrationMenuEntry_Released(object sender, TouchEventArgs e)
		{
			AudioManager.Current.PlaySoundEffect("button_click");
			Main.Current.variableBank.IsPlayVibrate = !Main.Current.variableBank.IsPlayVibrate;
			StateManager.Shared.Set("VibrationEnabled", Main.Current.variableBank.IsPlayVibrate);
			StateManager.Shared.Save();
		}

		void RateUsMenuEntryReleased(object sender, TouchEventArgs e)
		{
			rateUsMenuEntry.Background = rateUs;
			AudioManager.Current.PlaySoundEffect("button_click");
			Navigate("market://details?id=com.example.games.basketball");
		}

		/// <summary>
		/// Cancelling the event stops the default back handling, so the back key opens the quit
		/// confirmation instead of leaving the screen.
		/// </summary>
		void MenuScreen_BackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Popup(new QuitConfirmScreen());
			e.Cancel = true;
		}

		public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
		{
			// The rating popup opens from Update, after loading has finished, and only once
			// because isShow is cleared at once.
			if (isShow)
			{
				Popup(new RatingConfirmScreen());
				isShow = false;
			}
			if (isShowOption)
			{
				if (optionMaskPosition != optionMaskEndPosition)
				{
					// Each frame moves the mask by 575 px/s times the frame time; at a frame time
					// of 1/60 s that is about 9.6 pixels, so the slide takes about 12 frames. The
					// last step overshoots and is clamped to the end position.
					optionMaskPosition += new Vector2((optionMaskEndPosition.X - optionMaskStartPosition.X) / (float)optionMaskAnimationTime * (float)elapsedTime.TotalSeconds, 0);
					if (optionMaskPosition.X > optionMaskEndPosition.X)
					{
						optionMaskPosition = optionMaskEndPosition;
					}
				}
				optioinMaskRectangle = new Rectangle(
					(int)optionMaskPosition.X, (int)optionMaskPosition.Y,
					optionMask.Width, optionMask.Height);
				// The mask's left edge never passes 326, so each icon appears once the mask's
				// right edge (x plus width) moves past the icon's x: music at 364 before vibration
				// at 416.
				if (optioinMaskRectangle.Contains(new Point((int)musicPosition.X, (int)musicPosition.Y))
					&& !musicMenuEntry.Visible)
				{
					musicMenuEntry.Visible = true;
				}
				if (optioinMaskRectangle.Contains(new Point((int)vibrationPosition.X, (int)vibrationPosition.Y))
					&& !vibrationMenuEntry.Visible)
				{
					vibrationMenuEntry.Visible = true;
				}
			} else
			{
				// Sliding back uses the same speed, and undershoot is clamped to the start
				// position.
				if (optionMaskPosition != optionMaskStartPosition)
				{
					optionMaskPosition -= new Vector2((optionMaskEndPosition.X - optionMaskStartPosition.X) / (float)optionMaskAnimationTime * (float)elapsedTime.TotalSeconds, 0);
					if (optionMaskPosition.X < optionMaskStartPosition.X)
					{
						optionMaskPosition = optionMaskStartPosition;
					}
				}
				optioinMaskRectangle = new Rectangle(
					(int)optionMaskPosition.X, (int)optionMaskPosition.Y,
					optionMask.Width, optionMask.Height);
				// Icons hide once the mask's right edge drops to or below their x, so vibration at
				// 416 hides before music at 364.
				if (!optioinMaskRectangle.Contains(new Point((int)musicPosition.X, (int)musicPosition.Y))
					&& musicMenuEntry.Visible)
				{
					musicMenuEntry.Visible = false;
				}
				if (!optioinMaskRectangle.Contains(new Point((int)vibrationPosition.X, (int)vibrationPosition.Y))
					&& vibrationMenuEntry.Visible)
				{
					vibrationMenuEntry.Visible = false;
				}
			}
			base.Update(elapsedTime, totalTime);
		}

		/// <summary>
		/// The base screen is drawn first, so the mask and icons from this separate Begin/End batch
		/// appear on top of the buttons.
		/// </summary>
		public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
		{
			base.Draw(spriteBatch, elapsedTime, totalTime);
			spriteBatch.Begin();
			// The destination x is fixed at the setup button's right edge. The source rectangle
			// skips (setup right edge - mask x) pixels on the left and shortens the width by the
			// same amount, so the part of the mask left of that edge is never drawn. As the mask x
			// grows toward 326, less is cut off and the mask appears to slide out.
			spriteBatch.Draw(optionMask,
				new Vector2(
					setupMenuEntry.Position.X + setup.Width,
					optionMaskPosition.Y),
				new Rectangle((int)(setupMenuEntry.Position.X + setup.Width - optionMaskPosition.X), 0,
					(int)(optionMask.Width - setupMenuEntry.Position.X - setup.Width + optionMaskPosition.X),
					optionMask.Height), Color.White);
			// The icon drawn follows the current setting, using the on or off texture at the
			// button's position.
			if (musicMenuEntry.Visible)
			{
				if (Main.Current.variableBank.IsPlaySound)
				{
					spriteBatch.Draw(music, musicMenuEntry.Position, Color.White);
				} else
				{
					spriteBatch.Draw(musicOff, musicMenuEntry.Position, Color.White);
				}
			}
			if (vibrationMenuEntry.Visible)
			{
				if (Main.Current.variableBank.IsPlayVibrate)
				{
					spriteBatch.Draw(vibration, vibrationMenuEntry.Position, Color.White);
				} else
				{
					spriteBatch.Draw(vibrationOff, vibrationMenuEntry.Position, Color.White);
				}
			}
			spriteBatch.End();
		}
	}
}
