/*
 * Supplies the game's asset names and a few display strings, chosen by the current UI culture. The
 * asset names are static readonly strings built once, when the type is initialized. Those that
 * include LangPath get a zh_CN\ segment under the zh-CN culture and no segment otherwise, so the
 * culture is fixed at that moment and later culture changes do not move them. Many names contain
 * {0} or {1} slots, which a caller fills with string.Format before use. The M_ properties run
 * their switch on every read, but they return the same text each time because Lang caches its
 * value.
 */
using System;
using System.Globalization;

namespace MelraRel.Basketball
{
	public class Resources
	{
	    /// <summary>
	    /// Cached culture name. It is null until Lang is first read, and that read happens during
	    /// type initialization through the LangPath field initializers.
	    /// </summary>
	    static string lang;
	    public static string Lang {
	        get {
				// The cache is filled only when it is null or empty. A culture whose Name is
				// empty, such as the invariant culture, therefore makes every read query
				// CurrentUICulture again.
				if(string.IsNullOrEmpty(lang))
				{
	            	// The culture is captured only once, so a later change to CurrentUICulture is
	            	// not seen by this property or by anything built from it.
	            	lang = CultureInfo.CurrentUICulture.Name;
				}
	            return lang;
	        }
	    }
		
		/// <summary>
		/// Maps the cached culture to a folder segment that ends in a backslash, so it can be
		/// concatenated between two path parts without adding a separator. Every other culture gets
		/// the empty string, which collapses the path to the shared default tree.
		/// </summary>
		static string LangPath
		{
			get {
				switch (Lang) 
				{
					// This is an exact match on the culture name. "zh-TW", "zh-Hans" and plain
					// "zh" all fall to the default branch. The returned folder uses an underscore
					// where the culture name uses a hyphen.
					case "zh-CN":
						return @"zh_CN\";
					default:
						return "";
				}
			}
		}

		#region 音效
		/// <summary>
		/// Sound asset names are given without a file extension and without LangPath, so every
		/// culture resolves them to the same asset.
		/// </summary>
		public static readonly string A_background = @"Audios\background";
		public static readonly string A_button_click = @"Audios\button_click";
		public static readonly string A_landing = @"Audios\landing";
		public static readonly string A_goal = @"Audios\goal";
		public static readonly string A_timeout = @"Audios\timeout";
		public static readonly string A_gameover = @"Audios\gameover";
		public static readonly string A_newrecord = @"Audios\newrecord";
		public static readonly string A_alarm = @"Audios\alarm";
		public static readonly string A_hithoop = @"Audios\hithoop";
		public static readonly string A_hitwall = @"Audios\hitwall";
		public static readonly string A_start = @"Audios\start";
		public static readonly string A_shoot = @"Audios\shoot";
		public static readonly string A_wowo = @"Audios\wowo";
		public static readonly string A_plause = @"Audios\plause";
		public static readonly string A_splash = @"Audios\splash";
		#endregion
		
		#region 字体
		public static readonly string F_main = @"Fonts\main";
		public static readonly string F_gameoverbigscore = @"Fonts\gameoverbigscore";
		public static readonly string F_harlow50 = @"Fonts\harlow50";
		/// <summary>
		/// Localized font. Under zh-CN this field holds @"Fonts\zh_CN\Arial_14"; under en-US it
		/// holds @"Fonts\Arial_14". F_continuous and F_mode follow the same pattern.
		/// </summary>
		public static readonly string F_Arial_14 = @"Fonts\" + LangPath  + @"Arial_14";
		public static readonly string F_time = @"Fonts\time";
		public static readonly string F_time40 = @"Fonts\time40";
		public static readonly string F_score = @"Fonts\score";
		public static readonly string F_smallscore = @"Fonts\smallscore";
		public static readonly string F_continuous = @"Fonts\" + LangPath  + @"continuous";
		public static readonly string F_multiple = @"Fonts\multiple";
		/// <summary>
		/// This is not a verbatim literal, but "mode" contains no escape sequences, so the result
		/// is identical.
		/// </summary>
		public static readonly string F_mode = @"Fonts\" + LangPath + "mode";
		#endregion
		
