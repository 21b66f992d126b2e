/*
 * Draws the left and right side-wall nets and shakes one of them briefly when Ball reports a wall
 * hit. leftShock and rightShock play a sound and set a four-tick timer, Update counts each timer
 * down to zero, and Draw picks the net image from timer % 3. The image therefore cycles through
 * the timer values 4 to 0 and rests on image 0.
 */
using System;
using MelraRel.Android.GameFramework;
using MelraRel.Android.GameFramework.Sprite;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MelraRel.Basketball
{
    public class Network:Sprite
    {
        
        private Texture2D[] right_network;
        private Texture2D[] left_network;
        private Vector2 leftVentor;
        private Vector2 rightVentor;
        private int rightShockTimer;
        private int leftShockTimer;
        private Random random = new Random();

        public Network(Texture2D[] right_network, Texture2D[] left_network, Point frameSize, bool isThreePoint)
        {
            
            this.right_network = right_network;
            this.left_network = left_network;
            // The three-point layout places the right net nearer the centre, at x 336 instead of
            // 380.
            if (isThreePoint)
            {
                leftVentor = new Vector2(0, 109);
                rightVentor = new Vector2(336, 109);
            }
            else
            {
                leftVentor = new Vector2(0, 109);
                rightVentor = new Vector2(380, 109);
            }
        }

        public void leftShock()
        {
            AudioManager.Current.PlaySoundEffect("hitwall");
            // Four Update ticks of shaking; a new hit during a shake restarts the count.
            leftShockTimer = 4;
        }

        public void rightShock()
        {
            AudioManager.Current.PlaySoundEffect("hitwall");
            rightShockTimer = 4;
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            if(leftShockTimer > 0)
            {
                leftShockTimer--;
            }
            if (rightShockTimer > 0)
            {
                rightShockTimer--;
            }


        }
        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // Each array needs at least three entries, since timer % 3 picks among indices 0–2;
            // disposed textures are skipped.
            if (!left_network[leftShockTimer%3].IsDisposed)
                spriteBatch.Draw(left_network[leftShockTimer%3], leftVentor, Color.White);
            if (!right_network[rightShockTimer%3].IsDisposed)
                spriteBatch.Draw(right_network[rightShockTimer%3], rightVentor, Color.White);
        }
        

    }
}
