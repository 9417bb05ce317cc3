using System.Collections.Generic;
using ValriLix.Entities;

namespace DeepExLink
{
    /// <summary>
    /// A set of survey points kept with the site model.
    /// </summary>
    public class TopoPointCollection
    {
        public List<sTopoPoint> Points = new List<sTopoPoint>();

        public void AddTopoPoint(sTopoPoint point)
        {
            Points.Add(point);
        }

        public void AddTopoPoints(List<sTopoPoint> points)
        {
            Points.AddRange(points);
        }
    }
}
