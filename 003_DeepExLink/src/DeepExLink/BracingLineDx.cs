using System.Collections.Generic;

namespace DeepExLink
{
    /// <summary>
    /// Brace line made of points kept in insertion order.
    /// </summary>
    public class BracingLineDx : DeepExEntity
    {
        public List<Vertex> PointsList = new List<Vertex>();

        //useful tag that keeps the positioning method: 0 = order based, 1 = shortest grip method
        public int Positioning = 1;
        public void AddNode(Vertex ver)
        {
            this.PointsList.Add(ver);
        }
    }
}
