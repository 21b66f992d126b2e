using System;
using System.Collections.Generic;
using System.Linq;

namespace MelraRel.Android.GameFramework.XNA.AEHighScore
{
    /// <summary>One entry of an online leaderboard.</summary>
    public class GameData
    {
        public GameMode Mode { get; set; }
        public string Nickname { get; set; }
        public int Score { get; set; }
        public int Rank { get; set; }
    }

    /// <summary>The client of the online score server, for the app HighScoreAppId.</summary>
    public class Leaderboard
    {
        public static Leaderboard Current { get; } = new Leaderboard();

        private ScoreServer server;

        public int HighScoreAppId { get; set; }

        /// <summary>The leaderboard key of the last score submitted, or null.</summary>
        public string LastSubmittedMode { get; private set; }

        public void Initialize() => server = ScoreServer.Connect(HighScoreAppId);

        /// <summary>Submits the score under the player's nickname, then calls completed.</summary>
        public void SubmitScore(string modeName, int score, Action completed)
        {
            server.Submit(modeName, StateManager.Shared.Get<string>("Nickname") ?? "Player1", score);
            LastSubmittedMode = modeName;
            completed?.Invoke();
        }

        /// <summary>The mode's entries, best first by the mode's order, ranked from 1.</summary>
        public List<GameData> GetScores(GameMode mode)
        {
            var entries = server.Scores(mode.ModeName).Select(e => new GameData { Mode = mode, Nickname = e.Key, Score = e.Value });
            var ranked = (mode.Order == Order.Ascending ? entries.OrderBy(d => d.Score) : entries.OrderByDescending(d => d.Score)).ToList();
            for (int i = 0; i < ranked.Count; i++)
                ranked[i].Rank = i + 1;
            return ranked;
        }
    }
}