		#region 特效
		
		/// <summary>
		/// Effect textures carry no culture segment and no format slot, so they can be loaded as
		/// written.
		/// </summary>
		public static readonly string T_Continuous_goal = @"Textures\effect\Continuous_goal";
		public static readonly string T_Additional_score = @"Textures\effect\Additional_score";
		/// <summary>
		/// Eighteen separate fields, lamp0 through lamp17, all in the same effect folder. Each name
		/// ends in its own index.
		/// </summary>
		public static readonly string T_lamp0 = @"Textures\effect\lamp0";
		public static readonly string T_lamp1 = @"Textures\effect\lamp1";
		public static readonly string T_lamp2 = @"Textures\effect\lamp2";
        public static readonly string T_lamp3 = @"Textures\effect\lamp3";
        public static readonly string T_lamp4 = @"Textures\effect\lamp4";
        public static readonly string T_lamp5 = @"Textures\effect\lamp5";
        public static readonly string T_lamp6 = @"Textures\effect\lamp6";
        public static readonly string T_lamp7 = @"Textures\effect\lamp7";
        public static readonly string T_lamp8 = @"Textures\effect\lamp8";
        public static readonly string T_lamp9 = @"Textures\effect\lamp9";
        public static readonly string T_lamp10 = @"Textures\effect\lamp10";
        public static readonly string T_lamp11 = @"Textures\effect\lamp11";
        public static readonly string T_lamp12 = @"Textures\effect\lamp12";
        public static readonly string T_lamp13 = @"Textures\effect\lamp13";
        public static readonly string T_lamp14 = @"Textures\effect\lamp14";
        public static readonly string T_lamp15 = @"Textures\effect\lamp15";
        public static readonly string T_lamp16 = @"Textures\effect\lamp16";
        public static readonly string T_lamp17 = @"Textures\effect\lamp17";
		public static readonly string T_plue = @"Textures\effect\plue";

		/// <summary>
		/// Digit textures 0 to 9. The folder segment is spelled numeber, and the names resolve only
		/// against content that uses that same spelling.
		/// </summary>
		public static readonly string T_n0 = @"Textures\effect\numeber\0";
		public static readonly string T_n1 = @"Textures\effect\numeber\1";
		public static readonly string T_n2 = @"Textures\effect\numeber\2";
		public static readonly string T_n3 = @"Textures\effect\numeber\3";
		public static readonly string T_n4 = @"Textures\effect\numeber\4";
		public static readonly string T_n5 = @"Textures\effect\numeber\5";
		public static readonly string T_n6 = @"Textures\effect\numeber\6";
		public static readonly string T_n7 = @"Textures\effect\numeber\7";
		public static readonly string T_n8 = @"Textures\effect\numeber\8";
		public static readonly string T_n9 = @"Textures\effect\numeber\9";

		/// <summary>
		/// A second digit set in the same folder, whose file names carry a b_ prefix. T_nbN pairs
		/// with T_nN for the same digit N.
		/// </summary>
		public static readonly string T_nb0 = @"Textures\effect\numeber\b_0";
		public static readonly string T_nb1 = @"Textures\effect\numeber\b_1";
		public static readonly string T_nb2 = @"Textures\effect\numeber\b_2";
		public static readonly string T_nb3 = @"Textures\effect\numeber\b_3";
		public static readonly string T_nb4 = @"Textures\effect\numeber\b_4";
		public static readonly string T_nb5 = @"Textures\effect\numeber\b_5";
		public static readonly string T_nb6 = @"Textures\effect\numeber\b_6";
		public static readonly string T_nb7 = @"Textures\effect\numeber\b_7";
		public static readonly string T_nb8 = @"Textures\effect\numeber\b_8";
		public static readonly string T_nb9 = @"Textures\effect\numeber\b_9";
		#endregion
		
		#region Classic模式
		#region 篮筐
		/// <summary>
		/// This shadow lives in the Classic\Basketball folder even though it sits in the hoop group
		/// with the other textures.
		/// </summary>
		public static readonly string T_shadow = @"Textures\Classic\Basketball\shadow";
		
