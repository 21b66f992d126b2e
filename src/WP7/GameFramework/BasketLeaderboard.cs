/*
 * A lazily created singleton that keeps per-mode top-ten score lists in a StateManager rooted in
 * its own directory. Each key is a base name, then "_", then the mode's ModeName, so every mode
 * has separate history and latest-nickname entries. Save and Update read the list through GetList,
 * which sorts it by the mode's Order and renumbers Rank. They then change the list, write it back
 * and persist it with StateManager.Save. FormatScore turns a numeric score into text according to
 * the mode's ScoreFormat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraRel.Android.GameFramework;
namespace MelraRel.WP7.GameFramework
{
    public sealed class BasketLeaderboard
    {
        /// <summary>
        /// Nested's type initializer creates the instance on the first read of Current.
        /// </summary>
        private static class Nested
        {
            internal static BasketLeaderboard instance = new BasketLeaderboard();
        }
		
        private const string LEADERBOARD_DIRECTORY = "__AELeaderBoard";
        private const string LATEST_NICKNAME_KEY   = "LatestNickname";
        private const string HISTORY_KEY           = "History";
        private const string CURRENT_KEY           = "Current";
		
		
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static BasketLeaderboard Current { get { return Nested.instance; } }
		
		private StateManager stateManager = new StateManager(LEADERBOARD_DIRECTORY);
		
		private BasketLeaderboard() { }
		
		public void Save(BasketGameData gameData)
		{
			if (gameData != null)
			{
				string latestNickNameKey = string.Format("{0}_{1}", LATEST_NICKNAME_KEY, gameData.Mode.ModeName);
				string historyKey = string.Format("{0}_{1}", HISTORY_KEY, gameData.Mode.ModeName);
				
				// GetList returns the list best-first for the mode's Order, so Last() is the
				// weakest kept entry.
				var gameListData = GetList(gameData.Mode);
                // Once the list holds 10 or more entries, a game only replaces the weakest if it
                // is strictly better. For example, in Descending with a worst score of 40, a 45
                // replaces it but a 40 is dropped. Below 10, every game is appended. Any other
                // Order leaves a full list unchanged.
                if(gameListData.Count >= 10)
                {
                    switch(gameData.Mode.Order)
                    {
                        case Order.Ascending :
                            if(gameListData.Last().Score > gameData.Score)
                            {
                                gameListData.RemoveAt(gameListData.Count - 1);
                                gameListData.Add(gameData);
                            }
                            break;
                        case Order.Descending :
                            if(gameListData.Last().Score < gameData.Score)
                            {
                                gameListData.RemoveAt(gameListData.Count - 1);
                                gameListData.Add(gameData);
                            }
                            break;
                    }
                }
                else
					gameListData.Add(gameData);
				
				//Save latest method
				stateManager.Set<string>(latestNickNameKey, gameData.Nickname);
				// The nickname above is written even when the game did not make the list. The list
				// is stored unsorted, and GetList re-sorts it on the next read.
				stateManager.Set<List<BasketGameData>>(historyKey, gameListData);
				
				//Save to disk
				stateManager.Save();
			}
		}
		
		/// <summary>
		/// Replaces each entry whose Timestamp matches. If none matches, the list is saved
		/// unchanged.
		/// </summary>
		public void Update(BasketGameData gameData)
		{
			if (gameData != null)
			{
				string latestNickNameKey = string.Format("{0}_{1}", LATEST_NICKNAME_KEY, gameData.Mode.ModeName);
				string historyKey = string.Format("{0}_{1}", HISTORY_KEY, gameData.Mode.ModeName);
				
				var gameListData = GetList(gameData.Mode);
				
				for(int i=0;i<gameListData.Count;i++)
				{
					// Records created in the same second share a Timestamp, so both would be
					// replaced.
					if(gameData.Timestamp == gameListData[i].Timestamp)
					{
						gameListData[i] = gameData;
					}	
				}
				
				//Save latest method
				stateManager.Set<string>(latestNickNameKey, gameData.Nickname);
				stateManager.Set<List<BasketGameData>>(historyKey, gameListData);
				
				//Save to disk
				stateManager.Save();
			}	
		}
		
		/// <summary>
		/// A missing or null history yields a new empty list, which is not stored until Save or
		/// Update writes it.
		/// </summary>
		public List<BasketGameData> GetList(GameMode mode)
		{
			string historyKey = string.Format("{0}_{1}", HISTORY_KEY, mode.ModeName);
			List<BasketGameData> gameListData = null;
			
			if (stateManager.Contains(historyKey))
				gameListData = stateManager.Get<List<BasketGameData>>(historyKey);

			if (gameListData == null)
				gameListData = new List<BasketGameData>();
			
			// LINQ ordering is stable, so equal scores keep their stored order. Ranks run from 1
			// in that order.
			if (gameListData.Count > 0)
			{
				switch(mode.Order)
                {
                    case Order.Ascending :
                        gameListData = gameListData.OrderBy(p => p.Score).ToList();
                        break;
                    case Order.Descending :
                        gameListData = gameListData.OrderByDescending(p => p.Score).ToList();
                        break;
                }
                
                for (int i = 0; i < gameListData.Count; i++)
                {
                    gameListData[i].Rank = i + 1;
                }
			}
			return gameListData;
		}
		
        /// <summary>
        /// Picks the newest Timestamp among the kept entries, so a game that failed to make the top
        /// ten is never returned. Returns null when the list is empty.
        /// </summary>
        public BasketGameData GetLatest(GameMode mode)
        {
			var data = GetList(mode).OrderByDescending(p => p.Timestamp);
			if (data.Count() > 0)
                return data.First();
			return null;
        }

		
        /// <summary>
        /// Returns the first entry for the mode's Order, falling back to ascending for any other
        /// value, or null when the list is empty.
        /// </summary>
        public BasketGameData GetHighest(GameMode mode)
        {
			IOrderedEnumerable<BasketGameData> data;
			switch(mode.Order)
			{
				case Order.Ascending :
					data = GetList(mode).OrderBy(p => p.Score);
					break;
				case Order.Descending :
					data = GetList(mode).OrderByDescending(p => p.Score);
					break;
				default :
					data = GetList(mode).OrderBy(p => p.Score);
					break;
			}
			if (data.Count() > 0)
                return data.First();
			return null;
        }
		
		/// <summary>
		/// Removes only the history; the latest-nickname entry stays.
		/// </summary>
		public void Clear(GameMode mode)
		{
			string historyKey = string.Format("{0}_{1}", HISTORY_KEY, mode.ModeName);
			
			stateManager.Remove(historyKey);
			//Save to disk
			stateManager.Save();
		}
		
		/// <summary>
		/// Integer and the default case truncate, e.g. 12.9 → "12".
		/// </summary>
		public string FormatScore(GameMode mode, double score)
		{
			string scoreText;
			switch (mode.ScoreFormat)
            {
                case ScoreFormat.Integer :
					scoreText = ((int)score).ToString();
					break;
				case ScoreFormat.Long :
					scoreText = ((long)score).ToString();
					break;
				case ScoreFormat.Float :
					scoreText = ((float)score).ToString();
					break;
				case ScoreFormat.Double :
					scoreText = ((double)score).ToString();
					break;
				// Example: 125.37 becomes "02:05.4", and 3725.0 becomes "01:02:05.0".
				case ScoreFormat.Time :
					// Rounded to the tenth shown first, so 59.96 s carries into the minutes.
					score = Math.Round(score, 1);
					if (score < 3600)
						scoreText = string.Format("{0:D2}:{1:00.0}", (int)score / 60, score % 60);
					else
						scoreText = string.Format("{0:D2}:{1:D2}:{2:00.0}", (int)score / 3600, ((int)score % 3600) / 60, score % 3600 % 60);
					break;
				default :
					scoreText = ((int)score).ToString();
					break;
            }
			
			return scoreText;
		}
	}
}
