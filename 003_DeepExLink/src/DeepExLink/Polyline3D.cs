/*
 * Ordered list of polyline vertices with a closed flag, where each vertex carries its own
 * curvature as described below. Plain vertices added here are copied into new polyline vertices
 * with no curvature, so they start sharp.
 */
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    public class Polyline3D
    {
        /// <summary>
        /// Handling for bulge and radius, in order to make it compatible
        /// with AutoCAD we will handle three types of information
        /// Position - Bulge - Radius
        /// - Radius must be positive, 
        /// - The convention is clockwise
        /// - I.e. ( V1, B1=0.2) (V2,B2=0.3) (V3,B3=0)
        /// - B1 is associated with V2 (E1), B2 is associated with V3 (E2), B3 with V1(E3)
        /// </summary> 
        public List<PolylineVertexDx> VertexList = new List<PolylineVertexDx>();

        public bool isClosed = true;

        /// <summary>
        /// The array holds the same vertex objects as VertexList. Because it is really a
        /// PolylineVertexDx array, storing a plain Vertex into it throws
        /// ArrayTypeMismatchException.
        /// </summary>
        public Vertex[] GetVertexArray()
        {
            Vertex[] data = VertexList.ToArray();
            return data;
        }

        /// <summary>
        /// Stores the given object itself, so later edits to it change the polyline.
        /// </summary>
        public void AddVertex(PolylineVertexDx ver)
        {
            this.VertexList.Add(ver);
        }

        public void AddVertex(Vertex ver)
        {
            PolylineVertexDx newVertex = new PolylineVertexDx()
            {
                x = ver.x,
                y = ver.y,
                z =ver.z
            };
            this.VertexList.Add(newVertex);
        }

        public void AddVertexList(List<Vertex> vertexList)
        {
            foreach(var ver in vertexList)
            {
                PolylineVertexDx newVertex = new PolylineVertexDx()
                {
                    x = ver.x,
                    y = ver.y,
                    z = ver.z
                };
                this.VertexList.Add(newVertex);
            }
        }
    }
}
