using System;
using Microsoft.Xna.Framework;

namespace MelraRel.Android.GameFramework
{
    public class TouchEventArgs : EventArgs
    {
        public TouchEventArgs(Vector2 position)
        {
            Position = position;
        }

        /// <summary>Where the touch is, on the 480x800 design screen.</summary>
        public Vector2 Position { get; }
    }
}
