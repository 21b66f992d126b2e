using System;

namespace MelraRel.Android.GameFramework
{
    /// <summary>One random generator shared by the game.</summary>
    public class RandomManager : Random
    {
        public static RandomManager Current { get; } = new RandomManager();
    }
}
