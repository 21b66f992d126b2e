/*
 * Holds one game's leaderboard record. It is stamped at creation with whole seconds since a fixed
 * local-time epoch, and that Timestamp is what BasketLeaderboard.Update uses to find the record
 * again.
 */
using System;
using MelraRel.Android.GameFramework;
namespace MelraRel.WP7.GameFramework
{
    public class BasketGameData
    {
		#region Properties
		
        public GameMode Mode { get; set; }
		
        public string Nickname { get; set; }
		
		public int Rank { get; internal set; }
		
		public int Score { get; set; }
		
		public long Timestamp { get; set; }
		
		public int FG { get; set; }
		
		public int made { get; set; }
		
		public int Missed { get; set; }
		
		public int TotalShoot { get; set; }
		
		public int TimeEclipsedOfScore { get; set; }
		#endregion 
		
		public BasketGameData()
        {
            // The cast truncates, so two records created within the same second get the same
            // Timestamp.
            Timestamp = (long)(DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds;
			//Mode = default to classic
			Mode = Basketball.Main.Current.GameModes[Basketball.Config.MODE_CLASSIC_NO];
        }
    }
}
