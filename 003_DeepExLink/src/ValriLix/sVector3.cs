using System;

namespace ValriLix
{
    /// <summary>
    /// A 3D point or vector with public fields, so XmlSerializer writes the derived points too.
    /// </summary>
    public class sVector3
    {
        public double x;
        public double y;
        public double z;

        public sVector3()
        {
        }

        public sVector3(double x, double y)
        {
            this.x = x;
            this.y = y;
            this.z = 0;
        }

        public sVector3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public sVector3(sVector3 other)
        {
            this.x = other.x;
            this.y = other.y;
            this.z = other.z;
        }

        public static sVector3 Zero()
        {
            return new sVector3(0, 0, 0);
        }

        /// <summary>
        /// Rotates about the origin in the xy plane and keeps z; positive angles turn x toward y.
        /// </summary>
        public static sVector3 RotateDeg2D(sVector3 v, double angleDeg)
        {
            double angle = Util.DegToRad(angleDeg);
            double cosA = Math.Cos(angle);
            double sinA = Math.Sin(angle);
            return new sVector3(v.x * cosA - v.y * sinA, v.x * sinA + v.y * cosA, v.z);
        }

        public static sVector3 operator +(sVector3 v1, sVector3 v2)
        {
            return new sVector3(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
        }

        public static sVector3 operator -(sVector3 v1, sVector3 v2)
        {
            return new sVector3(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z);
        }

        /// <summary>
        /// Drops z.
        /// </summary>
        public static implicit operator sVector2(sVector3 v)
        {
            return new sVector2(v.x, v.y);
        }

        public sVector3 SubtractVector(sVector3 other)
        {
            return this - other;
        }

        public double Length3D()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }

        public sVector3 GetClone()
        {
            return new sVector3(this);
        }

        public double DistanceToVector(sVector3 other)
        {
            return (this - other).Length3D();
        }

        /// <summary>
        /// True when the two points lie within tolerance of each other, in plan unless check3D.
        /// </summary>
        public bool CheckCoincidence(sVector3 other, bool check3D, double tolerance = 1e-6)
        {
            double dz = check3D ? z - other.z : 0;
            return Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y) + dz * dz) <= tolerance;
        }
    }
}
