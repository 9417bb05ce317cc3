using ValriLix.Entities;

namespace ValriLix.Dtm
{
    /// <summary>
    /// Axis-aligned bounds given by min and max corners.
    /// </summary>
    public class sBounds// defines a rectangel on xy Plane
    {
        public sVector3 min;
        public sVector3 max;
    }

}
