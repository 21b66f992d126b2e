/*
 * Simulates one basketball in a pseudo-3D court space and draws it with a spinning frame and a
 * floor shadow. reset places the ball at a random x on the floor. shoot derives horizontal
 * velocity from the target and flight time, and takes the vertical launch speed and gravity from
 * GravityPath. Update then advances the position by a fixed step per tick, handling floor bounces,
 * the stop at y = 0 and rebounds off the side walls that trigger the Network shake. While moving
 * is set by move, Update does nothing and the caller places the ball directly. Draw projects the
 * real coordinates to the screen through PerspectiveTransform.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;
using Microsoft.Xna.Framework;
using MelraRel.Android.GameFramework.XNA.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MelraRel.Basketball;
using Microsoft.Xna.Framework.Input;
using MelraRel.Android.GameFramework;
using MelraRel.Basketball.Engine;
using MelraRel.Android.GameFramework.Sprite;
using MelraRel.Basketball.util;
using System.Security.Cryptography;
namespace MelraRel.Basketball
{
    public class Ball : Sprite
    {
        private bool isInHoop; // ball has small collider inside the hoop 
        private bool isRecord;// for one point 
        private bool isLanded;
        private bool isShooted;// for next  points  in every loop 
        private bool isRecordFor;// for double  points for  one point game
        private bool isContinueReseted;
        private bool isCleanShot; // clean shot ball  has special score 

        /// <summary>
        /// maxZ holds the highest z reached since the last landing, so the landing sound plays once
        /// per fall rather than on every resting tick; maxX holds the rightmost x since the last
        /// left-wall hit.
        /// </summary>
        private float maxZ, maxX; // this is used for  the ball can exceed max and minimum in every shoot  
        private Texture2D[] ball;
        private Texture2D shadow;

        private float originalBallWidth, originalBallHeight;
        /// <summary>
        /// Counts spin sub-steps in the range 0 to 16 * spinSpeed - 1; the texture drawn is
        /// ball[frameIndex / spinSpeed], so with spinSpeed 6 each of 16 textures is shown for 6
        /// steps and the ball array needs at least 16 entries.
        /// </summary>
        private int frameIndex;
        private float shadowScale;

        /// <summary>
        /// Leftmost x since the last right-wall hit, reset to float.MaxValue when that hit fires.
        /// </summary>
        private float minX = float.MaxValue;
        private int spinSpeed = 6;

        /// <summary>
        /// Real-space coordinates: x runs across the court, y is depth and the ball stops at y = 0,
        /// z is height above the floor.
        /// </summary>
        private AEVector3 realOriginal = new AEVector3();
        private AEVector3 realCurrentPosition = new AEVector3();
        private AEVector3 screenShadownCenter = new AEVector3();
        private AEVector3 screenBallLocation = new AEVector3();

        /// <summary>
        /// x and y are in units per millisecond and z in units per second, matching how Update
        /// multiplies them by dtimeUsed and divides z by 1000.
        /// </summary>
        private AEVector3 speed = new AEVector3(); //initial velocity 
        
        // just for calculations 
        private float g; //gravity 
        /// <summary>
        /// Milliseconds per update tick, fixed from the update frequency rather than the measured
        /// elapsed time.
        /// </summary>
        private float dtimeUsed;

        private float totalheight;
        /// <summary>
        /// Milliseconds returned by GravityPath.getHalftime and passed back to the caller of shoot.
        /// </summary>
        private float halftime;
        private AEVector3 realDestinationPosition = new AEVector3();

        private float curWidth, curHeight;
        /// <summary>
        /// xratio is the perspective width scale at the ball's position; yscale is the vertical
        /// squash applied to the shadow.
        /// </summary>
        private float xratio, yscale;

        private Network network;


        public float ballDepth = 0.1f;
        /// <summary>
        /// Layer-depth offset; Draw recomputes it from the destination depth before drawing.
        /// </summary>
        private float depth;
        private Point shadowframeSize;
        private Random random;
        /// <summary>
        /// While true, Update returns at once, so position changes come only from move.
        /// </summary>
        public bool moving;

        #region properties 

        public AEVector3 Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public float G
        {
            get { return g; }
            set { g = value; }
        }

        public bool IsCleanShot
        {
            get { return isCleanShot; }
            set { isCleanShot = value; }
        }

        public bool IsInHoop
        {
            get { return isInHoop; }
            set { isInHoop = value; }
        }

        public bool IsRecord
        {
            get { return isRecord; }
            set { isRecord = value; }
        }

        public bool IsLanded
        {
            get { return isLanded; }
            set { isLanded = value; }
        }

        public bool IsShooted
        {
            get { return isShooted; }
            set { isShooted = value; }
        }

        public bool IsRecordFor
        {
            get { return isRecordFor; }
            set { isRecordFor = value; }
        }
        public bool IsContinueReseted
        {
            get { return isContinueReseted; }
            set { isContinueReseted = value; }
        }

        #endregion

        public Ball(Texture2D[] ball, Texture2D shadow, float shadowScale, Point frameSize,Network network)
        {
            this.shadowScale = shadowScale;
            this.network = network;
            this.FrameSize = frameSize;
            shadowframeSize = new Point(117, 50);
            this.ball = ball;
            this.shadow = shadow;

            originalBallWidth = frameSize.X;
            originalBallHeight = frameSize.Y;
            // Seeds from four cryptographic random bytes rather than the default Random
            // constructor.
            random = new Random(GetRandomSeed());
        }
        // reset the current ball you can set some special effect here if you want 
        public void reset()
        {
            // randam begin position which settled in both side of screen 
            realOriginal.set(random.Next(FrameSize.X / 2, (int)(PerspectiveTransform.getMaxWidth() - originalBallHeight / 2.0f)), 0, originalBallHeight / 2.0f);
            realCurrentPosition.set(realOriginal);
            // Random.Next excludes its bound, so the starting spin step lies in 0 to 16 *
            // spinSpeed - 2.
            frameIndex = random.Next(16 * spinSpeed - 1);
            speed.set(0, 0, 0);

        }
        /// <summary>
        /// 获取随机数种子
        /// </summary>
        private int GetRandomSeed()
        {
            // Four random bytes are read as an Int32, which can be negative; Random accepts any
            // Int32 seed.
            byte[] bytes = new byte[4];
            using System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
            rng.GetBytes(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        // shoot settled the velocity depends on the location of the mouse to previous point and  the directrion of the mouse,mouse angle 
        public float  shoot(AEVector3 location,int dtime)
        {
           
                // Resets the per-shot flags; isCleanShot stays true until the ball next touches
                // the floor in Update. dtime is the flight time in ms and must be non-zero. For
                // example, a destination x of 300 from a current x of 100 over 1000 ms gives
                // speed.x = 0.2 units/ms.
                AudioManager.Current.PlaySoundEffect("shoot");
                isRecord = false;
                isRecordFor = false;
                isInHoop = false;
                this.IsLanded = false;
                isCleanShot = true;
                moving = false;
                isContinueReseted = false;
                realDestinationPosition = location;

                dtimeUsed = 0;

                // The apex height is the rise divided by BALL_HOOP_VS_TOTALH, so the hoop sits at
                // that fraction of the apex; with a ratio of 0.8, a rise of 200 gives an apex of
                // 250.
                totalheight = (realDestinationPosition.z - realCurrentPosition.z) / Config.BALL_HOOP_VS_TOTALH;


                // The drop from the apex down to the hoop is totalheight * (1 - ratio), which is
                // 50 in the example above.
                halftime = GravityPath.getHalftime(dtime, totalheight * (1 - Config.BALL_HOOP_VS_TOTALH), totalheight);

                speed.x = (realDestinationPosition.x - realCurrentPosition.x) / dtime;
                speed.y = (realDestinationPosition.y - realCurrentPosition.y) / dtime;
                // When the target is not above the ball, the horizontal speed is still set but g
                // and speed.z keep their previous values and isShooted stays unchanged.
                if (totalheight > 0)
                {
                    // Dividing by 1000 turns halftime into seconds, to match speed.z in units per
                    // second.
                    g = GravityPath.getGInThisWorld(totalheight, halftime / 1000);
                    speed.z = GravityPath.getInitialSpeed(totalheight, halftime / 1000);


                    isShooted = true;
                }

                return halftime;
        }

        /// <summary>
        /// Places the ball directly during a drag; setting moving freezes the physics in Update.
        /// </summary>
        public void move(float z, float x)
        {
            realCurrentPosition.z = z;
            realCurrentPosition.x = x;
            moving = true;
        }

        /// <summary>
        /// Ends the drag and gives the ball a downward z speed of 200 units per second; its x and y
        /// speeds are left as they were.
        /// </summary>
        public void drop()
        {
            moving = false;
            speed.z = -200;
        }

        public void moveAndRotation(float x)
        {
            // x changes only while the current centre lies strictly more than half a ball inside
            // each side edge.
            if(realCurrentPosition.x < PerspectiveTransform.getMaxWidth() - getBallSize()/2 && realCurrentPosition.x > (getBallSize()/2))
            {
                realCurrentPosition.x += x;
            }
            // Only a shift greater than 5 turns the spin back one sub-step, wrapping from 0 to the
            // last step.
            if (x > 5)
            {
                frameIndex--;
                if (frameIndex < 0)
                {
                    frameIndex = 16 * spinSpeed - 1;
                }
            }
        }

        public override void Update(TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // A ball being dragged gets no physics or spin this tick.
            if(moving)
            {
                return ;
            }
            // A ball with any non-zero speed spins 3 sub-steps per tick, forward when moving away
            // in y and backward otherwise. With spinSpeed 6, step 95 + 3 = 98 reaches 96 and wraps
            // to 0.
            if (speed.x!=0 ||  speed.y!=0 || speed.z!=0 )
            {
                if (speed.y > 0)
                {
                    frameIndex += 3;
                    if(frameIndex >= 16 * spinSpeed)
                    {
                        frameIndex = 0;
                    }
                }
                else
                {
                    frameIndex -= 3;
                    if (frameIndex < 0)
                    {
                        frameIndex = 16 * spinSpeed - 1;
                    }
                }
            }

            // At an update frequency of 60 this is about 16.67 ms; the elapsedTime argument is not
            // used.
            dtimeUsed =1000.0f / Config.getUpdateFrequency();
            // While the ball travels toward y = 0 its x and y drift is slowed to 70% and 65%. For
            // z, the step is v·t − ½·g·t² with t in seconds.
            if (speed.y < 0)
            {
                realCurrentPosition.add(dtimeUsed * speed.x *0.7f,dtimeUsed * speed.y*0.65f, dtimeUsed * speed.z / 1000 - 0.5f * g * dtimeUsed / 1000 * dtimeUsed / 1000);

            }
            else
            {
                realCurrentPosition.add(dtimeUsed * speed.x, dtimeUsed * speed.y, dtimeUsed * speed.z / 1000 - 0.5f * g * dtimeUsed / 1000 * dtimeUsed / 1000);
            }
            

            // The floor threshold is half the ball height scaled by the perspective width ratio at
            // the current position.
            if (realCurrentPosition.z <= originalBallHeight/ 2*PerspectiveTransform.getWidthRatio(realCurrentPosition))
            {
                isRecord = false ;
                isLanded = true;
                isInHoop = false;
                // maxZ above half the ball height means the ball fell from a height, so the sound
                // plays once and maxZ is reset.
                if(maxZ > originalBallHeight/2)
                {
                    maxZ = originalBallHeight / 2;
                    AudioManager.Current.PlaySoundEffect("landing");
                }
                isCleanShot = false;
                realCurrentPosition.z = originalBallHeight/2 - realCurrentPosition.y/10 - 5;
                // Reflects the vertical speed and damps it by the floor bounce factor.
                speed.z =  -speed.z * Config.BALL_BOUNCE_SPPEED_FLOOR_FACT;
                // A ball with no depth speed is sent toward y = 0 at -y / BALL_SHOOT_AIR_TIME per
                // ms; with the 0.65 scaling above, it arrives after about AIR_TIME / 0.65 ms.
                if (speed.y == 0)
                {
                    speed.y = -realCurrentPosition.y / Config.BALL_SHOOT_AIR_TIME;
                }
            }
            else
            {
                // In the air, gravity reduces the z speed by g·dt with dt in seconds, and maxZ
                // records the peak.
                speed.z -= g * dtimeUsed / 1000;
                if(maxZ < realCurrentPosition.z)
                {
                    maxZ = realCurrentPosition.z;
                }
            }

            // Very small z speeds are snapped to zero so that repeated floor bounces settle and
            // stop.
            if (Math.Abs(speed.z) < 0.01f)
            {
                speed.z = 0;
            }

            // Reaching y = 0 stops the ball entirely, keeps it no higher than half its height,
            // clears the shot flags and returns before the wall and depth checks.
            if (realCurrentPosition.y <= 0)//  bouncing off the backboard
            {


                realCurrentPosition.y = 0;
                speed.set(0, 0, 0);
                if(realCurrentPosition.z > originalBallHeight/2)
                {
                    realCurrentPosition.z = originalBallHeight / 2;
                }

                if (isShooted)
                {
                    isShooted = false;
                    isRecordFor = false;
                }
                return;
            }
            else if (realCurrentPosition.x < originalBallWidth/2  || realCurrentPosition.x>(PerspectiveTransform.getMaxWidth() -  originalBallWidth/2))
            {
                // play sound like ring . ring   
                if (realCurrentPosition.x < originalBallWidth / 2)
                {
                    // A left hit fires only when the ball has been more than 10 units further in
                    // since the last hit; maxX is then set to 0 so that resting against the wall
                    // does not fire it again.
                    if (maxX > originalBallWidth / 2 + 10)
                    {
                        maxX = 0;
                        network.leftShock();
                    }
                }
                else if (minX < PerspectiveTransform.getMaxWidth() - originalBallWidth / 2 - 10)
                {
                    // The right side works the same way through minX.
                    minX = float.MaxValue;
                    network.rightShock();
                }
                // For a ball moving away, the flight time shrinks with depth; anything under half
                // the air time becomes the full air time.
                if (speed.y>0)
                {
                    float flytime = Config.BALL_SHOOT_AIR_TIME * (1 - realCurrentPosition.y / PerspectiveTransform.getMaxDepth());
                    
                    if (flytime < Config.BALL_SHOOT_AIR_TIME / 2)
                    {
                        flytime = Config.BALL_SHOOT_AIR_TIME ;
                    }
                    // Next(100) gives 0–99, so dirrandom ranges from -1 to 0.98 in steps of 0.02,
                    // varying the rebound by up to two ball widths.
                    float dirrandom = (AEMathUtil.random.Next(100) / 100f - 0.5f) * 2;
                    // The rebound x speed is negative (leftward) and flips to rightward when the
                    // ball is within one ball width of the left side.
                    speed.x = -(Config.screenMinSide / 2 + dirrandom * originalBallWidth * 2) / flytime;
                    if (realCurrentPosition.x < originalBallWidth)
                    {
                        speed.x = -speed.x;
                    }
                }
                else
                {
                    // For a ball moving toward y = 0, the depth is floored at half the maximum
                    // depth, so the flight time is between half and all of BALL_SHOOT_AIR_TIME.
                    float depthtemp = realCurrentPosition.y;
                    if(depthtemp <= PerspectiveTransform.getMaxDepth()/2)
                    {
                        depthtemp = PerspectiveTransform.getMaxDepth() / 2;
                    }
                    float flytime = Config.BALL_SHOOT_AIR_TIME * depthtemp / PerspectiveTransform.getMaxDepth();
                    // Next(100)/100f > 0.5 holds for 51–99, so 49 times in 100 the rebound covers
                    // two ball widths instead of one.
                    speed.x = -(originalBallWidth + (random.Next(100) / 100f >0.5f ? 1:0)*originalBallWidth) / flytime;
                    if (realCurrentPosition.x < originalBallWidth)
                    {
                        speed.x = -speed.x;
                    }
                }
            }
            else
            {
                // Inside the walls, the x extremes are tracked to arm the next wall-hit test.
                if (minX > realCurrentPosition.x)
                {
                    minX = realCurrentPosition.x;
                }
                if (maxX < realCurrentPosition.x)
                {
                    maxX = realCurrentPosition.x;
                }
            }
            // Past the far depth by more than one step, a receding ball reverses its y direction.
            if( realCurrentPosition.y >PerspectiveTransform.getMaxDepth() + dtimeUsed* speed.y && speed.y > 0)
            {
                speed.y = -speed.y;
            }
            if (speed.z <0)
            {
                depth = 0.3f;
            }
            else
            {
                depth = 0;
            }
        }

        public override void Draw(AESpriteBatch spriteBatch, TimeSpan elapsedTime, TimeSpan totalTime)
        {
            // The shadow sits under the ball's real position and is projected with the same
            // transform as the ball.
            PerspectiveTransform.fromRealToScreen(realCurrentPosition, screenBallLocation);
            screenShadownCenter.getShadowLocation(realCurrentPosition);
            PerspectiveTransform.fromRealToScreen(screenShadownCenter, screenShadownCenter);

            xratio = PerspectiveTransform.getWidthRatio(realCurrentPosition);
            curWidth = originalBallWidth * xratio;
            // The shadow squash blends the perspective scale toward shadowScale: with shadowScale
            // 0.4 and a scale ratio of 0.5, yscale is 0.6 * 0.5 + 0.4 = 0.7.
            yscale = (1.0f - shadowScale) * PerspectiveTransform.getScaleRatio(realCurrentPosition) + shadowScale;
            curHeight = curWidth  * yscale;
            // The ball takes layer depth 0 while it is more than 20 units nearer than its
            // destination and 0.5 otherwise. Under Hoop's BackToFront batch, this places it in
            // front of or behind the hoop front drawn at 0.3.
            if (realCurrentPosition.y < realDestinationPosition.y - 20)
            {
                depth = 0;
            }
            else
            {
                depth = 0.5f;
            }
            // The sprite is centred on its screen point and scaled uniformly by xratio; nearer
            // balls (smaller y) get a smaller layer depth and draw on top.
            spriteBatch.Draw(ball[frameIndex/spinSpeed], new Vector2(screenBallLocation.x , screenBallLocation.y ), new Rectangle(0, 0, FrameSize.X, FrameSize.Y), Color.White, 0, new Vector2(FrameSize.X / 2, FrameSize.Y / 2), new Vector2(xratio, xratio), SpriteEffects.None,depth+realCurrentPosition.y/1000+ ballDepth);
            // The shadow uses layer 1, the furthest back, and is squashed vertically by yscale.
            spriteBatch.Draw(shadow, new Vector2(screenShadownCenter.x, screenShadownCenter.y), new Rectangle(0, 0, shadowframeSize.X,shadowframeSize.Y), Color.White, 0, new Vector2(shadowframeSize.X/ 2, shadowframeSize.Y/ 2), new Vector2(xratio, xratio * yscale), SpriteEffects.None, 1);

        }

        public AEVector3 RealCurrentPosition
        {
            get
            {
                return realCurrentPosition;
            }
            set
            {
                realCurrentPosition = value;
            }
        }
        public AEVector3 getScreenPosition()
        {
            // Holds the screen point computed in the last Draw, so it is stale until Draw has run.
            return screenBallLocation;
        }
        public float getBallSize()
        {
            return originalBallWidth;
        }

        public AEVector3 getCurrentSpeed()
        {
            return speed;
        }
    }
}
