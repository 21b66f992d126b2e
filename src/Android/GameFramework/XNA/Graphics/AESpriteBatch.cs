using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.XNA.Graphics
{
    /// <summary>A sprite batch that draws the 480x800 design screen scaled to the back buffer.</summary>
    public class AESpriteBatch : SpriteBatch
    {
        public AESpriteBatch(GraphicsDevice graphicsDevice) : base(graphicsDevice) { }

        public void Begin(SpriteSortMode sortMode = SpriteSortMode.Deferred, BlendState blendState = null)
        {
            base.Begin(sortMode, blendState, transformMatrix: AEGame.ScreenMatrix);
        }
    }

    public static class ColorExtensions
    {
        /// <summary>A texture of the given size filled with this colour.</summary>
        public static Texture2D ToTexture2D(this Color color, GraphicsDevice graphicsDevice, int width, int height)
        {
            var texture = new Texture2D(graphicsDevice, width, height);
            var data = new Color[width * height];
            System.Array.Fill(data, color);
            texture.SetData(data);
            return texture;
        }
    }
}
