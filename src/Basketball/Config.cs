/*
 * Holds the game's tuning constants and the static settings that other code reads and writes, such
 * as frame timing, music, level, mode and best score. Several hoop and ball geometry values are
 * computed properties that depend on the static level, so changing Level swaps the court layout on
 * every third level. The frame-rate helpers share framePerSecond and updateFrequency and keep the
 * second equal to 1000 divided by the first, in whole milliseconds. The increase and decrease
 * helpers change nothing unless autoAdjust is on. Every member is static except IsGo and Scale, so
 * one set of values is shared process-wide.
 */
using System;

namespace MelraRel.Basketball
{
    public class Config
    {
        private bool isGo = false;

		
		#region Config data
		
		/// <summary>
		/// The Application ID
		/// </summary>
        public const int APP_ID = 16;
		
		public const int APP_VERSION_ID = 104;
		
		public const string DEFAULT_RECOMMAND = "market://details?id=com.melrarel.games.coinmania";
		
        /// <summary>
        /// The identifier name using in android market link. (ie. market://details?id=com.melrarel.games.coinmania)
        /// </summary>
        public const string MARKET_IDENTIFIER = "com.melrarel.games.basketball";
		
        /// <summary>
        /// The mode classic no.
        /// </summary>
        public const int MODE_CLASSIC_NO = 0;		
		
		/// <summary>
		/// The mode goal50 no.
		/// </summary>
		public const int MODE_GOAL50_NO = 1;
		
		/// <summary>
		/// The mode goal100 no.
		/// </summary>
		public const int MODE_GOAL100_NO = 2;
		
		public const int SPEED_STRATEGY_UPDATED_TIME_INTERVAL = 5000;
		
		public const int BAR_STRATEGY_UPDATED_TIME_INTERVAL = 5000;

		public const int MILLISECONDS_PER_SCORE = 10;
		
		/// <summary>
		/// Unlike the constants around it, this is a mutable static field. Its value is read at run
		/// time rather than copied into callers, and it can change while the game runs.
		/// </summary>
		public static int PLAY_TO_RATE = 5;

        /// <summary>
        /// The cloud horizontal speed.
        /// </summary>
        public const int CLOUD_HORIZONTAL_SPEED = 5;
		
        public const int BALL_MIN_Y = 100;

        public const int BALL_MAX_Y = 310;

        public const int BALL_X = 700;
		
        public const int BALL_HALF_HANG_TIME = 750;

        public const int CLOSE_BAR_OFFSET = -600;

        public const int CLOSE_DISTANCE = 1;

        public const int PERFECT_INTERVAL = 5;

        public const int RATING_COUNT = 5;

        public const int INITIAL_SLOPE_HORIZONTAL_SPEED = 11;

        public const int INITIAL_SLOPE_Y = 320;

        public const int SLOPE_HORIZONTAL_SPEED_INCREMENT = 1;

        /// <summary>
        /// This cap is six increments of SLOPE_HORIZONTAL_SPEED_INCREMENT (1) above
        /// INITIAL_SLOPE_HORIZONTAL_SPEED (11).
        /// </summary>
        public const int SLOPE_HORIZONTAL_SPEED_MAX = 17;

        public const int INITIAL_BAR_X = -80;

        public const int INITIAL_BAR_Y = 400;

        public const int INITIAL_BAR_SPACE = 360;

        public const int BAR_MIN_Y = 300;

        public const int BAR_MAX_Y = 400;

        /// <summary>
        /// This floor is twelve decrements of BAR_SPACE_DECREMENT (20) below INITIAL_BAR_SPACE
        /// (360).
        /// </summary>
        public const int BAR_MIN_SPACE = 120;

        public const int BAR_SPACE_DECREMENT = 20;

        public const int BAR_OFFSET_Y_INCREMENT = 20;
		
		// Default Game Mode
		public const string DefaultMode = "Classic";
		#endregion
		
		#region readonly

		///////////////////////////////////////////////////////////////////////////////
		// READONLY
		///////////////////////////////////////////////////////////////////////////////
		
        private static int DEFAULT_FRMAE_PER_SECOND = 30;

        /// <summary>
        /// setUpdateFrequency and increaseUpdateFrequency clamp framePerSecond to this upper bound.
        /// At 30 fps the integer interval is 33 ms.
        /// </summary>
        private static int MAX_FRMAE_PER_SECOND = 30;
        
