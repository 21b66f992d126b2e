/*
 * Loads a texture and returns a copy rendered into a RenderTarget2D in two passes. The first pass
 * writes only the color channels, multiplied by source alpha. The second writes only the alpha
 * channel, unchanged, so the result holds premultiplied color with the original alpha. For
 * example, a pixel (200, 100, 0) at about 50% alpha comes out as about (100, 50, 0) with the same
 * alpha. The two BlendStates are built on first use and kept in static fields for later loads.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MelraRel.Android.GameFramework.XNA.Graphics;
namespace MelraRel.WP7.GameFramework
{
    public static class Helper
    {
        public static BlendState blendAlpha;
        public static BlendState blendColor;

        public static Texture2D LoadTextureStream(GraphicsDevice graphics, string path)
        {
            Texture2D t = null;

            // The using block closes the title stream once the copy has been made.
            using (Stream stream = TitleContainer.OpenStream(path))
            {
                t = LoadTextureStream(graphics, stream);
            }

            return t;
        }

        public static Texture2D LoadTextureStream(GraphicsDevice graphics, Stream stream)
        {
            Texture2D t = null;
            RenderTarget2D back = null;
            t = Texture2D.FromStream(graphics, stream);
            back = new RenderTarget2D(graphics, t.Width, t.Height);
            graphics.SetRenderTarget(back);
            graphics.Clear(Color.Black);

            if (blendColor == null)
            {
                blendColor = new BlendState();
                blendColor.ColorWriteChannels = ColorWriteChannels.Red | ColorWriteChannels.Green | ColorWriteChannels.Blue;
                blendColor.AlphaDestinationBlend = Blend.Zero;
                blendColor.ColorDestinationBlend = Blend.Zero;
                blendColor.AlphaSourceBlend = Blend.SourceAlpha;
                blendColor.ColorSourceBlend = Blend.SourceAlpha;
            }

            AESpriteBatch sprite = new AESpriteBatch(graphics);
            // Immediate mode applies blendColor to this single draw right away.
            sprite.Begin(SpriteSortMode.Immediate, blendColor);
            sprite.Draw(t, t.Bounds, Color.White);
            sprite.End();


            if (blendAlpha == null)
            {
                blendAlpha = new BlendState();
                blendAlpha.ColorWriteChannels = ColorWriteChannels.Alpha;
                blendAlpha.AlphaDestinationBlend = Blend.Zero;
                blendAlpha.ColorDestinationBlend = Blend.Zero;
                blendAlpha.AlphaSourceBlend = Blend.One;
                blendAlpha.ColorSourceBlend = Blend.One;
            }
			
			sprite.Begin(SpriteSortMode.Immediate, blendAlpha);
			sprite.Draw(t, t.Bounds, Color.White);
			sprite.End();
			
            // Restores the back buffer so the returned target can be used as a texture.
            graphics.SetRenderTarget(null);
            sprite.Dispose();
            // The decoded source is disposed, and the caller owns the returned render target.
            t.Dispose();
            return back;
        }
    }
}
