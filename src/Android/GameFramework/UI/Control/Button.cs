/*
 * Turns touches into Pressed, Moved and Released events. Layer offers each touch to CheckInput in
 * design coordinates. A touch inside the bounds raises the matching event and is consumed, so no
 * control beneath sees it. Drawing puts both the background image and the text at Position.
 */
using System;
using MelraRel.WP7.GameFramework.Input;
using MelraRel.WP7.GameFramework.Interface;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Android.GameFramework.UI.Control
{
    /// <summary>
    /// A touchable image with an optional text. It takes the touches inside its ClickBounds, or,
    /// without them, inside its background image at its position.
    /// </summary>
    public class Button : Control, IInputable
    {
        public event EventHandler<TouchEventArgs> Moved;
        public event EventHandler<TouchEventArgs> Pressed;
        public event EventHandler<TouchEventArgs> Released;

        public Texture2D Background { get; set; }
        public Rectangle? ClickBounds { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; } = Color.White;
        public bool Selected { get; private set; }
        public bool MultiTouchEnabled { get; set; }

        /// <summary>
        /// With neither ClickBounds nor Background set, the bounds are empty and no touch lands.
        /// </summary>
        private Rectangle Bounds => ClickBounds ?? (Background == null ? Rectangle.Empty
            : new Rectangle((int)Position.X, (int)Position.Y, Background.Width, Background.Height));

        public bool CheckInput(Vector2 position, InputType type, int touchLocationId, out bool cancel)
        {
            cancel = false;
            // Returning false with cancel false lets the layer offer the touch to the next
            // control.
            if (!Visible || !Bounds.Contains(position))
                return false;
            var e = new TouchEventArgs(position);
            switch (type)
            {
                case InputType.Pressed:
                    // Selected is cleared only by a Release that lands inside the bounds.
                    Selected = true;
                    Pressed?.Invoke(this, e);
                    break;
                case InputType.Released:
                    Selected = false;
                    Released?.Invoke(this, e);
                    break;
                default:
                    Moved?.Invoke(this, e);
                    break;
            }
            // A touch inside is taken even when no handler is attached.
            cancel = true;
            return true;
        }

        public override void Draw(SpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            if (Background != null && !Background.IsDisposed)
                spriteBatch.Draw(Background, Position, Fade(Color.White));
            if (!string.IsNullOrEmpty(Text))
                spriteBatch.DrawString(AEGame.Instance.DefaultFont, Text, Position, Fade(Color));
        }
    }
}
