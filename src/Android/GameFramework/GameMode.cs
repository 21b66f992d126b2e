namespace MelraRel.Android.GameFramework
{
    public enum Order { Ascending, Descending }

    public enum ScoreFormat { NoFormating, UseStopwatch, Integer, Long, Float, Double, Time }

    /// <summary>A game mode: its index, its leaderboard key, its shown name, how its scores rank and read.</summary>
    public class GameMode
    {
        public GameMode(int index, string modeName, string displayName, Order order, ScoreFormat scoreFormat)
        {
            Index = index;
            ModeName = modeName;
            DisplayName = displayName;
            Order = order;
            ScoreFormat = scoreFormat;
        }

        public int Index { get; }
        public string ModeName { get; }
        public string DisplayName { get; }
        public Order Order { get; }
        public ScoreFormat ScoreFormat { get; }
    }
}
