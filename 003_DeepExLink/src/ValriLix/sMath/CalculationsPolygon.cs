namespace ValriLix.sMath
{
    public static class CalculationsPolygon
    {
        /// <summary>
        /// In plan; a point on a side counts only with includeEdges.
        /// </summary>
        public static bool PointInTriangle(double[] p, double[] a, double[] b, double[] c, bool includeEdges)
        {
            int s1 = CalculationsLine.WhichSide(p, a, b);
            int s2 = CalculationsLine.WhichSide(p, b, c);
            int s3 = CalculationsLine.WhichSide(p, c, a);
            bool hasLeft = s1 > 0 || s2 > 0 || s3 > 0;
            bool hasRight = s1 < 0 || s2 < 0 || s3 < 0;
            if (hasLeft && hasRight) return false;
            return includeEdges || (s1 != 0 && s2 != 0 && s3 != 0);
        }

        /// <summary>
        /// The plan weights of a, b and c at p; they sum to 1.
        /// </summary>
        public static double[] BarycentricCoordsTriangle(double[] p, double[] a, double[] b, double[] c)
        {
            double det = (b[1] - c[1]) * (a[0] - c[0]) + (c[0] - b[0]) * (a[1] - c[1]);
            double wa = ((b[1] - c[1]) * (p[0] - c[0]) + (c[0] - b[0]) * (p[1] - c[1])) / det;
            double wb = ((c[1] - a[1]) * (p[0] - c[0]) + (a[0] - c[0]) * (p[1] - c[1])) / det;
            return new double[] { wa, wb, 1 - wa - wb };
        }
    }
}
