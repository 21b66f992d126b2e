/*
 * A timed on-screen message that shows either a string in a SpriteFont and color or a Texture2D.
 * It is placed at an absolute point or at one of the MessagePosition anchors relative to the
 * client bounds. The constructors chain into two core ones: text overloads without a color use
 * black, and anchor-only overloads start x and y at 0. Each Draw call counts duration down by the
 * frame's elapsed milliseconds and draws only if time remained before the call, so Duration tells
 * callers when the message has run out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Basketball
{
    public class Message
    {
        /// <summary>
        /// For Absolute these keep the constructor's values; for every other anchor, Draw
        /// recomputes them on each call.
        /// </summary>
        private float x, y;
        private MessagePosition position;
        /// <summary>
        /// Holds either a string or a Texture2D, and Draw tests which one on every frame.
        /// </summary>
        private object message;
        private SpriteFont font;
        private Color color;
        private int duration;

        public int Duration { get { return duration; } }

        public Message(string message, SpriteFont font, Color color, int duration, MessagePosition position, float x, float y)
        {
            this.message = message;
            this.font = font;
            this.color = color;
            this.duration = duration;
            this.position = position;
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Leaves font and color at their defaults, because textures are always drawn with
        /// Color.White.
        /// </summary>
        public Message(Texture2D message, int duration, MessagePosition position, float x, float y)
        {
            this.message = message;
            this.duration = duration;
            this.position = position;
            this.x = x;
            this.y = y;
        }

        public Message(string message, SpriteFont font, Color color, int duration, MessagePosition position)
            : this(message, font, color, duration, position, 0, 0)
        {
        }

        public Message(string message, SpriteFont font, int duration, MessagePosition position)
            : this(message, font, Color.Black, duration, position, 0, 0)
        {
        }

        public Message(string message, SpriteFont font, Color color, int duration, float x, float y)
            : this(message, font, color, duration, MessagePosition.Absolute, x, y)
        {
        }

        public Message(string message, SpriteFont font, int duration, float x, float y)
            : this(message, font, Color.Black, duration, MessagePosition.Absolute, x, y)
        {
        }

        public Message(Texture2D message, int duration, MessagePosition position)
            : this(message, duration, position, 0, 0)
        {
        }

        /// <summary>
        /// The integer coordinates are widened to the float fields.
        /// </summary>
        public Message(Texture2D message, int duration, int x, int y)
            : this(message, duration, MessagePosition.Absolute, x, y)
        {
        }

        public void Draw(GameTime gameTime, MelraRel.Android.GameFramework.XNA.Graphics.AESpriteBatch spriteBatch,Rectangle clientBounds)
        {
            if (duration > 0)
            {
                // Uses the Milliseconds component (0–999) of the elapsed TimeSpan. The draw below
                // still happens on the frame where duration drops to zero or below.
                duration -= gameTime.ElapsedGameTime.Milliseconds;

                // Stays zero only for a type other than string or Texture2D, which the
                // constructors do not allow.
                Vector2 size = Vector2.Zero;

                if (message is string)
                {
                    size = font.MeasureString(message.ToString());
                }
                else if (message is Texture2D)
                {
                    size = new Vector2(((Texture2D)message).Width, ((Texture2D)message).Height);
                }

                // Absolute has no case here, so x and y are left as given. Example for Center:
                // bounds 800×480 and text 200×40 give (300, 220).
                switch (position)
                {
                    case MessagePosition.TopLeft:
                        x = 0;
                        y = 0;
                        break;

                    case MessagePosition.TopMiddle:
                        x = (clientBounds.Width - size.X )/ 2f;
                        y = 0;
                        break;

                    case MessagePosition.TopRight:
                        x = clientBounds.Width - size.X;
                        y = 0;
                        break;

                    case MessagePosition.MiddleLeft:
                        x = 0;
                        y = ( clientBounds.Height - size.Y ) / 2f;
                        break;

                    case MessagePosition.Center:
                        x = (clientBounds.Width - size.X) / 2f;
                        y = (clientBounds.Height - size.Y) / 2f;
                        break;

                    case MessagePosition.MiddleRight:
                        x = clientBounds.Width - size.X;
                        y = (clientBounds.Height - size.Y) / 2f;
                        break;

                    case MessagePosition.BottomLeft:
                        x = 0;
                        y = clientBounds.Height - size.Y;
                        break;

                    case MessagePosition.BottomMiddle:
                        x = (clientBounds.Width - size.X) / 2f;
                        y = clientBounds.Height - size.Y;
                        break;

                    case MessagePosition.BottomRight:
                        x = clientBounds.Width - size.X;
                        y = clientBounds.Height - size.Y;
                        break;
                    // With bounds height 480 and item height 40, y = 440 / 1.18 ≈ 372.9.
                    case MessagePosition.BottomMiddleH:
                        x = (clientBounds.Width - size.X) / 2f;
                        y = (clientBounds.Height - size.Y) / 1.18f;
                        break;
                    // With the same sizes, y = 440 / 5 = 88.
                    case MessagePosition.TopMiddleL:
                        x = (clientBounds.Width - size.X) / 2f;
                        y = (clientBounds.Height - size.Y) / 5f;
                        break;
                }
                // Each message opens and closes its own batch.
                spriteBatch.Begin();
                if (message is string)
                {
                    spriteBatch.DrawString(font, message.ToString(), new Vector2(x, y), color);
                }
                else if (message is Texture2D)
                {
                    // A white tint draws the texture's own colors unchanged.
                    spriteBatch.Draw((Texture2D)message, new Vector2(x, y), Color.White);
                }
                spriteBatch.End();
            }
        }
    }
}