		public static readonly string T_basketry_up = @"Textures\Classic\Hoop\basketry_up";
		/// <summary>
		/// Has a {0} slot that string.Format must fill before loading. basketry0 to basketry2 below
		/// are fixed names in the same folder.
		/// </summary>
		public static readonly string T_basketry = @"Textures\Classic\Hoop\basketry_{0}";
		public static readonly string T_basketry_shadow = @"Textures\Classic\Hoop\basketry_shadow";
		public static readonly string T_basketry0 = @"Textures\Classic\Hoop\basketry0";
		public static readonly string T_basketry1 = @"Textures\Classic\Hoop\basketry1";
		public static readonly string T_basketry2 = @"Textures\Classic\Hoop\basketry2";

		/// <summary>
		/// Sixteen textures whose file names are the numbers 1110061 to 1110076, one field each.
		/// </summary>
		public static readonly string T_1110061 = @"Textures\Classic\Hoop\1110061";
		public static readonly string T_1110062 = @"Textures\Classic\Hoop\1110062";
		public static readonly string T_1110063 = @"Textures\Classic\Hoop\1110063";
		public static readonly string T_1110064 = @"Textures\Classic\Hoop\1110064";
		public static readonly string T_1110065 = @"Textures\Classic\Hoop\1110065";
		public static readonly string T_1110066 = @"Textures\Classic\Hoop\1110066";
		public static readonly string T_1110067 = @"Textures\Classic\Hoop\1110067";
		public static readonly string T_1110068 = @"Textures\Classic\Hoop\1110068";
		public static readonly string T_1110069 = @"Textures\Classic\Hoop\1110069";
		public static readonly string T_1110070 = @"Textures\Classic\Hoop\1110070";
		public static readonly string T_1110071 = @"Textures\Classic\Hoop\1110071";
		public static readonly string T_1110072 = @"Textures\Classic\Hoop\1110072";
		public static readonly string T_1110073 = @"Textures\Classic\Hoop\1110073";
		public static readonly string T_1110074 = @"Textures\Classic\Hoop\1110074";
		public static readonly string T_1110075 = @"Textures\Classic\Hoop\1110075";
		public static readonly string T_1110076 = @"Textures\Classic\Hoop\1110076";
		#endregion
		
		#region 计分
		/// <summary>
		/// Scoreboard digits 2 and 3 are shared by all cultures, while the scoreboard words below
		/// put LangPath right after Textures\. Under zh-CN, T_comeon becomes
		/// @"Textures\zh_CN\Classic\Scoreboard\comeon".
		/// </summary>
		public static readonly string T_Scoreboard2 = @"Textures\Classic\Scoreboard\2";
		public static readonly string T_Scoreboard3 = @"Textures\Classic\Scoreboard\3";
		public static readonly string T_comeon = @"Textures\" + LangPath + @"Classic\Scoreboard\comeon";
		public static readonly string T_Scoreboard_gameover = @"Textures\" + LangPath + @"Classic\Scoreboard\gameover";
		public static readonly string T_Scoreboard_great = @"Textures\" + LangPath + @"Classic\Scoreboard\great";
		public static readonly string T_Scoreboard_points = @"Textures\" + LangPath + @"Classic\Scoreboard\points";
		/// <summary>
		/// The {0} slot is appended directly to "fire". Formatting it with 1 gives
		/// @"Textures\Classic\Scoreboard\fire1".
		/// </summary>
		public static readonly string T_Scoreboard_fire = @"Textures\Classic\Scoreboard\fire{0}";
		#endregion
		#endregion
		
