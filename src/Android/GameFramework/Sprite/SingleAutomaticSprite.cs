/*
 * Plays a sprite sheet frame by frame. Update turns elapsed time into frame steps, across the
 * columns and then down the rows, and Draw cuts the current frame out of Texture using FrameSize
 * from the base class.
 */
using System;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.Sprite
{
    /// <summary>
    /// An animation from one sheet: every TimeSpanPerFrame the next frame, row by row; after the last
    /// frame it starts over when IsFrameLoop, else it rests there.
    /// </summary>
    public class SingleAutomaticSprite : Sprite
    {
        private TimeSpan sinceLastFrame;

        public Texture2D Texture { get; set; }
        public Vector2 Position { get; set; }
        public float Scale { get; set; } = 1f;
        public Point SheetSize { get; set; }
        public Point CurrentFrame { get; set; }
        public TimeSpan TimeSpanPerFrame { get; set; }
        public bool IsFrameLoop { get; set; }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            sinceLastFrame += elapsedTime;
            // The loop catches up several frames after a long tick. A zero or negative
            // TimeSpanPerFrame skips the loop, which would otherwise never end.
            while (TimeSpanPerFrame > TimeSpan.Zero && sinceLastFrame >= TimeSpanPerFrame)
            {
                sinceLastFrame -= TimeSpanPerFrame;
                var frame = new Point(CurrentFrame.X + 1, CurrentFrame.Y);
                // With SheetSize (3,2), frame (2,0) steps to (3,0), past the last column, so it
                // wraps to (0,1).
                if (frame.X >= SheetSize.X)
                    frame = new Point(0, frame.Y + 1);
                if (frame.Y >= SheetSize.Y)
                    frame = IsFrameLoop ? Point.Zero : CurrentFrame;
                CurrentFrame = frame;
            }
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // FrameSize (64,64) and frame (2,1) give the source rectangle (128,64,64,64).
            var source = new Rectangle(CurrentFrame.X * FrameSize.X, CurrentFrame.Y * FrameSize.Y, FrameSize.X, FrameSize.Y);
            spriteBatch.Draw(Texture, Position, source, Color.White, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
        }
    }
}
