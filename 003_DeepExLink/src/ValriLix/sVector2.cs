/*
 * Holds a plan point and measures straight-line distance in x and y; sVector3 converts to it
 * implicitly, dropping z, so BinarySearch3D.findPointID can measure in plan.
 */
using System;

namespace ValriLix
{
    /// <summary>
    /// A point or vector in plan.
    /// </summary>
    public class sVector2
    {
        public double x;
        public double y;

        public sVector2()
        {
        }

        public sVector2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double DistanceToVector(sVector2 other)
        {
            return Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y));
        }
    }
}