		#region 风格
		/// <summary>
		/// A single texture at the top of the Textures folder, with no slot and no culture segment.
		/// </summary>
		public static readonly string T_icon = @"Textures\icon";
		#region gameover
		/// <summary>
		/// LangPath is concatenated before the {0} slot, so the culture folder sits above the
		/// slot's folder. Under zh-CN, string.Format(T_bg_gameover, "S") yields
		/// @"Textures\zh_CN\S\GameOver\bg_gameover"; under other cultures it yields
		/// @"Textures\S\GameOver\bg_gameover".
		/// </summary>
		public static readonly string T_bg_gameover_newrecord = @"Textures\" + LangPath + @"{0}\GameOver\bg_gameover_newrecord";
		public static readonly string T_bg_gameover = @"Textures\" + LangPath + @"{0}\GameOver\bg_gameover";
		public static readonly string T_button_menu = @"Textures\" + LangPath + @"{0}\GameOver\button_menu";
		public static readonly string T_button_menuOn = @"Textures\" + LangPath + @"{0}\GameOver\button_menuOn";
		public static readonly string T_button_play_again = @"Textures\" + LangPath + @"{0}\GameOver\button_play_again";
		public static readonly string T_button_play_againOn = @"Textures\" + LangPath + @"{0}\GameOver\button_play_againOn";
		/// <summary>
		/// The file names use the bnt_ spelling, and it must stay as written to match bnt_submit
		/// and bnt_submit_on.
		/// </summary>
		public static readonly string T_bnt_submit = @"Textures\" + LangPath + @"{0}\GameOver\bnt_submit";
		public static readonly string T_bnt_submit_on = @"Textures\" + LangPath + @"{0}\GameOver\bnt_submit_on";
		public static readonly string T_inputbox = @"Textures\" + LangPath + @"{0}\GameOver\inputbox";

		#endregion
		
		#region Court
		/// <summary>
		/// Only the background is localized. The network pair below has no LangPath and takes two
		/// slots.
		/// </summary>
		public static readonly string T_classic_3point_bg_basket_Classic = @"Textures\" + LangPath + @"{0}\Court\classic_3point\bg_basket_Classic";
		/// <summary>
		/// {1} is appended directly to the file name. Under any culture, string.Format(this, "S",
		/// 2) gives @"Textures\S\Court\classic_3point\bg_right_network2".
		/// </summary>
		public static readonly string T_classic_3point_bg_right_network = @"Textures\{0}\Court\classic_3point\bg_right_network{1}";
		public static readonly string T_classic_3point_bg_left_network = @"Textures\{0}\Court\classic_3point\bg_left_network{1}";

		public static readonly string T_bg_basket_Classic = @"Textures\" + LangPath + @"{0}\Court\bg_basket_Classic";
		public static readonly string T_bg_right_network = @"Textures\{0}\Court\bg_right_network{1}";
		public static readonly string T_bg_left_network = @"Textures\{0}\Court\bg_left_network{1}";
		#endregion



		#region Basketball
		/// <summary>
		/// Two slots: {0} picks the folder under Textures, and {1} completes the file name after
		/// basketball_.
		/// </summary>
		public static readonly string T_basketball =  @"Textures\{0}\Basketball\basketball_{1}";
		#endregion
		
		#region Homepage



		#region Highscore
		/// <summary>
		/// Localized; needs {0} filled.
		/// </summary>
		public static readonly string T_bg_score = @"Textures\" + LangPath + @"{0}\Scoreboard\bg_score";
		#endregion
		#region help
		/// <summary>
		/// Localized and has two slots, with {1} appended straight to bg_help.
		/// </summary>
		public static readonly string T_bg_help = @"Textures\" + LangPath + @"{0}\help\bg_help{1}";
		public static readonly string T_btn_contactus = @"Textures\" + LangPath + @"{0}\help\btn_contactus";
		public static readonly string T_btn_contactus_on = @"Textures\" + LangPath + @"{0}\help\btn_contactus_on";
		/// <summary>
		/// The arrow buttons omit LangPath, so all cultures share them, while the contact buttons
		/// above are localized.
		/// </summary>
		public static readonly string T_button_right = @"Textures\{0}\help\button_right";
		public static readonly string T_button_rightOn = @"Textures\{0}\help\button_rightOn";
		public static readonly string T_button_left = @"Textures\{0}\help\button_left";
		public static readonly string T_button_leftOn = @"Textures\{0}\help\button_leftOn";
		#endregion
		
