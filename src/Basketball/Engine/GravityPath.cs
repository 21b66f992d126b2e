/*
 * Static helpers for a vertical throw under constant gravity. Height is a parabola in elapsed time
 * that peaks at height when timepassed equals halftime and returns to 0 at twice halftime.
 * getHeight samples that curve, and the other helpers derive halftime, launch speed and gravity.
 */
using System;

namespace MelraRel.Basketball.Engine
{
    public class GravityPath
    {
        public static float getHeight(float timepassed, float halftime, float height)
        {
            float h = 0;
            float halftimeSquare = halftime * halftime;
            if (timepassed < halftime)
            {
                // Example: with halftime 750, height 210 and timepassed 375, the ratio is
                // 375²/750² = 0.25, so h = 210 − 52.5 = 157.5.
                h = height - (halftime - timepassed) * (halftime - timepassed) / halftimeSquare * height;
            }
            else if (timepassed == halftime)
            {
                h = height;
            }
            else if (timepassed > halftime && timepassed < 2 * halftime)
            {
                h = height - (timepassed - halftime) * (timepassed - halftime) / halftimeSquare * height;
            }
            else
            {
                // From 2 × halftime onward, the curve is held at ground level 0.
                h = 0;
            }

            return h;
        }

        public static float getHalftime(float time, float extraFallingHeight, float height)
        {
            float a = 1 - extraFallingHeight / height;
            float b = -2 * time;
            float c = time * time;

            // Takes the minus root of a·h² + b·h + c = 0. With extraFallingHeight 0, a = 1 and the
            // discriminant is 0, so h = time.
            float h = (float) ((-b - (float)Math.Sqrt(b * b - 4 * a * c)) / (a * 2));
            return h;
        }

        public static float getInitialSpeed(float totalHeight, float halftime)
        {
            // v0 = 2H/h, which is consistent with the line below: v0·h − g·h²/2 = 2H − H = H.
            return 2 * totalHeight / halftime;
        }

        public static float getGInThisWorld(float totalHeight, float halftime)
        {
            return 2 * totalHeight / (halftime * halftime);
        }
    }
}
