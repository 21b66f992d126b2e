/*
 * Fills the back of the screen with one texture at the origin, faded by the control's Opacity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.UI.Control
{
    /// <summary>A screen's background image, drawn at the top-left corner.</summary>
    public class Background : Control
    {
        public Texture2D Image { get; set; }

        public override void Draw(SpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // A missing or disposed image is skipped, so released content doesn't throw during
            // drawing.
            if (Image != null && !Image.IsDisposed)
                spriteBatch.Draw(Image, Vector2.Zero, Fade(Color.White));
        }
    }
}
