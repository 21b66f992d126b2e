namespace MelraRel.Basketball.util
{
    /// <summary>A swipe on the screen: the line from where it began (P1) to where it is (P2).</summary>
    public class UserInput
    {
        public float x1, y1, x2, y2;

        public void setP1(float x, float y)
        {
            x1 = x;
            y1 = y;
        }

        public void setP2(float x, float y)
        {
            x2 = x;
            y2 = y;
        }

        /// <summary>Where the swipe's line, carried on, crosses the height y.</summary>
        public float getXAtY(float y)
        {
            return x1 + (y - y1) * (x2 - x1) / (y2 - y1);
        }
    }
}
