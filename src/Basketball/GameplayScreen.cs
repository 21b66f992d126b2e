/*
 * Runs one basketball play session. It loads fonts and textures, builds the hoop, the BALL_NUM
 * balls, the net and the scoreboard for each level, turns touch drags into shots, steps rim
 * bounces and scoring every frame, and draws the heads-up display. LoadContent either starts fresh
 * at level 1 through InitLevel or rebuilds a saved session, and both paths end in transition_End,
 * which picks the level's assets by level number. Update checks rims, collisions and goals for
 * each ball, then runs the clock and the level-pass and game-over checks; after game over it
 * waits, writes a leaderboard entry and moves to the game-over screen. Score, time, streak and
 * effect timers live in the shared variable bank, so SaveState, Draw and other screens read the
 * same values.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.UI;
using MelraRel.Android.GameFramework.UI.Control;
using MelraRel.WP7.GameFramework;
using MelraRel.Android.GameFramework.XNA.Graphics;
using MelraRel.Android.GameFramework.Input;
using MelraRel.Android.GameFramework.XNA;
using MelraRel.Basketball.Engine;
using MelraRel.Basketball.util;
using Basketball;

namespace MelraRel.Basketball
{
    public class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Shared game state taken from Main.Current. Score, time, level, streak counters, effect
        /// timers and saved ball state are all read and written here rather than in fields of this
        /// screen, so a paused or restored session sees the same values.
        /// </summary>
        VariableBank variableBank;
        /// <summary>
        /// Best leaderboard score for the current mode, read once in LoadContent. Game over in
        /// timed mode compares the score against it only to choose between the new-record and
        /// game-over sounds.
        /// </summary>
        private int highestScore;
        private bool gameDataSaved = false;
        #region Game Content
        SpriteFont timeFont;
        SpriteFont timeFont40;
        SpriteFont scoreFont;
        SpriteFont smallScoreFont;
        SpriteFont continuousFont;
        SpriteFont multipleFont;


        TransitionScreen transition;

        private Hoop hoop;
        Ball[] balls;
        /// <summary>
        /// For each ball, the highest rim-relative height reached since its last rim-hit sound.
        /// adjustForHoopBounce raises it as the ball climbs and zeroes it when the sound plays, so
        /// a ball resting on the rim does not replay the sound every frame.
        /// </summary>
        private float[] maxZdiffs;

        UserInput userInput;

        Network network;

        Scoreboard scoreboard;

        Vector2 scorePosition1;
        Vector2 scorePosition2;
        Vector2 goalScorePos1;
        Vector2 goalScorePos2;
        int goalScore = 0;

        Vector2 timePosition1;
        Vector2 timePosition2;

        /// <summary>
        /// Milliseconds counted from the first Update; gestures stay off until this passes 100.
        /// </summary>
        int passedTimeInMili = 0;
        bool isEnabledGestures = false;

        /// <summary>
        /// Colour used for the score and time text in Draw.
        /// </summary>
        Color color = new Color(236, 254, 153);

        /// <summary>
        /// Reused output buffer for PerspectiveTransform.fromScreenToReal. shoot fills it with the
        /// aim point and passes it to Ball.shoot.
        /// </summary>
        AEVector3 realLocation = new AEVector3();

        DateTime converted = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        #endregion

        #region Game Resources
        Texture2D Continuous_goal;
        Texture2D Additional_score;
        Texture2D scorePlus;
        /// <summary>
        /// The lamp fields must stay public and keep these exact names. Draw fetches "lamp1" to
        /// "lamp17" by reflection with GetType().GetField(name), and that overload finds only
        /// public fields, so a private or renamed field would return null there.
        /// </summary>
        public Texture2D lamp0;
        public Texture2D lamp1;
        public Texture2D lamp2;
        public Texture2D lamp3;
        public Texture2D lamp4;
        public Texture2D lamp5;
        public Texture2D lamp6;
        public Texture2D lamp7;
        public Texture2D lamp8;
        public Texture2D lamp9;
        public Texture2D lamp10;
        public Texture2D lamp11;
        public Texture2D lamp12;
        public Texture2D lamp13;
        public Texture2D lamp14;
        public Texture2D lamp15;
        public Texture2D lamp16;
        public Texture2D lamp17;

        Texture2D n0;
        Texture2D n1;
        Texture2D n2;
        Texture2D n3;
        Texture2D n4;
        Texture2D n5;
        Texture2D n6;
        Texture2D n7;
        Texture2D n8;
        Texture2D n9;
        Texture2D nb0;
        Texture2D nb1;
        Texture2D nb2;
        Texture2D nb3;
        Texture2D nb4;
        Texture2D nb5;
        Texture2D nb6;
        Texture2D nb7;
        Texture2D nb8;
        Texture2D nb9;
        /// <summary>
        /// Sixteen ball animation frames, loaded once in LoadContent and handed to every Ball the
        /// level methods create.
        /// </summary>
        private Texture2D[] texture2dBall;
        Texture2D shadow;

        Texture2D bitHoopBack;
        /// <summary>
        /// Hoop front frames; their count comes from Hoop.HOOPFRONT_ANIMIATION_IMAGE_SIZE.
        /// </summary>
        Texture2D[] bitHoopFront;
        Texture2D bitShadow;

        Texture2D basketry0;
        Texture2D basketry1;
        Texture2D basketry2;

        public Texture2D f1110061;
        public Texture2D f1110062;
        public Texture2D f1110063;
        public Texture2D f1110064;
        public Texture2D f1110065;
        public Texture2D f1110066;
        public Texture2D f1110067;
        public Texture2D f1110068;
        public Texture2D f1110069;
        public Texture2D f1110070;
        public Texture2D f1110071;
        public Texture2D f1110072;
        public Texture2D f1110073;
        public Texture2D f1110074;
        public Texture2D f1110075;
        public Texture2D f1110076;

        /// <summary>
        /// Three net frames per side. The arrays are allocated once in LoadContent, and each level
        /// method disposes the old frames and refills the same arrays before building a new Network
        /// from them.
        /// </summary>
        private Texture2D[] right_network;
        private Texture2D[] left_network;

        /// <summary>
        /// Set in Update when a timed level ends with the score at or above the target. SaveState
        /// then stores the next level number instead of the current one.
        /// </summary>
        public static bool willPassLevel = false;

        // scoreboard
        Texture2D _2PointTexture;
        Texture2D _3PointTexture;
        Texture2D scoreBoxTexture;
        Texture2D comeTexture;
        Texture2D[] fireTexture;
        Texture2D gameOverTexture;
        Texture2D greatTexture;
        Texture2D pointsTexture;
        #endregion
        #region Content Manager
        /// <summary>
        /// Loads the assets that stay for the whole screen: ball frames and the score box.
        /// </summary>
        private ContentManager contentManager;
        /// <summary>
        /// Loads only the level background and the net frames. The level methods unload and
        /// recreate it on each level change, so those textures can be swapped without dropping
        /// anything held by contentManager.
        /// </summary>
        private ContentManager contentManagerfornet;
        #endregion
        #region Layer
        Layer backgroundLayer;
        #endregion
        #region UI Controls
        Background background;
        #endregion
        /// <summary>
        /// Number of balls in play. The ball arrays, the maxZdiffs array and every saved per-ball
        /// array in SaveState are sized from it.
        /// </summary>
        public static int BALL_NUM = 4;
        /// <summary>
        /// Milliseconds Update waits after game over before it saves the result and opens the
        /// game-over screen.
        /// </summary>
        private int gameOverDelay = 2000;

        /// <summary>
        /// The background control is created here, before LoadContent, because LoadContent adds it
        /// to the background layer before any level method sets its image.
        /// </summary>
        public GameplayScreen() : base()
        {
            this.Orientation = DisplayOrientation.Portrait;
            this.variableBank = Main.Current.variableBank;
            this.Name = "GameplayScreen";

            // Background
            this.background = new Background();            
        }

        /// <summary>
        /// Rebuilds the level objects for levels that divide by three. It frees the previous net
        /// frames, reloads background and nets from the 3-point resource names, then makes a new
        /// net, scoreboard, hoop, set of balls and input tracker. The old hoop and balls are
        /// replaced outright, so transition_End applies saved ball state only after this returns.
        /// </summary>
        public void Classic3PointAssets()
        {
            Main.Current.ResetElapsedTime();

            // Must run before hoopPosition and the Hoop are built, because both take values from
            // PerspectiveTransform after this call.
            PerspectiveTransform.setPerspective(Config.screenMinSide, Config.BACKWALL_WIDTH_PERSPECTIVE_RATIO * Config.screenMinSide,
                (1f - Config.BACKWALL_HEIGHT_PERSPECTIVE_RATIO) * Config.screenMaxSide - 21, Config.screenMaxSide);

            // Hoop centre: HOOP_X_RATIO of the short screen side across, the perspective's maximum
            // depth, and a height scaled from the back-wall height ratio.
            AEVector3 hoopPosition = new AEVector3((Config.screenMinSide * Config.HOOP_X_RATIO), PerspectiveTransform.getMaxDepth(),
                Config.screenMaxSide * Config.BACKWALL_HEIGHT_PERSPECTIVE_RATIO * Config.HOOP_Z_RATIO);

            // The old net is taken out of the layer before its textures are disposed below.
            this.backgroundLayer.RemoveChild(this.network);

            // Each side has three frames; the null checks cover slots that have not been loaded
            // yet.
            if (right_network != null)            {
                for (int i = 0; i < 3; i++)  {
                    if (right_network[i] != null)   {
                        right_network[i].Dispose();
                    }
                }
            }
            if (left_network != null)     {
                for (int i = 0; i < 3; i++)          {
                    if (left_network[i] != null)      {
                        left_network[i].Dispose();
                    }
                }
            }

            // Unloading and replacing the per-level manager releases the previous background and
            // net assets; the loads below then go through the fresh manager.
            this.contentManagerfornet.Unload();
            this.contentManagerfornet = new ContentManager(Main.Current.Services, "Content");

            // The resource name takes the current mode name. The net frames are numbered 1 to 3 in
            // their names and stored at indices 0 to 2.
            this.background.Image = this.contentManagerfornet.Load<Texture2D>(string.Format(Resources.T_classic_3point_bg_basket_Classic, Config.CurrentMode));
            for (int i = 1; i <= 3; i++)
            {
                right_network[i - 1] = this.contentManagerfornet.Load<Texture2D>(string.Format(Resources.T_classic_3point_bg_right_network, Config.CurrentMode, i));
                left_network[i - 1] = this.contentManagerfornet.Load<Texture2D>(string.Format(Resources.T_classic_3point_bg_left_network, Config.CurrentMode, i));
            }

            // Same construction as in ClassicAssets except that the last argument is true here and
            // false there.
            this.network = new Network(right_network, left_network, new Point(480, 120), true);
            this.backgroundLayer.AddChild(this.network);
            #region Scoreboard
            // The old scoreboard is removed before the new one is added, so the layer holds one
            // scoreboard.
            this.backgroundLayer.RemoveChild(scoreboard);
            scoreboard = new Scoreboard(_2PointTexture, _3PointTexture, scoreBoxTexture, comeTexture, fireTexture, gameOverTexture, greatTexture, pointsTexture);
            this.backgroundLayer.AddChild(scoreboard);
            #endregion
            // Hoop frames are 114 by 114, and the scale is 98 divided by the perspective's maximum
            // width ratio.
            this.hoop = new Hoop(bitHoopBack, bitHoopFront, bitShadow, basketry0, basketry1, basketry2, 
                f1110061, f1110062, f1110063, f1110064, f1110065, f1110066, f1110067, f1110068, f1110069, f1110070, f1110071, f1110072, 
                f1110073, f1110074, f1110075, f1110076, new Point(114, 114), 98f / PerspectiveTransform.getMaxWidthRatio(), hoopPosition);
            // Fresh balls and zeroed rim-height records each level; nothing from the previous
            // level's balls carries over.
            this.balls = new Ball[BALL_NUM];
            this.maxZdiffs = new float[BALL_NUM];
            for (int i = 0; i < GameplayScreen.BALL_NUM; i++)
            {
                this.maxZdiffs[i] = 0f;
                this.balls[i] = new Ball(texture2dBall, shadow, 1f, new Point(114, 114), this.network);
                // Starting depths are 0.10, 0.11, 0.12 and 0.13 for indices 0 to 3. shoot later
                // shifts these so the ball just thrown gets 0.13.
                this.balls[i].ballDepth = i / 100f + .1f;
                // Each ball is registered with the new hoop as it is created.
                hoop.balls.Add(this.balls[i]);
            }
            userInput = new UserInput();

            // Restarts the frame counter that Update uses to tick the clock once per
            // Config.framePerSecond frames.
            variableBank.elapsedTimeRound = 0;
        }


        /// <summary>
        /// Rebuilds the level objects for every level that does not divide by three, in the same
        /// order as Classic3PointAssets. The background is the "Goal" image in both goal modes, and
        /// the nets use the "Lining" set whenever ModeNo is above 0. The old net and scoreboard are
        /// detached only if they exist, so this also serves the very first level, when neither has
        /// been built.
        /// </summary>
        public void ClassicAssets()
        {
            Main.Current.ResetElapsedTime();
            // For example, in the 50-goal mode bgName is "Goal"; in classic mode it is the current
            // mode name.
            string bgName = (variableBank.ModeNo == Config.MODE_GOAL50_NO || variableBank.ModeNo == Config.MODE_GOAL100_NO) ? "Goal" : Config.CurrentMode;


            PerspectiveTransform.setPerspective(Config.screenMinSide, Config.BACKWALL_WIDTH_PERSPECTIVE_RATIO * Config.screenMinSide,
                (1f - Config.BACKWALL_HEIGHT_PERSPECTIVE_RATIO) * Config.screenMaxSide - 21, Config.screenMaxSide);

            AEVector3 hoopPosition = new AEVector3((Config.screenMinSide * Config.HOOP_X_RATIO), PerspectiveTransform.getMaxDepth(),
                Config.screenMaxSide * Config.BACKWALL_HEIGHT_PERSPECTIVE_RATIO * Config.HOOP_Z_RATIO);

            if (right_network != null) {
                for (int i = 0; i < 3; i++) {
                    if (right_network[i] != null) {
                        right_network[i].Dispose();
                    }
                }
            }
            if (left_network != null) {
                for (int i = 0; i < 3; i++) {
                    if (left_network[i] != null) {
                        left_network[i].Dispose();
                    }
                }
            }

            this.contentManagerfornet.Unload();
            this.contentManagerfornet = new ContentManager(Main.Current.Services, "Content");

            this.background.Image = this.contentManagerfornet.Load<Texture2D>(string.Format(Resources.T_bg_basket_Classic, bgName));
            for (int i = 1; i <= 3; i++)
            {
                // A ModeNo of 0 or below uses the mode's own net frames; any goal mode uses
                // "Lining".
                right_network[i - 1] = this.contentManagerfornet.Load<Texture2D>(string.Format(Resources.T_bg_right_network,
                    (variableBank.ModeNo > 0) ? "Lining" : Config.CurrentMode, i));
                left_network[i - 1] = this.contentManagerfornet.Load<Texture2D>(string.Format(Resources.T_bg_left_network,
                    (variableBank.ModeNo > 0) ? "Lining" : Config.CurrentMode, i));
            }

            // On the first level no network has been built yet, so there is nothing to detach.
            if (this.network != null)
            {
                this.backgroundLayer.RemoveChild(this.network);
            }
            this.network = new Network(right_network, left_network, new Point(480, 120), false);
            this.backgroundLayer.AddChild(this.network);

            #region Scoreboard
            // Same guard for the scoreboard on the first call.
            if (scoreboard != null)
            {
                this.backgroundLayer.RemoveChild(scoreboard);
            }
            scoreboard = new Scoreboard(_2PointTexture, _3PointTexture, scoreBoxTexture, comeTexture, fireTexture, gameOverTexture, greatTexture, pointsTexture);
            this.backgroundLayer.AddChild(scoreboard);
            #endregion

            this.hoop = new Hoop(bitHoopBack, bitHoopFront, bitShadow, basketry0, basketry1, basketry2,
                f1110061, f1110062, f1110063, f1110064, f1110065, f1110066, f1110067, f1110068, f1110069, f1110070, f1110071, f1110072,
                f1110073, f1110074, f1110075, f1110076, new Point(114, 114), 98f / PerspectiveTransform.getMaxWidthRatio(), hoopPosition);
            this.balls = new Ball[BALL_NUM];
            this.maxZdiffs = new float[BALL_NUM];
            for (int i = 0; i < GameplayScreen.BALL_NUM; i++)
            {
                this.maxZdiffs[i] = 0f;
                this.balls[i] = new Ball(texture2dBall, shadow, 1f, new Point(114, 114), this.network);
                this.balls[i].ballDepth = i / 100f + .1f;
                hoop.balls.Add(this.balls[i]);
            }
            // The input tracker is replaced so no drag start point survives into the new level.
            userInput = new UserInput();

            variableBank.elapsedTimeRound = 0;
        }

        /// <summary>
        /// Loads everything the screen needs, then starts play. Content managers and the net arrays
        /// must exist before InitLevel or transition_End run, because the level methods unload the
        /// per-level manager and write into the net arrays. On restore, the saved level and target
        /// are applied and transition_End is called directly; otherwise counters are zeroed and
        /// level 1 starts through InitLevel.
        /// </summary>
        protected override void LoadContent()
        {
            ((BasketballActivity)Microsoft.Xna.Framework.Game.Activity).isIsAdShowd = false;
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Stop();
            }
            // Both managers are created before any load; the level methods later replace
            // contentManagerfornet.
            this.contentManager = new ContentManager(Main.Current.Services, "Content");
            this.contentManagerfornet = new ContentManager(Main.Current.Services, "Content");
            #region Screen
            // The back key opens the pause screen through Screen_BackKeyPressed.
            this.BackKeyPressed += new EventHandler<System.ComponentModel.CancelEventArgs>(this.Screen_BackKeyPressed);
            #endregion
            #region Layers
            // Background layer sits under the foreground (ZIndex 1 against 2) and is flagged so it
            // does not position its children.
            this.backgroundLayer = this.CreateLayer();
            this.backgroundLayer.ZIndex = 1;
            this.backgroundLayer.isNotHandlePositionForChild = true;
            Layer foregroundLayer = this.CreateLayer();
            foregroundLayer.ZIndex = 2;
            #endregion

            this.backgroundLayer.AddChild(this.background);

            #region Game Content
            // Each goal mode has its own leaderboard; every other mode reads the classic board.
            BasketGameData highestData;
            if (variableBank.ModeNo == Config.MODE_GOAL50_NO)
            {
                highestData = BasketLeaderboard.Current.GetHighest(Main.Current.GameModes[Config.MODE_GOAL50_NO]);
            }
            else if (variableBank.ModeNo == Config.MODE_GOAL100_NO)
            {
                highestData = BasketLeaderboard.Current.GetHighest(Main.Current.GameModes[Config.MODE_GOAL100_NO]);
            }
            else
            {
                highestData = BasketLeaderboard.Current.GetHighest(Main.Current.GameModes[Config.MODE_CLASSIC_NO]);
            }
            // With no saved entry the best score counts as 0.
            if (highestData == null)
            {
                this.highestScore = 0;
            }
            else
            {
                this.highestScore = highestData.Score;
            }

            this.timeFont = this.Get<SpriteFont>("game", "timeFont");
            this.timeFont40 = this.Get<SpriteFont>("game", "timeFont40");
            this.scoreFont = this.Get<SpriteFont>("game", "scoreFont");
            this.smallScoreFont = this.Get<SpriteFont>("game", "smallScoreFont");
            this.continuousFont = this.Get<SpriteFont>("game", "continuousFont");
            this.multipleFont = this.Get<SpriteFont>("game", "multipleFont");

            // Position set 1 is used in timed modes and set 2 in goal modes; Draw picks by ModeNo.
            timePosition1 = new Vector2(28, 22);
            timePosition2 = new Vector2(360, 34);

            scorePosition1 = new Vector2(360, 25);
            scorePosition2 = new Vector2(30, 27);


            // The target score in timed mode sits 54 to the right and 41 below the main score.
            goalScorePos1 = scorePosition1 + new Vector2(54, 41);
            goalScorePos2 = new Vector2(72, 67);


            Continuous_goal = this.Get<Texture2D>("game", "Continuous_goal");
            Additional_score = this.Get<Texture2D>("game", "Additional_score");

            lamp0 = this.Get<Texture2D>("game", "lamp0");
            lamp1 = this.Get<Texture2D>("game", "lamp1");
            lamp2 = this.Get<Texture2D>("game", "lamp2");
            lamp3 = this.Get<Texture2D>("game", "lamp3");
            lamp4 = this.Get<Texture2D>("game", "lamp4");
            lamp5 = this.Get<Texture2D>("game", "lamp5");
            lamp6 = this.Get<Texture2D>("game", "lamp6");
            lamp7 = this.Get<Texture2D>("game", "lamp7");
            lamp8 = this.Get<Texture2D>("game", "lamp8");
            lamp9 = this.Get<Texture2D>("game", "lamp9");
            lamp10 = this.Get<Texture2D>("game", "lamp10");
            lamp11 = this.Get<Texture2D>("game", "lamp11");
            lamp12 = this.Get<Texture2D>("game", "lamp12");
            lamp13 = this.Get<Texture2D>("game", "lamp13");
            lamp14 = this.Get<Texture2D>("game", "lamp14");
            lamp15 = this.Get<Texture2D>("game", "lamp15");
            lamp16 = this.Get<Texture2D>("game", "lamp16");
            lamp17 = this.Get<Texture2D>("game", "lamp17");

            scorePlus = this.Get<Texture2D>("game", "scorePlus");
            n0 = this.Get<Texture2D>("game", "n0");
            n1 = this.Get<Texture2D>("game", "n1");
            n2 = this.Get<Texture2D>("game", "n2");
            n3 = this.Get<Texture2D>("game", "n3");
            n4 = this.Get<Texture2D>("game", "n4");
            n5 = this.Get<Texture2D>("game", "n5");
            n6 = this.Get<Texture2D>("game", "n6");
            n7 = this.Get<Texture2D>("game", "n7");
            n8 = this.Get<Texture2D>("game", "n8");
            n9 = this.Get<Texture2D>("game", "n9");
            nb0 = this.Get<Texture2D>("game", "nb0");
            nb1 = this.Get<Texture2D>("game", "nb1");
            nb2 = this.Get<Texture2D>("game", "nb2");
            nb3 = this.Get<Texture2D>("game", "nb3");
            nb4 = this.Get<Texture2D>("game", "nb4");
            nb5 = this.Get<Texture2D>("game", "nb5");
            nb6 = this.Get<Texture2D>("game", "nb6");
            nb7 = this.Get<Texture2D>("game", "nb7");
            nb8 = this.Get<Texture2D>("game", "nb8");
            nb9 = this.Get<Texture2D>("game", "nb9");


            // Frame names are numbered 1 to 16. The 100-goal mode uses the "Lining" ball set;
            // every other mode uses the current mode name.
            texture2dBall = new Texture2D[16];
            for (int i = 0; i < texture2dBall.Length; i++)
            {
                texture2dBall[i] = contentManager.Load<Texture2D>(string.Format(Resources.T_basketball,
                    variableBank.ModeNo == Config.MODE_GOAL100_NO ? "Lining" : Config.CurrentMode, i + 1));
            }
            shadow = this.Get<Texture2D>("game", "shadow");


            bitHoopBack = this.Get<Texture2D>("game", "bitHoopBack");

            // Frames are named bitHoopFront1 up to the frame count and stored from index 0.
            bitHoopFront = new Texture2D[Hoop.HOOPFRONT_ANIMIATION_IMAGE_SIZE];
            for (int i = 1; i <= Hoop.HOOPFRONT_ANIMIATION_IMAGE_SIZE; i++)
            {
                bitHoopFront[i - 1] = this.Get<Texture2D>("game", "bitHoopFront" + i);
            }
            bitShadow = this.Get<Texture2D>("game", "bitShadow");

            basketry0 = this.Get<Texture2D>("game", "basketry0");
            basketry1 = this.Get<Texture2D>("game", "basketry1");
            basketry2 = this.Get<Texture2D>("game", "basketry2");

            f1110061 = this.Get<Texture2D>("game", "f1110061");
            f1110062 = this.Get<Texture2D>("game", "f1110062");
            f1110063 = this.Get<Texture2D>("game", "f1110063");
            f1110064 = this.Get<Texture2D>("game", "f1110064");
            f1110065 = this.Get<Texture2D>("game", "f1110065");
            f1110066 = this.Get<Texture2D>("game", "f1110066");
            f1110067 = this.Get<Texture2D>("game", "f1110067");
            f1110068 = this.Get<Texture2D>("game", "f1110068");
            f1110069 = this.Get<Texture2D>("game", "f1110069");
            f1110070 = this.Get<Texture2D>("game", "f1110070");
            f1110071 = this.Get<Texture2D>("game", "f1110071");
            f1110072 = this.Get<Texture2D>("game", "f1110072");
            f1110073 = this.Get<Texture2D>("game", "f1110073");
            f1110074 = this.Get<Texture2D>("game", "f1110074");
            f1110075 = this.Get<Texture2D>("game", "f1110075");
            f1110076 = this.Get<Texture2D>("game", "f1110076");

            // Left empty here; the level methods fill index 0 to 2 without checking the arrays, so
            // these must be allocated first.
            right_network = new Texture2D[3];
            left_network = new Texture2D[3];

            #region Scoreboard
            _2PointTexture = this.Get<Texture2D>("game", "_2PointTexture");
            _3PointTexture = this.Get<Texture2D>("game", "_3PointTexture");
            // Both goal modes use the "Goal" score box; other modes use the current mode name.
            scoreBoxTexture = contentManager.Load<Texture2D>(string.Format(Resources.T_bg_score, (variableBank.ModeNo == Config.MODE_GOAL50_NO || variableBank.ModeNo == Config.MODE_GOAL100_NO) ? "Goal" : Config.CurrentMode));
            comeTexture = this.Get<Texture2D>("game", "comeTexture");

            gameOverTexture = this.Get<Texture2D>("game", "gameOverTexture");
            greatTexture = this.Get<Texture2D>("game", "greatTexture");
            pointsTexture = this.Get<Texture2D>("game", "pointsTexture");
            // Fire frames are named fireTexture1 up to Scoreboard.HOOPFRONT_ANIMIATION_IMAGE_SIZE
            // and stored from index 0.
            fireTexture = new Texture2D[Scoreboard.HOOPFRONT_ANIMIATION_IMAGE_SIZE];
            for (int i = 1; i <= Scoreboard.HOOPFRONT_ANIMIATION_IMAGE_SIZE; i++)
            {
                fireTexture[i - 1] = this.Get<Texture2D>("game", "fireTexture" + i);
            }
            #endregion

            #endregion
            #region Load gameplay parameters from previous saved state
            // Restore path: a saved session is being resumed.
            if (Main.Current.restore)
            {
                // A transition object is created but not started; transition_End is called
                // directly below.
                transition = new TransitionScreen(this);
                // A stored level of 0 is treated as level 1.
                if (variableBank.Level == 0)
                {
                    variableBank.Level = 1;
                }
                Config.Level = variableBank.Level;
                // The goal modes have fixed targets of 50 and 100; timed mode uses the cumulative
                // target for the saved level.
                if (variableBank.ModeNo == Config.MODE_GOAL50_NO)
                {
                    goalScore = 50;
                }
                else if (variableBank.ModeNo == Config.MODE_GOAL100_NO)
                {
                    goalScore = 100;
                }
                else
                {
                    goalScore = CalculatePassLevelScore(Config.Level);
                }
                // Called while Main.Current.restore is still true, so transition_End takes its
                // restore branch and applies the saved ball state; the flag is cleared only
                // afterwards.
                transition_End(this, EventArgs.Empty);
                Main.Current.restore = false;
            }
            else
            {
                // Fresh start: level 1 and zeroed score, double-time state, shot and goal counts.
                Config.Level = 1;
                variableBank.Score = 0;
                variableBank.doubleTime = 0;
                variableBank.doubleTimeIndex = 0;

                // -1 means no ball is held.
                variableBank.activeBall = -1;
                variableBank.ShootCounter = 0;
                variableBank.Goals = 0;
                // For level 1, InitLevel calls transition_End at once rather than waiting for a
                // transition.
                this.InitLevel(Config.Level);
            }
            #endregion
            // The base call comes last, after layers and controls have been added.
            base.LoadContent();
        }

        /// <summary>
        /// Builds the level's objects and then either applies saved state or starts play. Level % 3
        /// chooses the assets: for example level 3 or 6 gives 0 and the 3-point set, level 4 gives
        /// 1 and a moving hoop, level 2 or 5 gives 2 and the plain set. Level 1 also gives 1 but is
        /// not above 2, so its hoop stays still.
        /// </summary>
        private void transition_End(object sender, EventArgs e)
        {
            switch (Config.Level % 3)
            {
                case 0:
                    this.Classic3PointAssets();
                    break;
                case 1:
                    this.ClassicAssets();
                    // Only levels 4, 7, 10 and so on reach this; level 1 also falls in case 1 but
                    // keeps a still hoop.
                    if (Config.Level > 2)
                    {
                        hoop.IsMoving = true;
                    }
                    break;
                default:
                    this.ClassicAssets();
                    break;
            }
            // Restore: the new hoop and balls take the saved values.
            if (Main.Current.restore)
            {
                // A restored session starts paused.
                Main.Current.variableBank.IsPause = true;
                // The hoop's HIndex is restored from the saved value.
                this.hoop.HIndex = variableBank.HoopHIndex;

                float[] savedBallGarvities = variableBank.ballsG;
                AEVector3[] savedBallSpeeds = variableBank.ballSpeeds;
                AEVector3[] savedBallPositions = variableBank.ballPositions;
                bool[] savedIsInHoops = variableBank.isInHoop;
                bool[] savedIsRecords = variableBank.isRecord;
                bool[] savedIsRecordFors = variableBank.isRecordFor;
                bool[] savedisLanded = variableBank.isLanded;
                bool[] savedIsShooted = variableBank.isShooted;

                // The loop runs over the saved array length and indexes balls with the same i.
                for (int i = 0; i < savedBallPositions.Length; i++)
                {
                    this.balls[i].G = savedBallGarvities[i];
                    this.balls[i].RealCurrentPosition = savedBallPositions[i];

                    this.balls[i].Speed = savedBallSpeeds[i];
                    this.balls[i].IsInHoop = savedIsInHoops[i];
                    this.balls[i].IsRecord = savedIsRecords[i];
                    this.balls[i].IsRecordFor = savedIsRecordFors[i];
                    this.balls[i].IsLanded = savedisLanded[i];
                    this.balls[i].IsShooted = savedIsShooted[i];
                }

            }
            else
            {
                // Fresh level: clear the game-over and pause flags, mark play as running, reset
                // every ball and show the scoreboard's ComeOn state.
                Main.Current.variableBank.IsGameOver = false;
                Main.Current.variableBank.IsPause = false;
                Main.Current.variableBank.IsPlaying = true;
                this.reset();
                this.scoreboard.ComeOn();
            }
            // Unsubscribing a handler that was never added, as on level 1 or on restore, does
            // nothing in C#, so this line is harmless on those paths.
            this.transition.End -= new EventHandler(this.transition_End);
        }

        /// <summary>
        /// Pushes ball i sideways when it lies next to another ball near the front of the court.
        /// </summary>
        public void collideWithOthers(int i)
        {
            AEVector3 iSpeed = balls[i].getCurrentSpeed();
            AEVector3 iPosition = balls[i].RealCurrentPosition;
            // Nothing happens if ball i is moving up the court (speed.y above 0) or lies more than
            // 20 units deep.
            if (iSpeed.y > 0 || iPosition.y > 20)
                return;

            for (int j = 0; j < GameplayScreen.BALL_NUM; j++)
            {
                if (balls[j].RealCurrentPosition.y > 20)
                    return;
                if (i == j)
                    return;
                if (j == this.variableBank.activeBall)
                    return;

                // Push strength depends on the horizontal gap to ball j. With a ball size of 60,
                // for example, a gap up to 20 pushes the balls 11 apart, a gap up to 45 pushes
                // them 5 apart, and anything wider leaves them alone. Ball i always moves away
                // from ball j and ball j the opposite way.
                if (iPosition.x > balls[j].RealCurrentPosition.x)
                {
                    if (iPosition.x <= balls[j].RealCurrentPosition.x + balls[j].getBallSize() / 3f)
                    {
                        balls[i].moveAndRotation(11);
                        balls[j].moveAndRotation(-11);
                    }
                    else if (iPosition.x <= balls[j].RealCurrentPosition.x + balls[j].getBallSize() * 3f / 4f)
                    {
                        balls[i].moveAndRotation(5);
                        balls[j].moveAndRotation(-5);
                    }
                }
                else if (iPosition.x <= balls[j].RealCurrentPosition.x)
                {
                    if (iPosition.x > balls[j].RealCurrentPosition.x - balls[j].getBallSize() / 3f)
                    {
                        balls[i].moveAndRotation(-11);
                        balls[j].moveAndRotation(11);
                    }
                    else if (iPosition.x > balls[j].RealCurrentPosition.x - balls[j].getBallSize() * 3f / 4f)
                    {
                        balls[i].moveAndRotation(-5);
                        balls[j].moveAndRotation(5);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a falling ball striking the rim. It finds how far the ball's cross-section at
        /// rim height reaches, and if that overlaps the rim ring it chooses a new speed by where
        /// the ball sits across the hoop. It changes the vectors returned by getCurrentSpeed and
        /// RealCurrentPosition.
        /// </summary>
        public void adjustForHoopBounce(int i)
        {
            AEVector3 speed = balls[i].getCurrentSpeed();
            // Only a falling ball (z speed below 0) can strike the rim.
            if (speed.z >= 0)
                return;
            // No bounce while the hoop's opening shake is running.
            if (hoop.isShakeInTheBeginning())
                return;

            AEVector3 iPosition = balls[i].RealCurrentPosition;
            AEVector3 hoopPosition = hoop.RealHoopPosition;
            float ballRadius = balls[i].getBallSize() / 2f;
            // Height of the ball above the rim plane, shifted up by 14 units.
            float zDiff = iPosition.z - hoopPosition.z + 14;

            // Keeps the peak height for the rim-hit sound test below.
            if (maxZdiffs[i] < zDiff)
            {
                maxZdiffs[i] = zDiff;
            }
            // The ball's sphere reaches down to the rim plane (0 < zDiff <= radius) and lies
            // within one radius of the hoop in depth.
            if (zDiff > 0 && zDiff <= ballRadius && Math.Abs(iPosition.y - hoopPosition.y) < ballRadius)
            {
                float hoopRadius = hoop.getHoopSize() / 2;
                float ballxDistanceFromHoopCenter = AEMathUtil.getDistance(iPosition.x, iPosition.y, hoopPosition.x, hoopPosition.y);
                // Half-width of the ball's slice at rim height. For example, a radius of 20 with
                // zDiff 12 gives sqrt(400 - 144) = 16.
                float zRadius = (float)Math.Sqrt(ballRadius * ballRadius - zDiff * zDiff);

                // Farther than rim radius plus slice: the ball passes outside the ring.
                if (ballxDistanceFromHoopCenter > hoopRadius + zRadius)
                {
                    return;
                }
                else if(ballxDistanceFromHoopCenter >= hoopRadius - zRadius)
                {
                    // Any rim contact means the shot is no longer clean, which later drops a goal
                    // from 3 points to 2 on a still hoop outside 3-point levels.
                    balls[i].IsCleanShot = false;
                    // The position's depth is set to the hoop's.
                    iPosition.y = hoopPosition.y;
                    if (iPosition.x > hoopPosition.x)
                    {
                        // The hit sound plays only if the ball had climbed more than 10 units
                        // above its own radius since the last sound.
                        if (maxZdiffs[i] > ballRadius + 10)
                        {
                            maxZdiffs[i] = 0;
                            AudioManager.Current.PlaySoundEffect("hithoop");
                        }

                        // On the right of the hoop the new speed depends on the distance from
                        // centre in rim radii: beyond 1.5, bounce away; 1.2 to 1.5, kick outward;
                        // below 0.5, drop straight; 0.5 to 0.75, nudge inward; 0.75 to 1.2, pop
                        // upward.
                        if (iPosition.x > hoopPosition.x + 1.5 * hoopRadius)
                        {
                            if (speed.x < 0)
                            {
                                // The x speed is forced positive, away from the hoop.
                                speed.x = -speed.x;
                            }
                            speed.y = -speed.y;
                            return;
                        }
                        else if (iPosition.x > hoopPosition.x + 1.2 * hoopRadius)
                        {
                            // random.Next(100) gives 0 to 99, so the outward x speed lands between
                            // 0.15 and 0.348.
                            speed.x = 0.15f + (AEMathUtil.random.Next(100) / 100.0f) * 0.2f;
                            speed.y = 0;
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            return;
                        }
                        else if (iPosition.x < hoopPosition.x + 0.5 * hoopRadius)
                        {
                            // Near the centre the ball is lined up with the hoop and loses all
                            // sideways speed.
                            iPosition.x = hoopPosition.x;
                            speed.x = 0;
                            speed.y = 0;
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            return;
                        }
                        else if (iPosition.x < hoopPosition.x + 0.75 * hoopRadius)
                        {
                            // An inward push of 0.25 to 0.448.
                            speed.x = -(0.25f + (AEMathUtil.random.Next(100) / 100.0f) * 0.2f);
                            speed.y = 0;
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            return;
                        }
                        else
                        {
                            // On top of the rim the ball is thrown up by at least 90, between 90
                            // and 129 when the bounce itself is weaker.
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            if (Math.Abs(speed.z) < 90)
                                speed.z = 90 + AEMathUtil.random.Next(40);
                            speed.x = AEMathUtil.random.Next(100) / 100.0f * 0.1f + 0.05f;
                            // A second random draw picks the sign, so the small x drift of 0.05 to
                            // 0.149 goes either way.
                            speed.x = AEMathUtil.random.Next(100) / 100.0f > 0.5 ? speed.x : -speed.x;
                            speed.y = 0;
                            return;
                        }
                    }
                    else if (iPosition.x < hoopPosition.x)
                    {
                        if (maxZdiffs[i] > ballRadius + 10)
                        {
                            maxZdiffs[i] = 0;
                            AudioManager.Current.PlaySoundEffect("hithoop");
                        }


                        // Beyond 1.5 rim radii on the left the x speed is forced negative, away
                        // from the hoop.
                        if (iPosition.x < hoopPosition.x - 1.5 * hoopRadius)
                        {
                            if (speed.x > 0)
                            {
                                speed.x = -speed.x;
                            }
                            speed.y = -speed.y;
                            return;
                        }
                        else if (iPosition.x < hoopPosition.x - 1.2 * hoopRadius)
                        {
                            speed.x = -(0.15f + (AEMathUtil.random.Next(100) / 100.0f) * 0.2f);
                            speed.y = 0;
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            return;
                        }
                        else if (iPosition.x > hoopPosition.x - 0.5 * hoopRadius)
                        {
                            iPosition.x = hoopPosition.x;
                            speed.x = 0;
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            speed.y = 0;
                            return;
                        }
                        else if (iPosition.x > hoopPosition.x - 0.75 * hoopRadius)
                        {
                            speed.x = 0.25f + AEMathUtil.random.Next(100) / 100.0f * 0.2f;
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            speed.y = 0;
                            return;
                        }
                        else
                        {
                            speed.z = -speed.z * Config.BALL_BOUNCE_SPPEED_HOOP_FACT;
                            // On this side the upward minimum is 50, giving 50 to 69 when the
                            // bounce is weaker.
                            if (Math.Abs(speed.z) < 50)
                                speed.z = 50 + AEMathUtil.random.Next(20);
                            speed.x = AEMathUtil.random.Next(100) / 100.0f * 0.1f + 0.05f;
                            speed.x = AEMathUtil.random.Next(100) / 100.0f > 0.5 ? speed.x : -speed.x;
                            speed.y = 0;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls reset on every ball; used when a fresh level starts in transition_End.
        /// </summary>
        public void reset()
        {
            for (int i = 0; i < GameplayScreen.BALL_NUM; i++)
            {
                balls[i].reset();
            }
        }

        // retunr ball index if any ball is selected
        // if no ball is selected return -1
        public int ActiveBall(float px, float py)
        {
            // Hit-test for a touch at px, py, returning a ball index or -1.
            float bx, by;
            // The hit box is a square reaching ballSize / 1.5 from the centre in each direction;
            // ball 0's size serves for all balls.
            float distance = balls[0].getBallSize() / 1.5f;
            // The loop runs from the highest index down, so when boxes overlap the higher index
            // wins.
            for (int i = GameplayScreen.BALL_NUM - 1; i >= 0; i--)
            {
                // Only balls less than 15 units deep, resting at the front, can be picked up.
                if (balls[i].RealCurrentPosition.y < 15)
                {
                    bx = balls[i].getScreenPosition().x;
                    by = balls[i].getScreenPosition().y;
                    if (px < bx + distance && px > bx - distance &&
                        py < by + distance && py > by - distance)
                    {
                        // if touch positon in the range of the ball return the index
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Releases both managers' assets. The per-level manager is checked for null, while
        /// contentManager is unloaded directly.
        /// </summary>
        public override void UnloadContent()
        {
            if (this.contentManagerfornet != null) {
                this.contentManagerfornet.Unload();
            }
            this.contentManager.Unload();
            base.UnloadContent();
        }

        /// <summary>
        /// Copies level, hoop index and every ball's motion and status flags into the variable
        /// bank, where transition_End reads them back on restore. Fresh arrays are built on each
        /// call, sized by BALL_NUM.
        /// </summary>
        public void SaveState()
        {
            // When a level pass is pending, the next level is stored so a resume starts there.
            if (willPassLevel)
            {
                this.variableBank.Level = Config.Level + 1;
            }
            else
            {
                this.variableBank.Level = Config.Level;
            }
            this.variableBank.HoopHIndex = this.hoop.HIndex;

            float[] savedBallGarvities = new float[GameplayScreen.BALL_NUM];
            AEVector3[] savedBallSpeeds = new AEVector3[GameplayScreen.BALL_NUM];
            AEVector3[] savedBallPositions = new AEVector3[GameplayScreen.BALL_NUM];
            bool[] savedIsInHoops = new bool[GameplayScreen.BALL_NUM];
            bool[] savedIsRecords = new bool[GameplayScreen.BALL_NUM];
            bool[] savedIsRecordFors = new bool[GameplayScreen.BALL_NUM];
            bool[] savedisLanded = new bool[GameplayScreen.BALL_NUM];
            bool[] savedIsShooted = new bool[GameplayScreen.BALL_NUM];

            for (int i = 0; i < GameplayScreen.BALL_NUM; i++)
            {
                savedBallGarvities[i] = this.balls[i].G;
                savedBallSpeeds[i] = this.balls[i].Speed;
                savedBallPositions[i] = this.balls[i].RealCurrentPosition;
                savedIsInHoops[i] = this.balls[i].IsInHoop;
                savedIsRecords[i] = this.balls[i].IsRecord;
                savedIsRecordFors[i] = this.balls[i].IsRecordFor;
                savedisLanded[i] = this.balls[i].IsLanded;
                savedIsShooted[i] = this.balls[i].IsShooted;
            }

            this.variableBank.ballsG = savedBallGarvities;
            this.variableBank.ballSpeeds = savedBallSpeeds;
            this.variableBank.ballPositions = savedBallPositions;
            this.variableBank.isInHoop = savedIsInHoops;
            this.variableBank.isRecord = savedIsRecords;
            this.variableBank.isRecordFor = savedIsRecordFors;
            this.variableBank.isLanded = savedisLanded;
            this.variableBank.isShooted = savedIsShooted;
        }

        /// <summary>
        /// Passes touches to shoot unless the game is over. In timed modes (ModeNo below 1)
        /// shooting also stops once the clock reads 0. It returns false in every case.
        /// </summary>
        public override bool HandleInput(InputState input)
        {
            base.HandleInput(input);
            if (!variableBank.IsGameOver)
            {
                if (this.variableBank.ModeNo < 1)
                {
                    if (this.variableBank.Time != 0)
                    {
                        this.shoot(input);
                    }
                }
                else
                {
                    this.shoot(input);
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the first touch into pick, drag, drop or throw. A press picks a ball, a drag above
        /// screen y 250 throws it at once, a lower drag moves it, and a release throws it unless
        /// the finger ends below y 700, where the ball is dropped. A throw aims where the line from
        /// the ball to the finger crosses the hoop's depth.
        /// </summary>
        public void shoot(InputState input)
        {
            TouchCollection touches = input.TouchState;
            if (touches.Count > 0)
            {
                TouchLocation location = input.TouchState[0];
                // Touch coordinates are mapped back through the inverse screen matrix into game
                // coordinates, matching the ball and hoop screen positions.
                Vector2 vector = Vector2.Transform(location.Position, Matrix.Invert(AEGame.ScreenMatrix));

                switch (location.State)
                {
                    case TouchLocationState.Pressed:
                        variableBank.activeBall = ActiveBall(vector.X, vector.Y);
                        if (variableBank.activeBall >= 0)
                        {
                            // The drag line starts at the ball's screen centre, not at the finger.
                            userInput.setP1(balls[variableBank.activeBall].getScreenPosition().x, balls[variableBank.activeBall].getScreenPosition().y);
                        }

                        break;
                    case TouchLocationState.Moved:
                        // Crossing y 250 while dragging throws the ball without waiting for
                        // release.
                        if (variableBank.activeBall >= 0 && vector.Y < 250)
                        {
                            this.userInput.setP2(vector.X, vector.Y);
                            // Aim: take the hoop's real position, replace x with the drag line's x
                            // at the hoop's depth, add the hoop height to y to get its screen
                            // height, then convert that screen point back to real coordinates.
                            AEVector3 screenHoopPosition = new AEVector3(hoop.RealHoopPosition);
                            screenHoopPosition.x = userInput.getXAtY(screenHoopPosition.y);
                            screenHoopPosition.y += screenHoopPosition.z;
                            PerspectiveTransform.fromScreenToReal(screenHoopPosition, realLocation);
                            balls[variableBank.activeBall].shoot(realLocation, Config.BALL_SHOOT_AIR_TIME);

                            // Each throw counts toward the shot total, which feeds the missed
                            // count and field-goal ratio at game over.
                            variableBank.ShootCounter += 1;

                            // If the thrown ball is not already the deepest, all depths drop by
                            // 0.01 and it takes 0.13. From the start values, throwing ball 0
                            // (0.10) gives 0.09, 0.10, 0.11, 0.12 and then 0.13 for ball 0.
                            if (balls[variableBank.activeBall].ballDepth < 0.125f)
                            {
                                for (int i = 0; i < BALL_NUM; i++)
                                {
                                    balls[i].ballDepth -= 0.01f;
                                }
                                balls[variableBank.activeBall].ballDepth = 0.13f;
                            }

                            // Clearing the held ball ends the drag, so later move events of the
                            // same touch do nothing.
                            variableBank.activeBall = -1;
                        }
                        else if (variableBank.activeBall >= 0 && vector.Y < 750)
                        {
                            // Between y 250 and 750 the ball follows the finger, weighted 1/4
                            // finger and 3/4 the drag start. A finger at y 400 from a start at y
                            // 700, for example, gives 800 - 100 - 525 = 175 for the first
                            // argument.
                            balls[variableBank.activeBall].move(800 - vector.Y / 4 - userInput.y1 * 3 / 4, vector.X / 4 + userInput.x1 * 3 / 4);
                        }
                        break;
                    case TouchLocationState.Released:
                        if (variableBank.activeBall >= 0)
                        {
                            // Releasing low on the screen, below y 700, puts the ball down instead
                            // of throwing it.
                            if (vector.Y > 700)
                            {
                                balls[variableBank.activeBall].drop();
                                
                            }
                            else
                            {
                                userInput.setP2(vector.X, vector.Y);
                                AEVector3 screenHoopPosition = new AEVector3(hoop.RealHoopPosition);
                                screenHoopPosition.x = userInput.getXAtY(screenHoopPosition.y);
                                screenHoopPosition.y += screenHoopPosition.z;
                                PerspectiveTransform.fromScreenToReal(screenHoopPosition, realLocation);
                                balls[variableBank.activeBall].shoot(realLocation, Config.BALL_SHOOT_AIR_TIME);

                                variableBank.ShootCounter += 1;

                                if (balls[variableBank.activeBall].ballDepth < 0.125f)
                                {
                                    for (int i = 0; i < BALL_NUM; i++)
                                    {
                                        balls[i].ballDepth -= 0.01f;
                                    }
                                    balls[variableBank.activeBall].ballDepth = 0.13f;
                                }

                                variableBank.activeBall = -1;
                            }
                        }
                        break;
                }
                // The input state is cleared after the first touch has been handled.
                input.Clear();
            }
        }

        /// <summary>
        /// Back key: opens the pause screen as a popup over this one.
        /// </summary>
        void Screen_BackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Popup(new PauseScreen(this));
        }

        /// <summary>
        /// Determine if should play hoop animation
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public bool isHoopAnimation(int i)
        {
            // While the hoop is shaking, a ball within 20% of its size of the hoop's x and within
            // 10 of its depth loses its sideways speed and is marked in the hoop if it sits just
            // below the rim.
            if (hoop.isShakeAnimation())
            {
                // if hoop is moving check if ball is inside hoop
                if (Math.Abs(balls[i].RealCurrentPosition.x - hoop.RealHoopPosition.x) < balls[i].getBallSize() * 0.2f &&
                    Math.Abs(balls[i].RealCurrentPosition.y - hoop.RealHoopPosition.y) < 10)
                {
                    balls[i].getCurrentSpeed().x = 0;
                    balls[i].getCurrentSpeed().y = 0;

                    // Just below the rim means between 0 and a quarter of the ball size under the
                    // hoop height.
                    if (hoop.RealHoopPosition.z - balls[i].RealCurrentPosition.z > 0 &&
                        hoop.RealHoopPosition.z - balls[i].RealCurrentPosition.z < balls[i].getBallSize() / 4)
                    {
                        balls[i].IsInHoop = true;
                    }
                    
                }
            }
            else
            {
                // With a still hoop, a falling ball centred within half its size and 10 units of
                // depth, lying up to a quarter ball size under the rim, counts as in the hoop.
                if (Math.Abs(balls[i].RealCurrentPosition.y - hoop.RealHoopPosition.y) < 10 &&
                   Math.Abs(balls[i].RealCurrentPosition.x - hoop.RealHoopPosition.x) < balls[i].getBallSize() / 2 &&
                   hoop.RealHoopPosition.z - balls[i].RealCurrentPosition.z > 0 &&
                   hoop.RealHoopPosition.z - balls[i].RealCurrentPosition.z < balls[i].getBallSize() / 4 &&
                   balls[i].getCurrentSpeed().z < 0)
                {
                    // The fall is slowed to 15% as the ball enters the net, and returning true
                    // makes Update start the hoop shake.
                    balls[i].getCurrentSpeed().z *= 0.15f;
                    balls[i].IsInHoop = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True once the ball's depth reaches the hoop front's depth.
        /// </summary>
        public bool isBallBlockedByNet(int i)
        {
            return balls[i].RealCurrentPosition.y >= hoop.getHoopFrontY();
        }

        /// <summary>
        /// This is called when the game screen is active
        /// </summary>
        /// <param name="elapsedTime"></param>
        /// <param name="totalTime"></param>
        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // Gestures are switched on about 100 ms after the screen starts, and any touches held
            // then are released so they do not count.
            if (!isEnabledGestures)
            {
                passedTimeInMili += elapsedTime.Milliseconds;
                if (passedTimeInMili > 100)
                {
                    isEnabledGestures = true;
                    this.EnabledGestures = GestureType.Tap | GestureType.HorizontalDrag;
                    TouchPanel.ReleaseAllTouches();
                }
            }
            base.Update(elapsedTime, totalTime);
            // Paused: hoop and balls freeze and the clock stops.
            if (!variableBank.IsPause)
            {
                hoop.Update(elapsedTime, totalTime);
                // The hoop is told whether this screen is active.
                hoop.setIsActive(IsActive);
                if (!variableBank.IsGameOver)
                {
                    


                    // For each ball in turn: rim bounce, side collisions, entry into the hoop,
                    // then scoring or streak reset.
                    for (int i = 0; i < GameplayScreen.BALL_NUM; i++)
                    {
                        adjustForHoopBounce(i);
                        collideWithOthers(i);

                        if (isHoopAnimation(i))
                        {
                            hoop.doShakeAnimation();
                        }

                        // IsRecord makes sure each ball scores once per entry; IsRecordFor marks
                        // it so the missed-shot check below skips it.
                        if (balls[i].IsInHoop && !balls[i].IsRecord)
                        {
                            balls[i].IsRecord = true;
                            balls[i].IsRecordFor = true;

                            // GreatTimer gives a 45-frame window; three goals in a row within it
                            // show the Great banner instead of the point banner.
                            variableBank.GreatTimer = 45;

                            variableBank.GreatCounter += 1;

                            if (variableBank.GreatCounter >= 3)
                            {
                                scoreboard.Great();
                            }
                            else if (balls[i].IsCleanShot || hoop.IsMoving || Config.Level % 3 == 0)
                            {
                                scoreboard.ThreePointShot();
                            }
                            else
                            {
                                scoreboard.TwoPointShot();
                            }

                            variableBank.Goals++;

                            // Points: 3 or 2 as chosen above, doubled while the hoop is in double
                            // time. For example, a rim-touching goal on a still hoop at level 2
                            // during double time adds 4.
                            if (balls[i].IsCleanShot || hoop.IsMoving || Config.Level % 3 == 0)
                            {
                                if (hoop.isDoubleTime())
                                {
                                    variableBank.Score += 6;
                                }
                                else
                                {
                                    variableBank.Score += 3;
                                }
                            }
                            else
                            {
                                if (hoop.isDoubleTime())
                                {
                                    variableBank.Score += 4;
                                }
                                else
                                {
                                    variableBank.Score += 2;
                                }
                            }

                            // Bonus for the consecutive-goal streak: goal 5 adds 3, goal 10 adds
                            // 5, goal 15 adds 8, goal 20 adds 12, on top of that goal's points.
                            // Only the 5th goal restarts the lamp frame and the end-effect timer.
                            variableBank.GoalsContinue++;
                            switch (variableBank.GoalsContinue)
                            {
                                case 5:
                                    variableBank.lightEffectFrame = 0;
                                    variableBank.continuousEffectTime = 0;
                                    variableBank.beginShowAddScore = true;
                                    variableBank.beginShowLamp = true;
                                    variableBank.Score += 3;
                                    AudioManager.Current.PlaySoundEffect("plause");
                                    variableBank.addedScore = 3;
                                    break;
                                case 10:
                                    variableBank.beginShowAddScore = true;
                                    variableBank.beginShowLamp = true;
                                    variableBank.Score += 5;
                                    variableBank.addedScore = 5;
                                    AudioManager.Current.PlaySoundEffect("plause");
                                    break;
                                case 15:
                                    variableBank.beginShowAddScore = true;
                                    variableBank.beginShowLamp = true;
                                    variableBank.Score += 8;
                                    variableBank.addedScore = 8;
                                    AudioManager.Current.PlaySoundEffect("plause");
                                    break;
                                case 20:
                                    variableBank.beginShowAddScore = true;
                                    variableBank.beginShowLamp = true;
                                    variableBank.Score += 12;
                                    variableBank.addedScore = 12;
                                    AudioManager.Current.PlaySoundEffect("plause");
                                    break;

                            }
                            // An extra cheer plays on every tenth goal in a row, including 30, 40
                            // and beyond, which have no bonus.
                            if (variableBank.GoalsContinue % 10 == 0)
                            {
                                AudioManager.Current.PlaySoundEffect("wowo");
                            }
                        }
                        else if (balls[i].IsShooted && balls[i].IsLanded && 
                            !balls[i].IsRecordFor && !balls[i].IsContinueReseted)
                        {
                            // A ball that was thrown, landed and never scored ends the streak
                            // once. A streak of 5 or more starts the end-of-streak effect with
                            // that count.
                            balls[i].IsContinueReseted = true;
                            if (variableBank.GoalsContinue >= 5)
                            {
                                variableBank.endShowAddScore = true;
                                variableBank.GoalsContinueShow = variableBank.GoalsContinue;
                            }
                            variableBank.GoalsContinue = 0;
                        }
                    }
                    // The counter falls every frame while playing; the Great count clears on the
                    // frame it reaches 0.
                    variableBank.GreatTimer--;
                    if (variableBank.GreatTimer == 0)
                    {
                        variableBank.GreatCounter = 0;
                    }

                    // The clock and game-end checks run only while the screen is active.
                    if (this.IsActive)
                    {
                        if (this.variableBank.ModeNo < 1)
                        {
                            if (this.variableBank.Time != 0)
                            {
                                // Timed modes count frames and take one second off the clock every
                                // Config.framePerSecond frames.
                                if (this.variableBank.elapsedTimeRound == Config.framePerSecond)
                                {
                                    this.variableBank.elapsedTimeRound = 0;
                                    // The alarm sounds on each tick while the clock shows 10 down
                                    // to 1.
                                    if (this.variableBank.Time <= 10 && this.variableBank.Time > 0)
                                    {
                                        AudioManager.Current.PlaySoundEffect("alarm");
                                    }
                                    this.variableBank.Time -= 1;
                                }
                                this.variableBank.elapsedTimeRound += 1;
                            }
                            // Game Over
                            if (this.variableBank.Time == 0 && !HaveUnrecordBall())
                            {
                                // At time 0, once every ball has landed, reaching the cumulative
                                // target passes the level instead of ending the game. Balls still
                                // in flight at the buzzer can therefore still count.
                                if (variableBank.Score >= goalScore)
                                {
                                    AudioManager.Current.PlaySoundEffect("timeout");
                                    willPassLevel = true;
                                    // The next level starts at once; the return skips the
                                    // game-over handling.
                                    this.InitLevel(Config.Level + 1);
                                    return;
                                }
                                // The sound depends on the player's sound setting and on beating
                                // the best score.
                                if (Main.Current.variableBank.IsPlaySound)
                                {
                                    if (variableBank.Score > highestScore)
                                    {
                                        AudioManager.Current.PlaySoundEffect("newrecord");
                                    }
                                    else
                                    {
                                        AudioManager.Current.PlaySoundEffect("gameover");
                                    }
                                }
                                this.scoreboard.GameOver();
                                this.variableBank.IsGameOver = true;
                                return;
                            }
                        }
                        else
                        {
                            // Goal modes count the clock up, one second per Config.framePerSecond
                            // frames.
                            if (this.variableBank.elapsedTimeRound == Config.framePerSecond)
                            {
                                this.variableBank.elapsedTimeRound = 0;
                                this.variableBank.Time += 1;
                            }
                            this.variableBank.elapsedTimeRound += 1;

                            // Goal modes end as soon as the score reaches 50 or 100, with no wait
                            // for balls in flight.
                            if (variableBank.Score >= goalScore)
                            {
                                if (variableBank.Score > highestScore)
                                {
                                    AudioManager.Current.PlaySoundEffect("newrecord");
                                }
                                else
                                {
                                    AudioManager.Current.PlaySoundEffect("gameover");
                                }
                                this.scoreboard.GameOver();
                                this.variableBank.IsGameOver = true;
                                return;
                            }
                        }
                    }
                }
                else{
                    // Game Over
                    this.gameOverDelay -= elapsedTime.Milliseconds;
                    // After game over, gameOverDelay counts down from 2000 ms before the result is
                    // saved and the screen changes.
                    if (this.gameOverDelay <= 0)
                    {
                        gameDataSaved = true;
                        // Step 1, Create a BasketGameData object
                        BasketGameData data = new BasketGameData();
                        // Goal modes rank by the time taken, so the seconds counter goes into
                        // Score.
                        if (variableBank.ModeNo == Config.MODE_GOAL50_NO)
                        {
                            data.Score = variableBank.Time;
                        }
                        else if (variableBank.ModeNo == Config.MODE_GOAL100_NO)
                        {
                            data.Score = variableBank.Time;
                        }
                        else
                        {
                            data.Score = variableBank.Score;
                        }
                        data.made = variableBank.Goals;
                        // Missed shots are all throws minus goals.
                        data.Missed = variableBank.ShootCounter - variableBank.Goals;
                        // Field-goal ratio in thousandths, integer-divided. For example, 7 goals
                        // from 10 throws give 700; with no throws it is 0, avoiding a divide by
                        // zero.
                        data.FG = variableBank.ShootCounter != 0 ? variableBank.Goals * 1000 / variableBank.ShootCounter : 0;
                        data.TotalShoot = variableBank.ShootCounter;



                        string nickname;
                        // The saved nickname is used if present; otherwise the entry is named
                        // "Player1".
                        if (StateManager.Shared.Contains("Nickname"))
                        {
                            nickname = StateManager.Shared.Get<string>("Nickname");
                        }
                        else
                        {
                            nickname = "Player1";
                        }

                        BasketGameData highestData;
                        if (variableBank.ModeNo == Config.MODE_GOAL50_NO)
                        {
                            highestData = BasketLeaderboard.Current.GetHighest(Main.Current.GameModes[Config.MODE_GOAL50_NO]);
                            data.Mode = Main.Current.GameModes[Config.MODE_GOAL50_NO];
                        }
                        else if (variableBank.ModeNo == Config.MODE_GOAL100_NO)
                        {
                            highestData = BasketLeaderboard.Current.GetHighest(Main.Current.GameModes[Config.MODE_GOAL100_NO]);
                            data.Mode = Main.Current.GameModes[Config.MODE_GOAL100_NO];
                        }
                        else
                        {
                            highestData = BasketLeaderboard.Current.GetHighest(Main.Current.GameModes[Config.MODE_CLASSIC_NO]);
                            data.Mode = Main.Current.GameModes[Config.MODE_CLASSIC_NO];
                        }
                        // Config.HighestScore takes the board's best before this result is saved,
                        // with 0 when the board is empty.
                        if (highestData == null)
                        {
                            Config.HighestScore = 0;
                        }
                        else
                        {
                            Config.HighestScore = highestData.Score;
                        }
                        data.Nickname = nickname;
                        BasketLeaderboard.Current.Save(data);

                        // Navigate replaces this screen with the game-over screen.
                        this.Navigate(new GameOverScreen());
                    }
                }
            }
        }

        /// <summary>
        /// Clears to black, lets the base draw the layers, draws the hoop over them, then draws the
        /// HUD in one sprite batch. Several effect timers live in the variable bank and advance
        /// here once per drawn frame: the streak rise, the streak end, the lamp and the added
        /// score.
        /// </summary>
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            Main.Current.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            base.Draw(spriteBatch, elapsedTime, totalTime);
            if (hoop != null)
            {
                // The hoop is drawn after the layers, so it appears over the background and net.
                hoop.Draw(spriteBatch, elapsedTime, totalTime);
            }
            spriteBatch.Begin();
            if (variableBank.ModeNo < 1)
            {
                // Timed modes show score and target padded to five digits (score 42 shows "00042")
                // and seconds to two.
                spriteBatch.DrawString(scoreFont, string.Format("{0}", variableBank.Score.ToString("00000")), scorePosition1, color);
                spriteBatch.DrawString(smallScoreFont, string.Format("{0}", goalScore.ToString("00000")), goalScorePos1, new Color(255, 173, 69));
                spriteBatch.DrawString(timeFont, variableBank.Time.ToString("00"), timePosition1, color);
            }
            else
            {
                spriteBatch.DrawString(scoreFont, string.Format("{0}", variableBank.Score.ToString("000")), scorePosition2, color);
                // Goal modes show a three-digit score and a fixed target text.
                spriteBatch.DrawString(smallScoreFont, variableBank.ModeNo == Config.MODE_GOAL50_NO ? "050" : "100", goalScorePos2, new Color(255, 173, 69));
                // Time is seconds from the Unix epoch, shown as mm:ss.
                spriteBatch.DrawString(timeFont40, converted.AddSeconds(variableBank.Time).ToString("mm:ss"), timePosition2, color);
            }

            // A streak of 3 or more shows a rising count with the hits label.
            if (variableBank.GoalsContinue >= 3)
            {
                int i;
                // The frame counter restarts each time the streak grows, so every new goal replays
                // the rise.
                variableBank.continuousPositionFrame++;
                if (variableBank.GoalsContinueShow1 != variableBank.GoalsContinue)
                {
                    variableBank.GoalsContinueShow1 = variableBank.GoalsContinue;
                    variableBank.continuousPositionFrame = 0;
                }
                // Displayed count is capped at 99.
                if (variableBank.GoalsContinueShow1 > 99)
                {
                    variableBank.GoalsContinueShow1 = 99;
                }
                // The text shows for 15 frames, rising 5 pixels and losing 6 alpha per frame;
                // frame 14 draws at y 249 with alpha 171.
                if (variableBank.continuousPositionFrame < 15)
                {
                    // Tens digit first; if it is 0 the single number is drawn at the ones position
                    // instead.
                    i = variableBank.GoalsContinueShow1 / 10;
                    if (i > 0)
                    {
                        // Four dark copies offset 3 pixels left, right, down and up make an
                        // outline, and the light copy on top is the text.
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(15, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(9, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(12, 319 - variableBank.continuousPositionFrame * 5 + 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(12, 319 - variableBank.continuousPositionFrame * 5 - 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(12, 319 - variableBank.continuousPositionFrame * 5), new Color(255, 247, 144, 255 - 6 * variableBank.continuousPositionFrame));

                        // Ones digit, taken from the live streak count.
                        i = variableBank.GoalsContinue - 10 * i;

                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(53, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(47, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(50, 319 - variableBank.continuousPositionFrame * 5 + 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(50, 319 - variableBank.continuousPositionFrame * 5 - 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, i.ToString(), new Vector2(50, 319 - variableBank.continuousPositionFrame * 5), new Color(255, 247, 144, 255 - 6 * variableBank.continuousPositionFrame));
                    }
                    else
                    {
                        spriteBatch.DrawString(continuousFont, variableBank.GoalsContinueShow1.ToString(), new Vector2(53, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, variableBank.GoalsContinueShow1.ToString(), new Vector2(47, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, variableBank.GoalsContinueShow1.ToString(), new Vector2(50, 319 - variableBank.continuousPositionFrame * 5 + 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, variableBank.GoalsContinueShow1.ToString(), new Vector2(50, 319 - variableBank.continuousPositionFrame * 5 - 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                        spriteBatch.DrawString(continuousFont, variableBank.GoalsContinueShow1.ToString(), new Vector2(50, 319 - variableBank.continuousPositionFrame * 5), new Color(255, 247, 144, 255 - 6 * variableBank.continuousPositionFrame));
                    }

                    // The hits label gets the same outline-and-fade treatment.
                    spriteBatch.DrawString(continuousFont, Resources.M_hits, new Vector2(91, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                    spriteBatch.DrawString(continuousFont, Resources.M_hits, new Vector2(85, 319 - variableBank.continuousPositionFrame * 5), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                    spriteBatch.DrawString(continuousFont, Resources.M_hits, new Vector2(88, 319 - variableBank.continuousPositionFrame * 5 + 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                    spriteBatch.DrawString(continuousFont, Resources.M_hits, new Vector2(88, 319 - variableBank.continuousPositionFrame * 5 - 3), new Color(127, 43, 9, 255 - 6 * variableBank.continuousPositionFrame));
                    spriteBatch.DrawString(continuousFont, Resources.M_hits, new Vector2(88, 319 - variableBank.continuousPositionFrame * 5), new Color(255, 247, 144, 255 - 6 * variableBank.continuousPositionFrame));

                }
            }

            //continuous_goal effect
            if (variableBank.endShowAddScore)
            {
                variableBank.continuousEffectTime += elapsedTime.Milliseconds;

                int j = 0;
                float scale = 0;
                // Past 1300 ms the effect ends and its timer resets.
                if (variableBank.continuousEffectTime > 1300)
                {
                    variableBank.endShowAddScore = false;
                    variableBank.continuousEffectTime = 0;
                }
                else if (variableBank.continuousEffectTime > 1200)
                {
                    // Between 1200 and 1300 ms it holds at full alpha and scale 1.
                    j = 255;
                    scale = 1f;
                }
                else
                {
                    // Fade-in and grow. At 300 ms, for example, alpha is 76 and scale 0.8; scale
                    // reaches 1.1 at 600 ms, then shrinks back and is held at 1 from 700 ms.
                    j = 255 * variableBank.continuousEffectTime / 1000;
                    if (j > 255) j = 255;
                    scale = 0.5f + (variableBank.continuousEffectTime) / 1000f;
                    if (scale > 1.1f)
                    {
                        scale = 1.1f - ((variableBank.continuousEffectTime - 600) / 1000f);
                        if (scale < 1.0f)
                        {
                            scale = 1f;
                        }
                    }
                }
                // The banner is centred at 236, 381 by its origin of 117, 89, so scaling stays
                // centred.
                spriteBatch.Draw(Continuous_goal, new Vector2(236, 381), null, new Color(255, 255, 255, j), 0, new Vector2(117, 89), scale, SpriteEffects.None, 0);


                // The streak count that ended is drawn with the big digit images. Two digits are
                // set 24 and 28 scaled pixels either side of centre.
                int xxx = variableBank.GoalsContinueShow;
                int yy = xxx / 10;
                if (yy > 0)
                {
                    spriteBatch.Draw(getImageB(yy), new Vector2(236 - 24 * scale, 379), null, new Color(255, 255, 255, j), 0, new Vector2(28, 45), scale, SpriteEffects.None, 0);
                    xxx -= 10 * yy;
                    spriteBatch.Draw(getImageB(xxx), new Vector2(236 + 28 * scale, 379), null, new Color(255, 255, 255, j), 0, new Vector2(28, 45), scale, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(getImageB(xxx), new Vector2(236, 379), null, new Color(255, 255, 255, j), 0, new Vector2(28, 45), scale, SpriteEffects.None, 0);
                }


            }
            //lamp effect
            spriteBatch.Draw(lamp0, new Vector2(0, 64), Color.White);
            if (variableBank.beginShowLamp)
            {
                // Lamp frames 1 to 17 are shown over lamp0, each for 4 drawn frames, 68 frames in
                // all. Frame 10 gives 10 / 4 % 17 + 1 = 3, so lamp3 is fetched by reflection.
                spriteBatch.Draw((Texture2D)GetType().GetField("lamp" + (variableBank.lightEffectFrame / 4 % 17 + 1)).GetValue(this), new Vector2(0, 64), Color.White);
                variableBank.lightEffectFrame++;
                // After the 68th frame the lamp effect stops.
                if (variableBank.lightEffectFrame > 17 * 4 - 1)
                {
                    variableBank.lightEffectFrame = 0;
                    variableBank.beginShowLamp = false;
                }
            }

            // While the hoop is in double time, an outlined "X2" marks doubled points.
            if (hoop.isDoubleTime())
            {
                spriteBatch.DrawString(multipleFont, "X2", new Vector2(68, 210), new Color(89, 25, 10));
                spriteBatch.DrawString(multipleFont, "X2", new Vector2(62, 210), new Color(89, 25, 10));
                spriteBatch.DrawString(multipleFont, "X2", new Vector2(65, 213), new Color(89, 25, 10));
                spriteBatch.DrawString(multipleFont, "X2", new Vector2(65, 207), new Color(89, 25, 10));

                spriteBatch.DrawString(multipleFont, "X2", new Vector2(65, 210), new Color(255, 222, 0));
            }

            //additional score effect
            if (variableBank.beginShowAddScore)
            {
                // The added-score popup runs for 2000 ms after a streak bonus.
                variableBank.addedScoreShowedTime += elapsedTime.Milliseconds;
                if (variableBank.addedScoreShowedTime > 2000)
                {
                    variableBank.beginShowAddScore = false;
                    variableBank.addedScoreShowedTime = 0;
                }
                else
                {
                    int tmp = 0;
                    float scale = 0;
                    int tmp2 = 0;
                    int tmp3 = 0;
                    // Three phases. Up to 1000 ms it fades in and grows; 1000 to 1200 ms it drifts
                    // right and up at full alpha; after 1200 ms it keeps drifting while fading and
                    // shrinking.
                    if (variableBank.addedScoreShowedTime > 1200)
                    {
                        tmp2 = 100 * (variableBank.addedScoreShowedTime - 1000) / 1000;
                        tmp3 = 300 * (variableBank.addedScoreShowedTime - 1000) / 1000;
                        // At 1300 ms, for example, it has moved 30 right and 90 up, alpha is 255 -
                        // 4 * 51 = 51 and scale is 0.9.
                        tmp = 255 - 4 * (255 * (variableBank.addedScoreShowedTime - 1100) / 1000);
                        // Once the upward shift passes 190, from about 1634 ms, the popup is
                        // hidden until the timer ends.
                        if (tmp3 > 190)
                        {
                            tmp = 0;
                            scale = 0;
                        }
                        else
                        {
                            if (tmp < 0)
                                tmp = 0;
                            scale = 1f - 0.5f * (variableBank.addedScoreShowedTime - 1100) / 1000f;
                        }
                    }
                    else if (variableBank.addedScoreShowedTime > 1000)
                    {
                        tmp2 = 100 * (variableBank.addedScoreShowedTime - 1000) / 1000;
                        tmp3 = 300 * (variableBank.addedScoreShowedTime - 1000) / 1000;
                        scale = 1f;
                        tmp = 255;
                    }
                    else
                    {
                        // Alpha rises 255 over the first 1000 ms; scale starts at 0.6 and reaches
                        // 1 at 400 ms.
                        tmp = 255 * variableBank.addedScoreShowedTime / 1000;
                        if (tmp > 255)
                            tmp = 255;
                        scale = (variableBank.addedScoreShowedTime + 600) / 1000f;
                        if (scale > 1)
                            scale = 1;
                    }
                    // A plus sign and the bonus digits are drawn beside the banner, sharing its
                    // alpha, scale and drift.
                    spriteBatch.Draw(Additional_score, new Vector2(365 + tmp2, 266 - tmp3), null, new Color(255, 255, 255, tmp), 0, new Vector2(76, 31), scale, SpriteEffects.None, 0);
                    int score = variableBank.addedScore;
                    // The bonus is split into tens and ones; a single digit is drawn centred at
                    // offset 17.
                    int score2 = score / 10;
                    spriteBatch.Draw(scorePlus, new Vector2(365 - 35 * scale + tmp2, 268 - tmp3), null, new Color(255, 255, 255, tmp), 0, new Vector2(21, 21), scale, SpriteEffects.None, 0);
                    if (score2 > 0)
                    {
                        spriteBatch.Draw(getImage(score2), new Vector2(365 + tmp2 + 1 * scale, 266 - tmp3), null, new Color(255, 255, 255, tmp), 0, new Vector2(22, 30), scale, SpriteEffects.None, 0);
                        score -= 10 * score2;
                        spriteBatch.Draw(getImage(score), new Vector2(365 + 39 * scale + tmp2, 266 - tmp3), null, new Color(255, 255, 255, tmp), 0, new Vector2(22, 30), scale, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(getImage(score), new Vector2(365 + 17 * scale + tmp2, 266 - tmp3), null, new Color(255, 255, 255, tmp), 0, new Vector2(22, 30), scale, SpriteEffects.None, 0);
                    }

                }
            }

            spriteBatch.End();

        }

        /// <summary>
        /// Returns the small digit image n0 to n9 for 0 to 9; any other value falls back to nb0.
        /// </summary>
        private Texture2D getImage(int i)
        {
            Texture2D image = nb0;
            switch (i)
            {
                case 0:
                    image = n0;
                    break;
                case 1:
                    image = n1;
                    break;
                case 2:
                    image = n2;
                    break;
                case 3:
                    image = n3;
                    break;
                case 4:
                    image = n4;
                    break;
                case 5:
                    image = n5;
                    break;
                case 6:
                    image = n6;
                    break;
                case 7:
                    image = n7;
                    break;
                case 8:
                    image = n8;
                    break;
                case 9:
                    image = n9;
                    break;
            }
            return image;
        }
        /// <summary>
        /// Returns the big digit image nb0 to nb9 for 0 to 9; any other value also gives nb0.
        /// </summary>
        private Texture2D getImageB(int i)
        {
            Texture2D image = nb0;
            switch (i)
            {
                case 0:
                    image = nb0;
                    break;
                case 1:
                    image = nb1;
                    break;
                case 2:
                    image = nb2;
                    break;
                case 3:
                    image = nb3;
                    break;
                case 4:
                    image = nb4;
                    break;
                case 5:
                    image = nb5;
                    break;
                case 6:
                    image = nb6;
                    break;
                case 7:
                    image = nb7;
                    break;
                case 8:
                    image = nb8;
                    break;
                case 9:
                    image = nb9;
                    break;
            }
            return image;
        }

        /// <summary>
        /// Cumulative score target for a level, compared against the running score, which is not
        /// reset between levels. Levels 1 and 2 use LevelScore[0] and [1]. After that, levels cycle
        /// through indices 2, 3 and 4, each term growing by its LevelScoreIncrement with every full
        /// cycle until capped at LevelScoreMax. For example, level 3 gives LevelScore[0] + [1] +
        /// [2], and level 5 adds [3] and [4].
        /// </summary>
        private int CalculatePassLevelScore(int level)
        {
            int score = 0;
            
            if (level == 1)
            {
                return Config.LevelScore[0];
            }
            
            if (level == 2)
            {
                return Config.LevelScore[0] + Config.LevelScore[1];
            }
            
            // m counts full three-level cycles completed after level 3, and remain is the position
            // in the current cycle: level 7 gives m = 1, remain = 1.
            int m = (level - 3) / 3;

            int n = 0;

            int remain = (level - 3) % 3;

            // 1st part
            score += Config.LevelScore[0] + Config.LevelScore[1];
            
            // 2nd part
            if (m > 0)
            {
                // n is how many increments fit before the cap; a zero increment gives n = 0, so
                // the cap term alone applies.
                if (Config.LevelScoreIncrement[2] != 0)
                {
                    n = (Config.LevelScoreMax[2] - Config.LevelScore[2]) / Config.LevelScoreIncrement[2];
                }
                else
                {
                    n = 0;
                }

                // For each of indices 2 to 4, m cycles add (LevelScore + increment) per cycle,
                // switching to the cap value once m passes n.
                if (m > n)
                {
                    score += (Config.LevelScore[2] + Config.LevelScoreIncrement[2]) * n;
                    score += Config.LevelScoreMax[2] * (m - n);
                }
                else
                {
                    score += (Config.LevelScore[2] + Config.LevelScoreIncrement[2]) * m;
                }

                
                if (Config.LevelScoreIncrement[3] != 0)
                {
                    n = (Config.LevelScoreMax[3] - Config.LevelScore[3]) / Config.LevelScoreIncrement[3];
                }
                else
                {
                    n = 0;
                }

                if (m > n)
                {
                    score += (Config.LevelScore[3] + Config.LevelScoreIncrement[3]) * n;
                    score += Config.LevelScoreMax[3] * (m - n);
                }
                else
                {
                    score += (Config.LevelScore[3] + Config.LevelScoreIncrement[3]) * m;
                }

                if (Config.LevelScoreIncrement[4] != 0)
                {
                    n = (Config.LevelScoreMax[4] - Config.LevelScore[4]) / Config.LevelScoreIncrement[4];
                }
                else
                {
                    n = 0;
                }

                if (m > n)
                {
                    score += (Config.LevelScore[4] + Config.LevelScoreIncrement[4]) * n;
                    score += Config.LevelScoreMax[4] * (m - n);
                }
                else
                {
                    score += (Config.LevelScore[4] + Config.LevelScoreIncrement[4]) * m;
            }
            }

            // 3rd part
            for (int i = 0; i <= remain; i++)
            {
                // The current cycle adds the terms up to remain. Each term is LevelScore +
                // increment * m, or the cap once m passes n, or the plain LevelScore while m is 0.
                if (m > 0)
                {
                   
                    if (Config.LevelScoreIncrement[i + 2] != 0)
                    {
                        n = (Config.LevelScoreMax[i + 2] - Config.LevelScore[i + 2]) / Config.LevelScoreIncrement[i + 2];
                    }
                    else
                    {
                        n = 0;
                    }

                    if (m > n)
                    {
                        score += Config.LevelScoreMax[i + 2];
                    }
                    else
                    {
                        score += Config.LevelScore[i + 2] + Config.LevelScoreIncrement[i + 2] * m;
                    }

                }
                else
                {
                    score += Config.LevelScore[i + 2];
                }
            }

            return score;
        }

        /// <summary>
        /// Sets the clock and target for a level, then starts it. In goal modes the target is 50 or
        /// 100 and the clock starts at 0 counting up; in timed modes the target is cumulative.
        /// Level 1 builds its objects at once; later levels wait for the transition's End event.
        /// The streak and lamp state are cleared each time.
        /// </summary>
        private void InitLevel(int level)
        {
            // A new transition object per level; its End handler is added below for levels after
            // the first.
            transition = new TransitionScreen(this);           
           
            if (variableBank.ModeNo == Config.MODE_GOAL50_NO)
            {
                goalScore = 50;
                variableBank.Time = 0;
            }
            else if (variableBank.ModeNo == Config.MODE_GOAL100_NO)
            {
                goalScore = 100;
                variableBank.Time = 0;
            }
            else
            {
                // Time index uses C# remainder, which keeps the dividend's sign: level 1 gives
                // (-2) % 3 = -2, so index 0; level 2 gives index 1; levels 3, 4 and 5 give 2, 3
                // and 4, and then it cycles.
                variableBank.Time = Config.LevelTime[(level - 3) % 3 + 2];
                goalScore = CalculatePassLevelScore(level);
            }
            
            // Level 1 starts at once, with no waiting for a transition.
            if (level == 1)
            {
                transition_End(this, EventArgs.Empty);
            }
            else
            {
                this.transition.End += new EventHandler(transition_End);
            }

            // The transition runs only in timed modes; goal modes call BasketballActivity.hide
            // instead.
            if (variableBank.ModeNo < 1)
            {
                transition.Begin(level);
            }
            else
            {
                BasketballActivity.hide();
            }
            // The streak resets with each level, so a streak never carries across a level change.
            variableBank.beginShowLamp = false;
            variableBank.lightEffectFrame = 0;
            variableBank.GoalsContinue = 0;
            variableBank.GoalsContinueShow = 0;
        }

        /// <summary>
        /// True while any ball has not landed; Update holds off the timed-mode game end until every
        /// ball has landed.
        /// </summary>
        private bool HaveUnrecordBall()
        {
            for (int i = 0; i < GameplayScreen.BALL_NUM; i++)
            {
                if (!balls[i].IsLanded)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
