/*
 * A mutable three-component float vector used for engine positions. The copy constructor and
 * copy() give independent instances, while set, add and substract change this vector in place; the
 * public fields can also be written directly.
 */
namespace MelraRel.Basketball.Engine
{
    public class AEVector3
    {
        public float x;
        public float y;
        public float z;
        static string sb;

        public AEVector3()
        {
            set(0, 0, 0);
        }

        public AEVector3(float x, float y)
        {
            set(x, y, 0f);
        }

        public AEVector3(float x, float y, float z)
        {
            set(x, y, z);
        }

        public AEVector3(AEVector3 copy)
        {
            set(copy);
        }

        public void set(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void set(AEVector3 copy)
        {
            x = copy.x;
            y = copy.y;
            z = copy.z;
        }

        public void substract(float x, float y, float z)
        {
            this.x -= x;
            this.y -= y;
            this.z -= z;
        }

        public void add(float x, float y, float z)
        {
            this.x += x;
            this.y += y;
            this.z += z;
        }

        /// <summary>
        /// Overwrites this vector with ov dropped to z = 0, keeping ov's x and y and leaving ov
        /// unchanged.
        /// </summary>
        public void getShadowLocation(AEVector3 ov)
        {
            x = ov.x;
            y = ov.y;
            z = 0;
        }

        public AEVector3 copy()
        {
            return new AEVector3(this);
        }

        /// <summary>
        /// Builds the text into a static field shared by all instances, and that field keeps the
        /// last result until the next call.
        /// </summary>
        public string toString()
        {
            sb = "(" + x.ToString() + "," + y.ToString() + "," + z.ToString() + ")";
            return sb;
        }
    }
}
