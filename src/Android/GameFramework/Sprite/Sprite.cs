using System;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;

namespace MelraRel.Android.GameFramework.Sprite
{
    /// <summary>Something on a screen that moves or animates by itself.</summary>
    public class Sprite
    {
        public Point FrameSize { get; set; }

        public virtual void Update(TimeSpan elapsedTime, TimeSpan totalTime) { }

        public virtual void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime) { }
    }
}