        /// <summary>
        /// Only descreaseUpdateFrequency uses this lower bound; at 10 fps updateFrequency becomes
        /// 100 ms.
        /// </summary>
        private static int MIN_FRAME_PER_SECOND = 10;

        /// <summary>
        /// readonly fixes only the array references, so any caller can still overwrite the
        /// elements. Each of the four arrays holds five entries, so keep them the same length when
        /// editing.
        /// </summary>
        public static readonly int[] LevelTime = { 40, 25, 25, 20, 15 };
        public static readonly int[] LevelScore = { 30, 35, 40, 25, 60 };
        public static readonly int[] LevelScoreIncrement = { 0, 0, 5, 5, 0 }; // RULE
        public static readonly int[] LevelScoreMax = { 30, 30, 60, 45, 60 }; // SCORE FOR STARS
		#endregion
		
		#region debug flags
		
		///////////////////////////////////////////////////////////////////////////////
		// DEBUGGING
		///////////////////////////////////////////////////////////////////////////////
		
		/// <summary>
		/// Do we show the text message for debugging?
		/// </summary>
		public static bool debug = false;
		#endregion

        #region performance

        ///////////////////////////////////////////////////////////////////////////////
        // PERFORMANCE
        ///////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 是否允許調整Frame Rate
        /// </summary>
        public static bool autoAdjust = false;

        /// <summary>
        /// New add for 資料計算(全部數值為常數,每秒FPS請自行換算)
        /// </summary>
        public static bool updateConstantTime = true;

        /// <summary>
        /// It's Hardcoded For Our Game Only
        /// </summary>
        public static int screenMaxSide = 800;

        /// <summary>
        /// It's Hardcoded For Our Game Only
        /// </summary>
        public static int screenMinSide = 480;		

		#region asset and default

		public static float scaleAssetMaxSide = 1f;
		
		public static float scaleAssetMinSide = 1f;
		
		public static float scaleDefaultMaxSide = 1f;
		
		public static float scaleDefaultMinSide = 1f;
		#endregion
        #endregion

		///////////////////////////////////////////////////////////////////////////////
		// Strategies
		///////////////////////////////////////////////////////////////////////////////
		
		// The original detection mode. For testing only.
		public static string OriginalDetectionMode = "";
		
        public static bool bMusicOn = true;

        /// <summary>
        /// Static initializers run in textual order, so this reads DEFAULT_FRMAE_PER_SECOND
        /// (declared above) as 30, and updateFrequency below then reads this value.
        /// </summary>
        public static int framePerSecond = Config.DEFAULT_FRMAE_PER_SECOND;

        /// <summary>
        /// This is integer division: 1000 / 30 gives 33 ms, which is really about 30.3 updates per
        /// second.
        /// </summary>
        public static int updateFrequency = (1000 / Config.framePerSecond);

		/// <summary>
		/// There is no validation; setting Level immediately changes every level-dependent property
		/// below, all of which test level % 3.
		/// </summary>
		public static int Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}
		
        /// <summary>
        /// level starts at 1, so the first level uses the regular hoop geometry. Levels 3, 6 and 9,
        /// and also 0, take the alternate values.
        /// </summary>
        private static int level = 1;

        public static float HOOP_X_RATIO = 0.5f;

        public static float HOOP_Y_RATIO = 1f;

        /// <summary>
        /// Returns 1 on regular levels and 0.76 on every third level, where the other geometry
        /// properties switch too.
        /// </summary>
        public static float HOOP_SCALE
        {
            get
            {
                if (level % 3 != 0) return 1;
                return 0.76f;
            }
        }

        public static int HOOP_SHADOWN_DISTANCE_TO_WALL = 0;

		public static float HOOP_Z_RATIO
		{
			get
			{
				if ( level % 3 != 0)
					return 0.61f;
				return 0.559f;
			}
		}

        /// <summary>
        /// Returns 1000 on regular levels and 1250 on every third level.
        /// </summary>
        public static int BALL_SHOOT_AIR_TIME
        {
            get
            {
                if ((level % 3) != 0) return 1000;
                return 1250;
            }
        }

        public static float BALL_HOOP_VS_TOTALH
        {
            get
            {
                if ((level % 3) != 0) return ((float)0.7);
                return ((float)0.6);
            }
        }

        public static float BASKETBALL_TO_HOOP_RATIO = 0.52f;


