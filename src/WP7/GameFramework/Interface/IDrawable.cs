/*
 * Contract for drawable objects: a visibility flag with a change event, a ZIndex, an opacity, and
 * a Draw method given elapsed and total time.
 */
using System;

using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.WP7.GameFramework.Interface
{
    public interface IDrawable
    {
        bool Visible { get; set; }
        int ZIndex { get; set; }
        float Opacity { get; set; }

        event EventHandler<EventArgs> VisibleChanged;

        void Draw(SpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime);
    }
}
