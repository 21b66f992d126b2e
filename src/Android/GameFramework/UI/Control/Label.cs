/*
 * Draws an optional stretched background and a text at Position in the game's DefaultFont, both
 * faded by Opacity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.UI.Control
{
    /// <summary>A text over an optional background, stretched to Width x Height when they are set.</summary>
    public class Label : Control
    {
        public Texture2D Background { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; } = Color.White;
        public int Width { get; set; }
        public int Height { get; set; }

        public override void Draw(SpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            if (Background != null && !Background.IsDisposed)
            {
                // A zero or negative Width or Height falls back to the texture's own size; a 1x1
                // texture with 480 by 800 fills the design screen.
                var size = new Point(Width > 0 ? Width : Background.Width, Height > 0 ? Height : Background.Height);
                spriteBatch.Draw(Background, new Rectangle(Position.ToPoint(), size), Fade(Color.White));
            }
            if (!string.IsNullOrEmpty(Text))
                spriteBatch.DrawString(AEGame.Instance.DefaultFont, Text, Position, Fade(Color));
        }
    }
}