        /// <summary>
        /// The width and height ratios shrink together on every third level, from 0.6 to 0.5 and
        /// from 0.75 to 0.65.
        /// </summary>
        public static float BACKWALL_WIDTH_PERSPECTIVE_RATIO
        {
            get
            {
                if (((level % 3) != 0))
                    return ((float)0.6);
                return ((float)0.5);
            }
        }

        public static float BACKWALL_HEIGHT_PERSPECTIVE_RATIO
        {
            get
            {
                if (((level % 3) != 0))
                    return ((float)0.75);
                return ((float)0.65);
            }
        }


        public static float BALL_REMAINING_HOOP_FACT = (float)0.56;
		
        public static float BALL_REMAINING_FLOOR_FACT = 0.18f;
		
        /// <summary>
        /// This is computed from BALL_REMAINING_HOOP_FACT, which must stay declared above it:
        /// sqrt(0.56) ≈ 0.748, and the floor line gives sqrt(0.18) ≈ 0.424. Under constant gravity,
        /// peak height scales with launch speed squared, so scaling speed by this root scales
        /// height by the original fraction.
        /// </summary>
        public static float BALL_BOUNCE_SPPEED_HOOP_FACT = (float)Math.Sqrt(BALL_REMAINING_HOOP_FACT);
		
        public static float BALL_BOUNCE_SPPEED_FLOOR_FACT = (float)Math.Sqrt(BALL_REMAINING_FLOOR_FACT);


        /// <summary>
        /// An instance member that always returns 1f, unlike the static settings around it.
        /// </summary>
        public float Scale
        {
            get
            {
                return 1f;
            }
        }

        public bool IsGo
        {
            get { return isGo; }
            set { isGo = value; }
        }

        #region Getter Setter (Tempopary)
        /// <summary>
        /// currentMode starts as null and highestScore as 0 until a caller sets them; nothing here
        /// persists them.
        /// </summary>
        private static string currentMode;
        private static int highestScore;


        public static string CurrentMode
        {
            get { return Config.currentMode; }
            set { Config.currentMode = value; }
        }

        public static int HighestScore
        {
            get { return Config.highestScore; }
            set { Config.highestScore = value; }
        }
        #endregion
		

        /// <summary>
        /// Flips the shared flag and returns the new state, so a caller can update a toggle in one
        /// call.
        /// </summary>
        public static bool toggleMusicOnOff()
        {
            Config.bMusicOn = !Config.bMusicOn;
            return Config.bMusicOn;
        }

        public static int getUpdateFrequency()
        {
            return Config.updateFrequency;
        }

        /// <summary>
        /// Stores f, caps it at 30 and recomputes the interval; for example, f = 60 gives 30 fps
        /// and 33 ms. Unlike the two step helpers, it ignores autoAdjust.
        /// </summary>
        public static int setUpdateFrequency(int f)
        {
            Config.framePerSecond = f;

            if (Config.framePerSecond > MAX_FRMAE_PER_SECOND)
            {
                Config.framePerSecond = MAX_FRMAE_PER_SECOND;
            }
            Config.updateFrequency = (1000 / Config.framePerSecond);
            return Config.framePerSecond;
        }

        /// <summary>
        /// Returns the current rate unchanged unless autoAdjust is on. Otherwise each call lowers
        /// it by 5 with a floor of 10: 30 → 25 (40 ms) → 20 (50) → 15 (66) → 10 (100), after which
        /// it stays at 10.
        /// </summary>
        public static int descreaseUpdateFrequency()
        {
            if (Config.autoAdjust == false)
            {
                return Config.framePerSecond;
            }

            Config.framePerSecond -= 5;

            if (Config.framePerSecond < MIN_FRAME_PER_SECOND)
            {
                Config.framePerSecond = MIN_FRAME_PER_SECOND;
            }
            Config.updateFrequency = (1000 / Config.framePerSecond);
            return Config.framePerSecond;
        }

        /// <summary>
        /// Mirrors the decrease: it is also gated by autoAdjust, steps up by 5 and stops at 30,
        /// e.g. 10 → 15 (66 ms).
        /// </summary>
        public static int increaseUpdateFrequency()
        {
            if (Config.autoAdjust == false)
            {
                return Config.framePerSecond;
            }

            Config.framePerSecond += 5;
            if (Config.framePerSecond > MAX_FRMAE_PER_SECOND)
            {
                Config.framePerSecond = MAX_FRMAE_PER_SECOND;
            }
            Config.updateFrequency = (1000 / Config.framePerSecond);
            return Config.framePerSecond;
        }        
    }
}
