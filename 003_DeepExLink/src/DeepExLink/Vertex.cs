/*
 * Basic 3D point with arithmetic operators, distance, cloning, 2D rotation and array export. Every
 * operator and helper returns a new Vertex, so the inputs are never changed.
 */
using System;
using ValriLix;
namespace DeepExLink
{
    public class Vertex
    {

        public double x;
        public double y;
        public double z;

        public Vertex()
        {

        }

        public Vertex(double xPos, double yPos)
        {
            x = xPos;
            y = yPos;
            z = 0;
        }

        public Vertex(double xPos, double yPos, double zPos)
        {
            x = xPos;
            y = yPos;
            z = zPos;
        }

        /// <summary>
        /// Euclidean distance computed through the subtraction operator; for (0,0,0) and (3,4,0) it
        /// gives 5.
        /// </summary>
        public double DistanceToVertex3D(Vertex otherVertex)
        {
            Vertex newVertex = this - otherVertex;
            double sqrSum = newVertex.x * newVertex.x +
                        newVertex.y * newVertex.y +
                        newVertex.z * newVertex.z;
            return Math.Sqrt(sqrSum);
        }

        public Vertex Clone()
        {
            return new Vertex(this.x, this.y, this.z);
        }

        public static Vertex operator +(Vertex v1, Vertex v2)
        {
            return new Vertex(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
        }

        public static Vertex operator -(Vertex v1, Vertex v2)
        {
            return new Vertex(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z);
        }

        /// <summary>
        /// Only the scalar-on-the-left form is defined, so 2 * v compiles but v * 2 does not.
        /// </summary>
        public static Vertex operator *(double s, Vertex v)
        {
            return new Vertex(s * v.x, s * v.y, s * v.z);
        }

        public static Vertex Zero()
        {
            return new Vertex(0, 0, 0);
        }

        /// <summary>
        /// Rotates about the origin in the xy plane after converting degrees through
        /// ValriLix.Util.DegToRad, and keeps z. Positive angles turn x toward y, so (1,0,z) rotated
        /// by 90 gives about (0,1,z).
        /// </summary>
        public static Vertex RotateDeg2D(Vertex ver, double AngleDeg)
        {
            double Angle = ValriLix.Util.DegToRad(AngleDeg);
            double cosA = Math.Cos(Angle);
            double sinA = Math.Sin(Angle);
            double x = ver.x * cosA - ver.y * sinA;
            double y = ver.x * sinA + ver.y * cosA;
            return new Vertex(x, y, ver.z);
        }

        /// <summary>
        /// The 2D form drops z and returns two values.
        /// </summary>
        public double[] GetAsArray(bool get3Darray)
        {
            if (get3Darray)
            {
                return new double[3] { this.x, this.y, this.z };
            }
            else
            {
                return new double[2] { this.x, this.y };
            }
        }

    }
}
