namespace ValriLix.sMath
{
    public static class CalculationsLine
    {
        public static double[] GetMidPoint(double[] a, double[] b)
        {
            var mid = new double[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                mid[i] = (a[i] + b[i]) / 2.0;
            }
            return mid;
        }

        /// <summary>
        /// 1 when p is left of a to b in plan, -1 when right, 0 on the line.
        /// </summary>
        public static int WhichSide(double[] p, double[] a, double[] b)
        {
            double cross = (b[0] - a[0]) * (p[1] - a[1]) - (b[1] - a[1]) * (p[0] - a[0]);
            if (cross > 0) return 1;
            if (cross < 0) return -1;
            return 0;
        }
    }
}
