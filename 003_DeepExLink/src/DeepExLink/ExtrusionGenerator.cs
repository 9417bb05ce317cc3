/*
 * Polyline with a list of sharpness flags; GetIsSharpArray returns them as a new array.
 */
using System.Collections.Generic;

namespace DeepExLink
{
    public class ExtrusionGenerator : Polyline3D
    {
        public List<bool> isSharp = new List<bool>();

        public bool[] GetIsSharpArray()
        {
            return this.isSharp.ToArray();
        }
    }
}
