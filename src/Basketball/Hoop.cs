/*
 * Draws a hoop, made of a back, an animated front and a floor shadow, which can slide from side to
 * side. It also owns a list of balls that it updates and draws inside its own sprite batch. Screen
 * positions are projected from the real 3D position in the constructor and again on every update
 * while the hoop moves. While isActive is set, Update adds elapsed time to the shared
 * VariableBank.doubleTime. Past 27 s, Draw shows a three-frame overlay plus one of the sixteen
 * f11100xx textures, picked by name through reflection, and clears the counters after a further 3
 * s. doShakeAnimation starts the front-hoop animation, which hIndex steps through in Draw.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MelraRel.Basketball;
using Microsoft.Xna.Framework.Input;
using MelraRel.Android.GameFramework;
using MelraRel.Basketball.Engine;
using MelraRel.Android.GameFramework.Sprite;
namespace MelraRel.Basketball
{
    public class Hoop : Sprite
    {
        /// <summary>
        /// The front has 8 images; Draw shows image hIndex / 2, so each one stays for two draws.
        /// </summary>
        public static int HOOPFRONT_ANIMIATION_IMAGE_SIZE = 8;
        /// <summary>
        /// Milliseconds of accumulated active time before double time starts.
        /// </summary>
        private const int DOUBLE_BEGIN_TIME = 27000; //27s
        private VariableBank variableBank;
        private ContentManager contentManager;
        // animation for hoop and his shadow
        private Texture2D bitHoopBack;
        /// <summary>
        /// Indexed by hIndex / 2, which reaches at most 7, so at least
        /// HOOPFRONT_ANIMIATION_IMAGE_SIZE entries are needed.
        /// </summary>
        private Texture2D[] bitHoopFront;
        private Texture2D bitShadow;


        // For Animation people on basketball
        private Texture2D basketry0, basketry1, basketry2;
        /// <summary>
        /// These must stay public instance fields with these exact names, because Draw fetches them
        /// with GetType().GetField on a built name.
        /// </summary>
        public Texture2D f1110061, f1110062, f1110063, f1110064, f1110065, f1110066, f1110067, f1110068, f1110069, f1110070, f1110071, f1110072, f1110073, f1110074, f1110075, f1110076;
    

        
        /// <summary>
        /// Real-space units per update, +1 or -1 while the hoop moves.
        /// </summary>
        private int speedX ;
        private bool isActive;
        float hHoopSize;
        private AEVector3 realHoopPosition; // 3d 
        /// <summary>
        /// The front edge depth is the centre y minus half the unscaled hoop size.
        /// </summary>
        private float realHoopFrontY;//2d
        
        //3d
        private AEVector3 realShadowPosition;

        /// <summary>
        /// Filled by projecting the real centre to the screen and subtracting half the scaled back
        /// texture, so it holds the top-left corner.
        /// </summary>
        private AEVector3 hoopTopLeftScreenPosition = new AEVector3(); // the top left point of the hoop
        /// <summary>
        /// The shadow's floor point (z = 0) is projected the same way, less half the scaled shadow
        /// texture.
        /// </summary>
        private AEVector3 shadownTopLeftScreenPosition = new AEVector3(); // the top shadown  center positioon of the hoop
        private bool isMoving = false;

        /// <summary>
        /// Horizontal speed of the hoop
        /// </summary>
        public int SpeedX
        {
            get { return speedX; }
            set { speedX = value; }
        }


        private int hIndex;
        /// <summary>
        /// Balls added here are updated in Update and drawn within this hoop's sprite batch.
        /// </summary>
        public List<Ball> balls = new List<Ball>();
        private Random random = new Random();
        private int OffsetBack
        {
            get
            {

                // Pixel offset of the back image; for example Level 3 gives 2 and Level 4 gives
                // 10.
                return Config.Level % 3 != 0 ? 10 : 2;

            }
        }

        private int Offset
        {
            get
            {

                // Pixel offset of the front image; Levels that are multiples of 3 give -4, and
                // other levels give 2.
                return Config.Level % 3 != 0 ? 2 : -4;

            }
        }

        #region properties 
        // For Hoop Movement
        public bool IsMoving
        {
            get { return isMoving; }
            set
            {
                // Any assignment, including false, resets the direction to +1.
                speedX = 1;
                isMoving = value;
            }
        }
        public int HIndex
        {
            get { return hIndex; }
            set { hIndex = value; }
        }
        public AEVector3 RealShadownPosition
        {
            get
            {
                return realShadowPosition;
            }
            set
            {
                realShadowPosition = value;
            }
        }

        public AEVector3 RealHoopPosition
        {
            get
            {
                return realHoopPosition;
            }
            set
            {
                realHoopPosition = value;
            }
        }
        #endregion

        public float getHoopFrontY()
        {
            return realHoopFrontY;
        }

        public float getHoopSize()
        {

            return hHoopSize;
        }
        /// <summary>
        /// test if player can continue ,during  following  1-2points  gamemode, our ball or the  enemy's  ball .
        /// </summary>

        public void setIsActive(bool isActive)
        {
            // While inactive, doubleTime keeps its value but stops growing and the overlay is not
            // drawn.
            this.isActive = isActive;
        }

        public Hoop(Texture2D bitHoopBack, Texture2D[] bitHoopFront, Texture2D bitShadow,Texture2D  basketry0 , Texture2D  basketry1, Texture2D  basketry2 , Texture2D  f1110061, Texture2D  f1110062, Texture2D  f1110063, Texture2D  f1110064, Texture2D  f1110065, Texture2D  f1110066, Texture2D  f1110067, Texture2D  f1110068, Texture2D  f1110069, Texture2D  f1110070, Texture2D  f1110071, Texture2D  f1110072, Texture2D  f1110073, Texture2D  f1110074, Texture2D  f1110075, Texture2D  f1110076, Point frameSize, float hoopsize, AEVector3 realPosition)
        {
            variableBank = Main.Current.variableBank;

            this.FrameSize = frameSize;
            this.bitHoopBack = bitHoopBack;
            this.bitHoopFront = bitHoopFront;
            this.bitShadow = bitShadow;

            this.basketry0 = basketry0;
            this.basketry1 = basketry1;
            this.basketry2 = basketry2;
            this.f1110061 = f1110061;
            this.f1110062 = f1110062;
            this.f1110063 = f1110063;
            this.f1110064 = f1110064;
            this.f1110065 = f1110065;
            this.f1110066 = f1110066;
            this.f1110067 = f1110067;
            this.f1110068 = f1110068;
            this.f1110069 = f1110069;
            this.f1110070 = f1110070;
            this.f1110071 = f1110071;
            this.f1110072 = f1110072;
            this.f1110073 = f1110073;
            this.f1110074 = f1110074;
            this.f1110075 = f1110075;
            this.f1110076 = f1110076;

            realHoopPosition = realPosition;
            realShadowPosition = new AEVector3(realPosition.x, realPosition.y, 0);
            // Collision size is scaled by HOOP_SCALE, while the front y below uses the raw size.
            hHoopSize = hoopsize * Config.HOOP_SCALE;
            realHoopFrontY = realHoopPosition.y - hoopsize / 2;
            // convert real position to top left corner screen position
            hoopTopLeftScreenPosition = new AEVector3(realPosition);
            PerspectiveTransform.fromRealToScreen(realHoopPosition, hoopTopLeftScreenPosition);
            hoopTopLeftScreenPosition.substract(bitHoopBack.Width * Config.HOOP_SCALE / 2, bitHoopBack.Height * Config.HOOP_SCALE / 2, 0);

            shadownTopLeftScreenPosition = new AEVector3(hoopTopLeftScreenPosition);
            PerspectiveTransform.fromRealToScreen(realShadowPosition, shadownTopLeftScreenPosition);
            shadownTopLeftScreenPosition.substract(bitShadow.Width * Config.HOOP_SCALE / 2, bitShadow.Height * Config.HOOP_SCALE / 2, 0);
        }


        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {

            if (isActive)
            {
                // TimeSpan.Milliseconds is the 0–999 millisecond component of the elapsed time,
                // not its total.
                variableBank.doubleTime += elapsedTime.Milliseconds;
            }

            // move the hoop depends on the hoop speed ( speedx)
            if (isMoving)
            {

                // The hoop turns around outside 150–330 and keeps its direction in between; for
                // example, at x 331 speedX becomes -1 and the hoop reaches 330 on the next tick.
                if (realHoopPosition.x < 150)
                {
                    speedX = 1;
                }
                else if (realHoopPosition.x > 330)
                {
                    speedX = -1;

                }
                realHoopPosition.add(speedX, 0, 0);
                // The screen corners are recomputed every tick so that the drawing follows the new
                // real position.
                hoopTopLeftScreenPosition = new AEVector3(realHoopPosition);
                PerspectiveTransform.fromRealToScreen(realHoopPosition, hoopTopLeftScreenPosition);
                hoopTopLeftScreenPosition.substract(bitHoopBack.Width * Config.HOOP_SCALE / 2, bitHoopBack.Height * Config.HOOP_SCALE / 2, 0);

                realShadowPosition = new AEVector3(realHoopPosition.x, realHoopPosition.y, 0);
                shadownTopLeftScreenPosition = new AEVector3(hoopTopLeftScreenPosition);
                PerspectiveTransform.fromRealToScreen(realShadowPosition, shadownTopLeftScreenPosition);
                shadownTopLeftScreenPosition.substract(bitShadow.Width * Config.HOOP_SCALE / 2, bitShadow.Height * Config.HOOP_SCALE / 2, 0);
            }




            foreach (Ball ball in balls)
            {

                ball.Update(elapsedTime, totalTime);

            }


        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // BackToFront makes layer depth decide overlap, so higher values are drawn behind; the
            // balls drawn below rely on this batch.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            // special animation for the hoopfront begin 
            if (hIndex!=0)
            {
                hIndex++;
                if (hIndex == HOOPFRONT_ANIMIATION_IMAGE_SIZE*2)
                {
                    hIndex = 0;
                }
            }
           

            if (isActive && this.isDoubleTime())
            {
                variableBank.doubleTimeIndex  += 1;
                // Milliseconds since double time began; the overlay frame changes every 200 ms,
                // for example 450 ms gives (450 / 200) % 3 = 2 and picks basketry2.
                int thisTime = variableBank.doubleTime - DOUBLE_BEGIN_TIME;
                int setImg = (thisTime / 200) % 3;



                switch (setImg)
                {
                    case 0:
                        spriteBatch.Draw(basketry0, new Vector2(hoopTopLeftScreenPosition.x - 26 * Config.HOOP_SCALE, 211), null, Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 1);
                        break;
                    case 1:
                        spriteBatch.Draw(basketry1, new Vector2(hoopTopLeftScreenPosition.x - 26 * Config.HOOP_SCALE, 211), null, Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 1);
                        break;
                    case 2:
                        spriteBatch.Draw(basketry2, new Vector2(hoopTopLeftScreenPosition.x - 26 * Config.HOOP_SCALE, 211), null, Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 1);
                        break;

                }

                // doubleTimeIndex is incremented before use and cleared once it passes 62, so
                // index / 4 runs 0–15 and names f1110061 through f1110076.
                spriteBatch.Draw((Texture2D)this.GetType().GetField("f11100" + (61 + (variableBank.doubleTimeIndex / 4))).GetValue(this), new Vector2(hoopTopLeftScreenPosition.x - 26 * Config.HOOP_SCALE, 217), null, Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 1);
                // After 3 s the counters are cleared, so double time comes back only after another
                // 27 s of active time.
                if (thisTime > 3000)
                {
                    variableBank.doubleTime = 0;
                    variableBank.doubleTimeIndex = 0;
                }
                else if (variableBank.doubleTimeIndex > 62)
                {
                    variableBank.doubleTimeIndex = 0;
                }

            }
        

            // The back and the shadow use layer 1, behind everything; the front uses 0.3, so a
            // ball in the hoop can be drawn behind the front rim.
            spriteBatch.Draw(bitHoopBack, new Vector2(hoopTopLeftScreenPosition.x, hoopTopLeftScreenPosition.y + OffsetBack), new Rectangle(0, 0, 98, 26), Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 1);
            spriteBatch.Draw(bitHoopFront[hIndex/2], new Vector2(hoopTopLeftScreenPosition.x, hoopTopLeftScreenPosition.y+ Offset), new Rectangle(0, 0, 98, 93), Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 0.3f);
            spriteBatch.Draw(bitShadow, new Vector2(shadownTopLeftScreenPosition.x, shadownTopLeftScreenPosition.y), new Rectangle(0, 0, 117, 42), Color.White, 0, Vector2.Zero, Config.HOOP_SCALE, SpriteEffects.None, 1);
            foreach (Ball ball in balls)
            {

                // Balls are drawn after the hoop parts, but their order on screen comes from their
                // layer depths.
                ball.Draw(spriteBatch, elapsedTime, totalTime);

            }
            spriteBatch.End();
        }
        public bool isDoubleTime()
        {
            // True once more than 27 000 ms of active time has built up.
            return variableBank.doubleTime > DOUBLE_BEGIN_TIME;
        }

        public void doShakeAnimation()
        {
            // check whether to play sound  / vibrator 

            if (variableBank.IsPlayVibrate )
            {
                // The device vibrates for 200 ms on every call while vibration is enabled, even if
                // the animation is already running.
                var vibrator = (global::Android.OS.Vibrator)Game.Activity.GetSystemService(global::Android.Content.Context.VibratorService);
                vibrator.Vibrate(200);
            }
           

            // The sound and the animation start only when no animation is running, so repeated
            // calls do not restart it.
            if(hIndex == 0)
            {
                
                AudioManager.Current.PlaySoundEffect("goal");
                
                hIndex = 1;
            }
            
        }

        public bool isShakeAnimation()
        {
            return !(hIndex == 0);
           
        }

        public bool isShakeInTheBeginning()
        {
            // True for hIndex 1–5, which covers the first front images, 0 to 2.
            return hIndex > 0 && hIndex < 6;
        }

    }
}
