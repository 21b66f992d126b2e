// Stand-in for the online score server, which can't be reached here: an in-process service that
// keeps the scores submitted to each leaderboard of each app while the process lives.
using System.Collections.Generic;

namespace MelraRel.Android.GameFramework.XNA.AEHighScore
{
    public class ScoreServer
    {
        private static readonly Dictionary<int, ScoreServer> apps = new Dictionary<int, ScoreServer>();
        private readonly Dictionary<string, List<KeyValuePair<string, int>>> boards = new Dictionary<string, List<KeyValuePair<string, int>>>();

        public static ScoreServer Connect(int appId)
        {
            lock (apps)
            {
                if (!apps.TryGetValue(appId, out var server))
                    apps[appId] = server = new ScoreServer();
                return server;
            }
        }

        public void Submit(string leaderboard, string nickname, int score)
        {
            lock (boards)
            {
                if (!boards.TryGetValue(leaderboard, out var entries))
                    boards[leaderboard] = entries = new List<KeyValuePair<string, int>>();
                entries.Add(new KeyValuePair<string, int>(nickname, score));
            }
        }

        /// <summary>Every entry of the leaderboard as submitted: nickname and score.</summary>
        public List<KeyValuePair<string, int>> Scores(string leaderboard)
        {
            lock (boards)
                return boards.TryGetValue(leaderboard, out var entries) ? new List<KeyValuePair<string, int>>(entries) : new List<KeyValuePair<string, int>>();
        }
    }
}
