/*
 * Draws a fixed score box at the top-left corner and, for a limited time, one message texture
 * centred on the court. A points texture can follow the message, and a looping fire animation can
 * sit behind it. Every public trigger goes through Show, which replaces whatever message was
 * showing and restarts both timers. Update counts the remaining time down by each frame's elapsed
 * milliseconds and clears the message when it runs out, while Draw reads the same fields every
 * frame. Game over is given int.MaxValue ms, about 24.8 days, so in practice it never clears.
 */
using System;
using MelraRel.Android.GameFramework.Sprite;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Basketball
{
    /// <summary>
    /// The score box at the top of the court, and the word shown on the court when told: "Come on",
    /// "2 points", "3 points", "Great" over its fire, "Game over". Each shows for a while; "Game over"
    /// stays.
    /// </summary>
    public class Scoreboard : Sprite
    {
        public static int HOOPFRONT_ANIMIATION_IMAGE_SIZE = 8;
        /// <summary>
        /// Milliseconds a message stays up. Update counts it down.
        /// </summary>
        private const int SHOW_TIME = 1500;
        /// <summary>
        /// Milliseconds per fire frame; with, say, 4 frames the whole animation repeats every 320
        /// ms.
        /// </summary>
        private const int FIRE_FRAME_TIME = 80;

        private readonly Texture2D _2PointTexture, _3PointTexture, scoreBoxTexture, comeTexture, gameOverTexture, greatTexture, pointsTexture;
        private readonly Texture2D[] fireTexture;
        /// <summary>
        /// shown is null while no message is up, and Draw then stops after the score box;
        /// shownPoints is drawn just right of shown.
        /// </summary>
        private Texture2D shown, shownPoints;
        private bool fire;
        /// <summary>
        /// showTime is the milliseconds left for the current message; fireTime is the milliseconds
        /// since Show and selects the fire frame.
        /// </summary>
        private int showTime, fireTime;

        public Scoreboard(Texture2D _2PointTexture, Texture2D _3PointTexture, Texture2D scoreBoxTexture, Texture2D comeTexture,
            Texture2D[] fireTexture, Texture2D gameOverTexture, Texture2D greatTexture, Texture2D pointsTexture)
        {
            this._2PointTexture = _2PointTexture;
            this._3PointTexture = _3PointTexture;
            this.scoreBoxTexture = scoreBoxTexture;
            this.comeTexture = comeTexture;
            this.fireTexture = fireTexture;
            this.gameOverTexture = gameOverTexture;
            this.greatTexture = greatTexture;
            this.pointsTexture = pointsTexture;
        }

        public void ComeOn() => Show(comeTexture, null, false, SHOW_TIME);
        public void TwoPointShot() => Show(_2PointTexture, pointsTexture, false, SHOW_TIME);
        public void ThreePointShot() => Show(_3PointTexture, pointsTexture, false, SHOW_TIME);
        public void Great() => Show(greatTexture, null, true, SHOW_TIME);
        public void GameOver() => Show(gameOverTexture, null, false, int.MaxValue);

        /// <summary>
        /// A new message replaces the current one at once, even one still showing; fireTime is
        /// reset so the fire starts again at its first frame.
        /// </summary>
        private void Show(Texture2D texture, Texture2D points, bool withFire, int time)
        {
            shown = texture;
            shownPoints = points;
            fire = withFire;
            showTime = time;
            fireTime = 0;
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // Once time has run out, neither timer advances, so fireTime stops growing while
            // nothing is shown.
            if (showTime <= 0)
                return;
            // The cast drops fractions, so a 16.67 ms frame counts as 16 and a 1500 ms message
            // lasts slightly longer in real time.
            showTime -= (int)elapsedTime.TotalMilliseconds;
            fireTime += (int)elapsedTime.TotalMilliseconds;
            if (showTime <= 0)
                shown = null;
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            spriteBatch.Draw(scoreBoxTexture, Vector2.Zero, Color.White);
            if (shown == null)
                return;
            // The message and points sit side by side, so centring uses their combined width: 120
            // + 80 = 200 gives x = 240 - 100 = 140.
            float width = shown.Width + (shownPoints?.Width ?? 0);
            // Centred about x 240 and y 430; shown.Height / 2 is integer division, so an odd
            // height rounds down.
            var position = new Vector2(240 - width / 2, 430 - shown.Height / 2);
            if (fire)
            {
                // For example, fireTime 500 gives 500 / 80 = 6, and with 4 frames 6 % 4 = 2
                // selects the third frame.
                var frame = fireTexture[fireTime / FIRE_FRAME_TIME % fireTexture.Length];
                // The fire is centred at x 240 with its bottom level with the message's bottom. It
                // is drawn first so the message lies on top of it.
                spriteBatch.Draw(frame, new Vector2(240 - frame.Width / 2, position.Y + shown.Height - frame.Height), Color.White);
            }
            spriteBatch.Draw(shown, position, Color.White);
            if (shownPoints != null)
                spriteBatch.Draw(shownPoints, position + new Vector2(shown.Width, 0), Color.White);
        }
    }
}