		#region score
		/// <summary>
		/// Each button comes as a pair, a plain name and an _on or On variant, both localized and
		/// both taking {0}.
		/// </summary>
		public static readonly string T_btn_classic = @"Textures\" + LangPath + @"{0}\score\btn_classic";
		public static readonly string T_btn_classic_on = @"Textures\" + LangPath + @"{0}\score\btn_classic_on";
		public static readonly string T_btn_challenge50 = @"Textures\" + LangPath + @"{0}\score\btn_challenge50";
		public static readonly string T_btn_challenge50_on = @"Textures\" + LangPath + @"{0}\score\btn_challenge50_on";
		public static readonly string T_btn_challenge100 = @"Textures\" + LangPath + @"{0}\score\btn_challenge100";
		public static readonly string T_btn_challenge100_on = @"Textures\" + LangPath + @"{0}\score\btn_challenge100_on";
		public static readonly string T_button_clearscore = @"Textures\" + LangPath + @"{0}\score\button_clearscore";
		public static readonly string T_button_clearscoreOn = @"Textures\" + LangPath + @"{0}\score\button_clearscoreOn";
		public static readonly string T_btn_online = @"Textures\" + LangPath + @"{0}\score\btn_online";
		public static readonly string T_btn_online_on = @"Textures\" + LangPath + @"{0}\score\btn_online_on";
		public static readonly string T_btn_profile = @"Textures\" + LangPath + @"{0}\score\btn_profile";
		public static readonly string T_btn_profile_on = @"Textures\" + LangPath + @"{0}\score\btn_profile_on";
		public static readonly string T_bg_highscore_classic = @"Textures\" + LangPath + @"{0}\score\bg_highscore_classic";
		public static readonly string T_bg_highscore_challenge = @"Textures\" + LangPath + @"{0}\score\bg_highscore_challenge";
		/// <summary>
		/// The splash textures sit in this group, but they have neither a slot nor LangPath. The
		/// region a field sits in has no effect on its path.
		/// </summary>
		public static readonly string T_splash_bg = @"Textures\SplashScreen\bg";
		public static readonly string T_splash_logo = @"Textures\SplashScreen\logo";
		public static readonly string T_splash_url = @"Textures\SplashScreen\url";
		#endregion
		
		#region homepage
		/// <summary>
		/// In this group only the background and the rate buttons are localized. The remaining
		/// homepage buttons share one unlocalized folder per {0} value.
		/// </summary>
		public static readonly string T_bg_basket_homepage = @"Textures\" + LangPath + @"{0}\homepage\bg_basket_homepage";
		public static readonly string T_btn_rateus = @"Textures\" + LangPath + @"{0}\homepage\btn_rateus";
		public static readonly string T_btn_rateus_on = @"Textures\" + LangPath + @"{0}\homepage\btn_rateus_on";
		public static readonly string T_button_help = @"Textures\{0}\homepage\button_help";
		public static readonly string T_button_help_on = @"Textures\{0}\homepage\button_help_on";
		public static readonly string T_button_play = @"Textures\{0}\homepage\button_play";
		public static readonly string T_button_play_on = @"Textures\{0}\homepage\button_play_on";
		public static readonly string T_button_highscore = @"Textures\{0}\homepage\button_highscore";
		public static readonly string T_button_highscore_on = @"Textures\{0}\homepage\button_highscore_on";
		public static readonly string T_button_setup = @"Textures\{0}\homepage\button_setup";
		public static readonly string T_button_setup_on = @"Textures\{0}\homepage\button_setup_on";
		/// <summary>
		/// A mask texture in the homepage folder, with no culture segment.
		/// </summary>
		public static readonly string T_mask = @"Textures\{0}\homepage\mask";
		public static readonly string T_button_moregame = @"Textures\{0}\homepage\button_moregame";
		public static readonly string T_button_moregame_on = @"Textures\{0}\homepage\button_moregame_on";
		public static readonly string T_button_sound = @"Textures\{0}\homepage\button_sound";
		public static readonly string T_button_sound_off = @"Textures\{0}\homepage\button_sound_off";
		public static readonly string T_button_vibration = @"Textures\{0}\homepage\button_vibration";
		public static readonly string T_button_vibration_off = @"Textures\{0}\homepage\button_vibration_off";
		#endregion
		
