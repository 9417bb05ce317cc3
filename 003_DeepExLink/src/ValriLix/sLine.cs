using System;

namespace ValriLix
{
    /// <summary>
    /// A segment from start to end; side and crossing tests work in plan.
    /// </summary>
    public class sLine
    {
        public sVector3 start;
        public sVector3 end;

        public sLine(sVector3 start, sVector3 end)
        {
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// 0 when p lies within tolerance of the infinite line, 1 when it is left of start to end,
        /// -1 when right.
        /// </summary>
        public int PointOnWichSide(sVector3 p, double tolerance)
        {
            double dx = end.x - start.x;
            double dy = end.y - start.y;
            double cross = dx * (p.y - start.y) - dy * (p.x - start.x);
            double length = Math.Sqrt(dx * dx + dy * dy);
            double distance = length > 0 ? cross / length : start.DistanceToVector(p);
            if (Math.Abs(distance) <= tolerance) return 0;
            return cross > 0 ? 1 : -1;
        }

        /// <summary>
        /// The point where both segments cross, with z taken along this one, or null. With
        /// excludeEndPoints a touch within 10^-decimals of any end is no crossing.
        /// </summary>
        public sVector3 CalcIntersectionWithLineContained(sLine other, bool excludeEndPoints, int decimals)
        {
            double tolerance = Math.Pow(10, -decimals);
            double rx = end.x - start.x, ry = end.y - start.y;
            double sx = other.end.x - other.start.x, sy = other.end.y - other.start.y;
            double rxs = rx * sy - ry * sx;
            double lengthR = Math.Sqrt(rx * rx + ry * ry);
            double lengthS = Math.Sqrt(sx * sx + sy * sy);
            if (Math.Abs(rxs) <= tolerance * tolerance * lengthR * lengthS) return null;

            double qx = other.start.x - start.x, qy = other.start.y - start.y;
            double t = (qx * sy - qy * sx) / rxs;
            double u = (qx * ry - qy * rx) / rxs;
            if (t * lengthR < -tolerance || (t - 1) * lengthR > tolerance) return null;
            if (u * lengthS < -tolerance || (u - 1) * lengthS > tolerance) return null;

            var point = new sVector3(start.x + t * rx, start.y + t * ry, start.z + t * (end.z - start.z));
            if (excludeEndPoints && (point.CheckCoincidence(start, false, tolerance) || point.CheckCoincidence(end, false, tolerance)
                || point.CheckCoincidence(other.start, false, tolerance) || point.CheckCoincidence(other.end, false, tolerance)))
            {
                return null;
            }
            return point;
        }
    }
}
