/*
 * Holds one shared Random and gives the straight-line distance between two points, for example
 * (0,0) to (3,4) gives 5.
 */
using System;

namespace MelraRel.Basketball.util
{
    public class AEMathUtil
    {
        public static Random random = new Random();

        public static float getDistance(float x1, float y1, float x2, float y2)
        {
            return (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }
    }
}
