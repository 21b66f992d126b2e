/*
 * Maps between a flat court (x across, y in depth, z height) and screen positions in a trapezoid
 * that narrows from frontWidth at the front to backWidth at the back. setPerspective must run
 * first, because every conversion divides by EF and CG, which are static fields shared by all
 * callers. Depth is eased quadratically: real y in 0..CG becomes screen offset h = (1 − (1 −
 * y/CG)²)·CG, and fromScreenToReal inverts this with a square root.
 */
using System;


namespace MelraRel.Basketball.Engine
{
    public class PerspectiveTransform
    {
        public static float EF;


        public static float CD;


        public static float CH;


        public static float CG;


        public static float AE;


        public static void setPerspective(float frontWidth, float backWidth, float totalY, float totalYAndZ)
        {
            EF = frontWidth;
            CD = backWidth;
            CG = totalY;
            AE = totalYAndZ;
            // How far each back corner sits inward from the front edge; for example, widths 480
            // and 240 give 120.
            CH = 0.5f * (EF - CD);
        }


        public static float getMaxWidth()
        {
            return EF;
        }


        public static float getMaxWidthRatio()
        {
            return CD / EF;
        }


        public static float getMaxDepth()
        {
            return CG;
        }


        public static void fromScreenToReal(AEVector3 lv, AEVector3 ov)
        {
            ov.z = lv.z;
            float h = lv.y - lv.z;
            float i = (CH * h) / (CG);

            // At full depth float rounding can leave h a hair above CG; that is still full depth.
            ov.y = (CG - (float)Math.Sqrt(Math.Max(0, 1 - h / CG)) * (CG));
            ov.x = (lv.x - i) / (EF / 2 - i) * (EF / 2);
        }


        public static void fromRealToScreen(AEVector3 ov, AEVector3 lv)
        {
            float y = 1 - ov.y / CG;
            float h = (1 - y * y) * CG;
            float i = CH * h / CG;
            lv.x = i + ov.x * (EF / 2 - i) / (EF / 2);
            // Screen y shrinks as depth or height grow. Example with main's values: ov = (0, 200,
            // 0) gives h = 200, i = 120 and lv = (120, 600).
            lv.y = AE - (h + ov.z);
            lv.z = ov.z;
        }

        public static float getWidthRatio(AEVector3 ov)
        {
            float y = 1 - ov.y / CG;
            float h = (1 - y * y) * CG;
            float i = CH / CG * h;
            // Equals 1 at the front and CD/EF at full depth, e.g. 0.5 for 240/480.
            return (EF - i * 2) / EF;
        }

        public static float getScaleRatio(AEVector3 ov)
        {
            float y = 1 - ov.y / CG;
            float h = (1 - y * y) * CG;
            // Falls from 1 at the front to 0.5 at full depth, whatever the widths are.
            return 1 - h / (CG * 2);
        }

        /// <summary>
        /// Sweeps a grid of points through fromRealToScreen and discards the results. Its locals
        /// shadow the static fields, so setPerspective is what assigns the fields.
        /// </summary>
        public static void main(string[] args)
        {
            float EF = 480;
            float CD = 240;
            float CG = 200;
            float AE = 800;
            setPerspective(EF, CD, CG, AE);
            AEVector3 v = new AEVector3();
            AEVector3 lv = new AEVector3();
            for (float j = 0; j <= EF; j += (EF / 4))
            {
                for (float i = 0; i <= CG; i += (CG / 2))
                {
                    for (float z = 0; z <= 100; z += 100)
                    {
                        v.set(j, i, z);
                        fromRealToScreen(v, lv);
                    }
                }
            }

        }

    }
}
