/*
 * Converts an angle from degrees to radians; 180 gives pi.
 */
using System;

namespace ValriLix
{
    public static class Util
    {
        public static double DegToRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }
    }
}
