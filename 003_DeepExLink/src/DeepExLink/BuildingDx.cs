/*
 * Building entity with default dimensions and a list of closed perimeter polylines.
 */
using System.Collections.Generic;

namespace DeepExLink
{
    public class BuildingDx : DeepExEntity
    {
        public Vertex Dimension = new Vertex(20, 10, 30);

        public List<Polyline3D> Perimeters = new List<Polyline3D>();

        public int BuildingType = 0;

        /// <summary>
        /// Copies each vertex's coordinates into a new closed polyline and appends it, so later
        /// edits to the passed vertices do not affect the building.
        /// </summary>
        public void AddPerimeterByVertexList(List<Vertex> vertexList)
        {
            Polyline3D l = new Polyline3D();
            l.isClosed = true;
            l.AddVertexList(vertexList);
            this.Perimeters.Add(l);
        }
    }
}