		#region mode
		/// <summary>
		/// No format slot. T_bg gets the culture only through LangPath, and the mark textures are
		/// fixed names in Textures\Mode.
		/// </summary>
		public static readonly string T_btn_recommand = @"Textures\btn_recommand";
		public static readonly string T_bg = @"Textures\" + LangPath + @"Mode\bg";
		public static readonly string T_mark_common = @"Textures\Mode\mark_common";
		public static readonly string T_mark_lining = @"Textures\Mode\mark_lining";
		public static readonly string T_mark_50basket = @"Textures\Mode\mark_50basket";
		public static readonly string T_mark_100basket = @"Textures\Mode\mark_100basket";
		public static readonly string T_mark_common_on = @"Textures\Mode\mark_common_on";
		public static readonly string T_mark_lining_on = @"Textures\Mode\mark_lining_on";
		public static readonly string T_mark_50basket_on = @"Textures\Mode\mark_50basket_on";
		public static readonly string T_mark_100basket_on = @"Textures\Mode\mark_100basket_on";
		#endregion
		
		#region Pause
		/// <summary>
		/// Pause textures. The menu button pair below points into the homepage folder, not the
		/// Pause folder.
		/// </summary>
		public static readonly string T_bg_paused = @"Textures\" + LangPath + @"{0}\Pause\bg_paused";
		public static readonly string T_homepage_button_menu = @"Textures\" + LangPath + @"{0}\homepage\button_menu";
		public static readonly string T_homepage_button_menuOn = @"Textures\" + LangPath + @"{0}\homepage\button_menuOn";
		public static readonly string T_btn_mode = @"Textures\" + LangPath + @"{0}\Pause\btn_mode";
		public static readonly string T_btn_mode_on = @"Textures\" + LangPath + @"{0}\Pause\btn_mode_on";
		public static readonly string T_bnt_resume = @"Textures\" + LangPath + @"{0}\Pause\bnt_resume";
		public static readonly string T_bnt_resumeOn = @"Textures\" + LangPath + @"{0}\Pause\bnt_resumeOn";
		/// <summary>
		/// The sound and vibration toggles are unlocalized and live in the homepage folder,
		/// separate from the homepage button_sound variants declared earlier.
		/// </summary>
		public static readonly string T_Sound = @"Textures\{0}\homepage\Sound";
		public static readonly string T_SoundOff = @"Textures\{0}\homepage\SoundOff";
		public static readonly string T_vibration = @"Textures\{0}\homepage\vibration";
		public static readonly string T_vibrationOff = @"Textures\{0}\homepage\vibrationOff";
		#endregion
		
		#region Quit
		/// <summary>
		/// A fixed name with no slot. bg_quite_mask below keeps its spelling as written.
		/// </summary>
		public static readonly string T_quit_recommand = @"Textures\quit_recommand";
		public static readonly string T_bg_quite_mask = @"Textures\{0}\Quit\bg_quite_mask";
		public static readonly string T_bg_quit = @"Textures\" + LangPath + @"{0}\Quit\bg_quit";
		public static readonly string T_button_try = @"Textures\" + LangPath + @"{0}\Quit\button_try";
		public static readonly string T_button_try_on = @"Textures\" + LangPath + @"{0}\Quit\button_try_on";
		public static readonly string T_button_exit = @"Textures\" + LangPath + @"{0}\Quit\button_exit";
		public static readonly string T_button_exit_on = @"Textures\" + LangPath + @"{0}\Quit\button_exit_on";
		/// <summary>
		/// The T_quit_ prefix keeps these field names apart from other cancel buttons. The files
		/// themselves are Quit\button_cancel and Quit\button_cancel_on.
		/// </summary>
		public static readonly string T_quit_button_cancel = @"Textures\" + LangPath + @"{0}\Quit\button_cancel";
		public static readonly string T_quit_button_cancel_on = @"Textures\" + LangPath + @"{0}\Quit\button_cancel_on";
		#endregion
		
