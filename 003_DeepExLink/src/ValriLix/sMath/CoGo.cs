using System;

namespace ValriLix.sMath
{
    public static class CoGo
    {
        /// <summary>
        /// Forward computation: the point at distance from p along the azimuth, in radians
        /// clockwise from the y axis.
        /// </summary>
        public static double[] ThemeliodesA(double[] p, double azimuthRad, double distance)
        {
            return new double[] { p[0] + distance * Math.Sin(azimuthRad), p[1] + distance * Math.Cos(azimuthRad) };
        }
    }
}
