/*
 * Represents a 2D line through two points as y = k·x + a, or as a vertical line x = a, and
 * intersects two such lines.
 */
using System;

namespace ValriLix.Entities
{
    public class sLineEquation
    {
        public double k;
        public double a;
        public bool V;

        private const double EPSILON = 1e-7; // Small value for numerical stability

        public sLineEquation(sVector2 p1,sVector2 p2)
        {
            double dx;
            double dy;
            dy = p2.y - p1.y;
            dx = p2.x - p1.x;
            // A run smaller than EPSILON counts as vertical: k is then NaN and a holds the x
            // position, so getY returns NaN for such a line.
            if (Math.Abs(dx ) < EPSILON)  //tregares vertikale
            {
                V = true;
                k = double.NaN;
                a = p1.x;
            }
            else
            {
                V = false;
                k = dy / dx;
                a = p1.y - k * p1.x;
            }

        }

        public double getY(double x)
        {
            return k * x + a;
        }
        public double getX(double y)
        {
            if(V )  //vertikale
            {
                return a;
            }
            else
            {
                return (y - a) / k;
            }
           
        }

        public sVector2 IntersectXY(sLineEquation line2)
        {
            sLineEquation line1 = this; // Current line
        
            // When exactly one line is vertical, its x is substituted into the other line's
            // equation.
            if (line2.V)  // line2 vertical
            {
                if (line1.V)
                    return null; // Same vertical line

                double ix = line2.getX(1);
                double iy = line1.getY(ix);
                return new sVector2(ix, iy);
            }

            if (line1.V)  // line1 vertical
            {
                double ix = line1.getX(1);
                double iy = line2.getY(ix);
                return new sVector2(ix, iy);
            }

            // Both lines have slopes
            if (Math.Abs(line1.k - line2.k) < EPSILON)  // Using epsilon for stability
                return null;  // Parallel lines

            // Equates k1·x + a1 and k2·x + a2: y = 2x + 1 and y = -x + 4 meet at x = 3 / 3 = 1, y
            // = 3. Nearly equal slopes, including the same line, give null.
            double intersectionX = (line2.a - line1.a) / (line1.k - line2.k);
            double intersectionY = line1.getY(intersectionX);

            return new sVector2(intersectionX, intersectionY);
        }
    }
}