		#region Ratee
		/// <summary>
		/// Rate dialog textures, all localized. The file names use the spelling btn_cancle.
		/// </summary>
		public static readonly string T_bg_rate = @"Textures\" + LangPath + @"{0}\Rate\bg_rate";
		public static readonly string T_btn_ok = @"Textures\" + LangPath + @"{0}\Rate\btn_ok";
		public static readonly string T_btn_okOn = @"Textures\" + LangPath + @"{0}\Rate\btn_okOn";
		public static readonly string T_btn_cancle = @"Textures\" + LangPath + @"{0}\Rate\btn_cancle";
		public static readonly string T_btn_cancleOn = @"Textures\" + LangPath + @"{0}\Rate\btn_cancleOn";
		#endregion
		
		#region score
		/// <summary>
		/// Reset dialog textures. The fields take a T_score_ prefix because T_btn_ok and
		/// T_btn_cancle already name the Rate files. The file names match and only the folder
		/// differs.
		/// </summary>
		public static readonly string T_bg_reset = @"Textures\" + LangPath + @"{0}\score\bg_reset";
		public static readonly string T_score_btn_ok = @"Textures\" + LangPath + @"{0}\score\btn_ok";
		public static readonly string T_score_btn_okOn = @"Textures\" + LangPath + @"{0}\score\btn_okOn";
		public static readonly string T_score_btn_cancle = @"Textures\" + LangPath + @"{0}\score\btn_cancle";
		public static readonly string T_score_btn_cancleOn = @"Textures\" + LangPath + @"{0}\score\btn_cancleOn";
		#endregion
		
		#region Level
		/// <summary>
		/// The level screens are localized, while level_3point, level_move and level_2point are
		/// shared by all cultures.
		/// </summary>
		public static readonly string T_level = @"Textures\" + LangPath + @"{0}\Level\level";
		public static readonly string T_levelcomplete = @"Textures\" + LangPath + @"{0}\Level\levelcomplete";
		public static readonly string T_btn_continue = @"Textures\" + LangPath + @"{0}\Level\btn_continue";
		public static readonly string T_btn_continueOn = @"Textures\" + LangPath + @"{0}\Level\btn_continueOn";
		public static readonly string T_level_3point = @"Textures\{0}\Level\level_3point";
		public static readonly string T_level_move = @"Textures\{0}\Level\level_move";
		public static readonly string T_level_2point = @"Textures\{0}\Level\level_2point";
		/// <summary>
		/// Here {1} is the whole file name. string.Format(this, "S", "3") gives
		/// @"Textures\S\Level\3".
		/// </summary>
		public static readonly string T_level_number = @"Textures\{0}\Level\{1}";
		
		#endregion
	
		/// <summary>
		/// A property rather than a field, so the switch runs on every read. The text still stays
		/// stable because Lang is cached.
		/// </summary>
		public static string M_classic
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "经典模式";
					default:
						return "Classic";
				}
			}
		}
		
		/// <summary>
		/// Same pattern as M_classic: the zh-CN text for that exact culture, English for every
		/// other culture.
		/// </summary>
		public static string M_challenge50
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "挑战50分";
					default:
						return "Challenge50";
				}
			}
		}
		
		public static string M_challenge100
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "挑战100分";
					default:
						return "Challenge100";
				}
			}
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Sits outside the regions, which changes nothing. It returns the game title for zh-CN and
		/// "Basketball" otherwise.
		/// </summary>
		public static string M_basketball
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "指尖篮球";
					default:
						return "Basketball";
				}
			}
		}
		
		/// <summary>
		/// The prompt text shown for name entry, in Chinese for zh-CN and English otherwise.
		/// </summary>
		public static string M_yourname
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "请输入你的名字";
					default:
						return "Please input your name";
				}
			}
		}
		
		/// <summary>
		/// A single word, Chinese for zh-CN and "hits" otherwise.
		/// </summary>
		public static string M_hits
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "连击";
					default:
						return "hits";
				}
			}
		}
		
		/// <summary>
		/// The zh-CN prefix ends in a full-width colon with no space, and the English one ends in
		/// ": ". Either can be followed directly by the version text.
		/// </summary>
		public static string M_version_prefix
		{
			get {
				switch (Lang) 
				{
					case "zh-CN":
						return "版本：";
					default:
						return "Version: ";
				}
			}
		}

	}
}
