/*
 * Vertex with one curvature value, read as either a bulge or a radius depending on which setter
 * ran last.
 */
namespace DeepExLink
{
    public class PolylineVertexDx : Vertex
    {
        public double Curve = 0; //Here coding the bulge
        public bool isRadius = false;

        /// <summary>
        /// After SetRadius(2), GetBulge returns 0 and GetRadius returns 2; after SetBulge(0.5), the
        /// reverse holds.
        /// </summary>
        public double GetBulge()
        {
            if (!isRadius)
            {
                return this.Curve;
            }
            else
            {
                return 0; //Bulge not defined
            }
        }

        public void SetBulge(double val)
        {
            this.isRadius = false;
            this.Curve = val;
        }

        public double GetRadius()
        {
            if (isRadius)
            {
                return this.Curve;
            }
            else
            {
                return 0; // Radius not defined
            }
        }

        public void SetRadius(double val)
        {
            this.isRadius = true;
            this.Curve = val;
        }

        /// <summary>
        /// Checks the stored value whatever its meaning, so a zero bulge and a zero radius both
        /// count as sharp.
        /// </summary>
        public bool isSharp()
        {
            if (this.Curve == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
