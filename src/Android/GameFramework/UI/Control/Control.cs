/*
 * Gives every control a position, draw order, opacity, and Visible and Enabled switches. Layer
 * draws a control only while it is Visible and updates it only while it is Enabled. Subclasses
 * pass their colours through Fade, so Opacity applies to everything they draw.
 */
using System;
using IDrawable = MelraRel.WP7.GameFramework.Interface.IDrawable;
using IUpdateable = MelraRel.WP7.GameFramework.Interface.IUpdateable;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.UI.Control
{
    /// <summary>What every control shares: it is drawn and updated as the WP7 interfaces say.</summary>
    public abstract class Control : IDrawable, IUpdateable
    {
        private bool visible = true;
        private bool enabled = true;

        public event EventHandler<EventArgs> VisibleChanged;
        public event EventHandler<EventArgs> EnabledChanged;

        public Vector2 Position { get; set; }
        public int ZIndex { get; set; }
        public float Opacity { get; set; } = 1f;

        public bool Visible
        {
            get => visible;
            set
            {
                // Setting the same value again raises no event, so handlers run only on a real
                // change.
                if (visible == value) return;
                visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Enabled
        {
            get => enabled;
            set
            {
                if (enabled == value) return;
                enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Update(TimeSpan elapsedTime, TimeSpan totalTime) { }

        public abstract void Draw(SpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime);

        /// <summary>
        /// Scales every channel, alpha included: with Opacity 0.5, white becomes roughly
        /// half-bright, half-transparent white.
        /// </summary>
        protected Color Fade(Color color) => color * Opacity;
    }
}
