/*
 * Represents a triangle by three indices into a shared vertex list or dictionary and answers
 * geometry questions about it: winding, edge lengths and keys, unit normal, shape ratio and
 * centroid. It also cuts the triangle by contour levels, either into two-point contour segments or
 * into polygons between consecutive levels. It produces replacement triangles when a point is
 * inserted inside it or on one of its edges. Edges are numbered 0 = v0-v1, 1 = v1-v2 and 2 = v2-v0
 * throughout, and edgeKey gives each edge a direction-independent identity so neighbours can be
 * matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValriLix.Entities;
namespace ValriLix.Dtm
{
    public class sDtmTriangleL : IUniqueId<int>
    {
        public int v0, v1, v2;// vertice index in vertice list
        public int id; // index number in list (starts from 0). When deleting  I nelement, we decrease all consecutive by 1
        /// <summary>
        /// New triangles start inactive; the grid builder sets the flag and the split methods copy
        /// it from the parent.
        /// </summary>
        public bool isActive = false;

        public sDtmTriangleL getClone()
        {
            return new sDtmTriangleL { id = this.id, isActive = this.isActive,v0=this.v0,v1=this.v1,v2=this.v2 };
        }
        /// <summary>
        /// Maps a corner position to a vertex index: 1 gives v1, 2 gives v2 and any other value
        /// gives v0. Position 3 therefore wraps back to v0, which closes the loops that read
        /// positions j and j+1.
        /// </summary>
        public int vertexIndex(int index)
        {
            if (index == 1)
            {
                return v1;
            }
            if (index == 2)
            {
                return v2;
            } return v0;
        }
        /// <summary>
        /// Sums (x2 - x1)(y2 + y1) over the three edges, which equals twice the negated signed
        /// area, so a positive sum means clockwise with Y pointing up. Example: (0,0), (0,1), (1,0)
        /// sum to 1 and report clockwise; a zero-area triangle sums to 0 and also reports
        /// clockwise.
        /// </summary>
        public bool isClockwise(ref List<sDtmVertexL> vertexList)
        {
            double sum = 0;

            for (int j = 0; j <= 2; j++)
            {
                int i = vertexIndex(j);
                int k = vertexIndex(j + 1);

                double x1 = vertexList[i].x;
                double y1 = vertexList[i].y;
                double x2 = vertexList[k].x;
                double y2 = vertexList[k].y;

                sum += (x2 - x1) * (y2 + y1);
            }
            if (sum >= 0)
            {
                return true;
            }
            else
            { return false; }
        }
        /// <summary>
        /// Swapping v1 and v2 flips the winding while keeping v0, so the vertices behind edge
        /// numbers 0 and 1 change.
        /// </summary>
        public void reverseDirection()
        {
            int tempInt = this.v1;
            this.v1 = this.v2;
            this.v2 = tempInt;
        }
        /// <summary>
        /// Builds a new edge object on each call, in the triangle's own direction; any index other
        /// than 1 or 2 gives edge 0.
        /// </summary>
        public sDtmEdge getEdge(int edgeIndex)
        {
            if (edgeIndex == 1)
            {
                return new sDtmEdge(this.v1, this.v2);
            }
            else if (edgeIndex == 2)
            {
                return new sDtmEdge(this.v2, this.v0);
            }
            else
            {
                return new sDtmEdge(this.v0, this.v1);
            }
        }

        public edgeKey getEdgeKey(int edgeIndex)
        {
            if (edgeIndex == 0)
            {
                return new edgeKey(this.v0, this.v1);
            }
            else if (edgeIndex == 1)
            {
                return new edgeKey(this.v1, this.v2);
            }
            else if (edgeIndex == 2)
            {
                return new edgeKey(this.v2, this.v0);
            }
            else
            {
                // Return invalid key if index is out of range
                return new edgeKey(0, 0);
            }
        }


        /// <summary>
        /// Keys come back in edge order 0, 1, 2, each with the smaller vertex index first.
        /// </summary>
        public edgeKey[] GetAllEdgeKeys()
        {
            return new edgeKey[]
            {
        new edgeKey(this.v0, this.v1), // Edge 0
        new edgeKey(this.v1, this.v2), // Edge 1
        new edgeKey(this.v2, this.v0)  // Edge 2
            };
        }
        /// <summary>
        /// Because an edgeKey always stores the smaller index in v0, each edge is tested in both
        /// orders; the result is -1 when the key is not an edge of this triangle.
        /// </summary>
        public int GetEdgeIndex(edgeKey key)
        {
            if ((key.v0 == this.v0 && key.v1 == this.v1) || (key.v1 == this.v0 && key.v0 == this.v1)) // either direction
            {
                return 0;
            }
            else if ((key.v0 == this.v1 && key.v1 == this.v2) || (key.v1 == this.v1 && key.v0 == this.v2))
            {
                return 1;
            }
            else if ((key.v0 == this.v2 && key.v1 == this.v0) || (key.v1 == this.v2 && key.v0 == this.v0))
            {
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// Reverses the winding only when it differs from the requested one and reports whether it
        /// did. A zero-area triangle counts as clockwise, so asking for counter-clockwise reverses
        /// it on every call.
        /// </summary>
        public bool fixDirection(bool makeClockwise, ref List<sDtmVertexL> vertexList)
        {
            if (this.isClockwise(ref vertexList) != (makeClockwise))
            {
                this.reverseDirection();
                return true; // Direction was changed
            }
            return false; // No change needed
        }
        /// <summary>
        /// Plan length of one edge, ignoring z. The index is taken modulo 3, so 4 means edge 1,
        /// while negative remainders such as -1 fall through to edge 0.
        /// </summary>
        public double GetEdgeLength2D(int edgeIndex, List<sDtmVertexL> VertexListRef)
        {
            sDtmVertexL startVertex, endVertex;
            int ei = edgeIndex % 3;
            if (ei == 1)
            {
                startVertex = VertexListRef[this.v1];
                endVertex = VertexListRef[this.v2];
            }
            else if (ei == 2)
            { 
                startVertex = VertexListRef[this.v2];
                endVertex = VertexListRef[this.v0];
            }
            else
            {
                // Default to edge 0
                startVertex = VertexListRef[this.v0];
                endVertex = VertexListRef[this.v1];
            }
            // Calculate the Euclidean distance
            double dx = endVertex.x - startVertex.x;
            double dy = endVertex.y - startVertex.y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Ties go to the higher edge number: lengths 3, 4, 5 give edge 2, lengths 5, 5, 3 give
        /// edge 1, and an equilateral triangle gives edge 2.
        /// </summary>
        public edgeKey GetLargestEdgeKey(List<sDtmVertexL> VertexListRef)
        {
            double e0 = GetEdgeLength2D(0, VertexListRef);
            double e1 = GetEdgeLength2D(1, VertexListRef);
            double e2 = GetEdgeLength2D(2, VertexListRef);
            // Compare edge lengths to find the largest one
            if (e0 > e1)
            {
                if (e0 > e2)
                {
                    return this.getEdgeKey(0);
                }
                else
                {
                    // e2 > e1 && e2 > e0
                    return this.getEdgeKey(2);
                }
            }
            else if (e1 > e2)
            {
                return this.getEdgeKey(1);
            }
            else
            {
                // e2 > e1 || e2 > e0
                return this.getEdgeKey(2);
            }
        }
        /// <summary>
        /// Takes a = P0 - P1 and b = P1 - P2 in 3D, normalizes a × b and negates it. For (0,0,0),
        /// (1,0,0), (0,1,0), which is counter-clockwise in plan, a × b is (0,0,1) and the result is
        /// (0,0,-1), so a clockwise triangle gets an upward normal. A degenerate triangle has zero
        /// magnitude and yields a zero vector instead of dividing by zero.
        /// </summary>
        public sVector3 GetNormal(List<sDtmVertexL> VertexListRef)
        {
            // Get vertices of the triangle
            sVector3 v1 = VertexListRef[this.v0].GetVector().SubtractVector(VertexListRef[this.v1].GetVector());
            sVector3 v2 = VertexListRef[this.v1].GetVector().SubtractVector(VertexListRef[this.v2].GetVector());

            // Compute the cross product of edges (vectors from v1 - v2 and v2 - v3) 
            sVector3 crossProduct = new sVector3(
                v1.y * v2.z - v1.z * v2.y,
                v1.z * v2.x - v1.x * v2.z,
                v1.x * v2.y - v1.y * v2.x);

            // Normalize the resulting vector to get the unit normal
            double magnitude = crossProduct.Length3D();
            if (magnitude == 0)
            {
                // Handle the degenerate case where the triangle is collinear
                magnitude = 1;
            }
      
            
            // normalize and revert direction (cross product is counter clockwise)
            sVector3 normal = new sVector3(-crossProduct.x / magnitude, -crossProduct.y / magnitude, -crossProduct.z / magnitude);
            return normal;
        }
        /// <summary>
        /// Returns {smallest, largest} of each plan edge length divided by the perimeter. Lengths
        /// 3, 4, 5 give perimeter 12 and {0.25, 0.4167}. An equilateral triangle gives 1/3 for
        /// both, and the largest ratio reaches 0.5 when the vertices are collinear.
        /// </summary>
        public double[] MinMaxEdgeToPerimeterRatio(List<sDtmVertexL> VertexListRef)
        {
            double trianglePerimeter;
            // Calculate edge lengths
            double e0 = GetEdgeLength2D(0, VertexListRef);
            double e1 = GetEdgeLength2D(1, VertexListRef);
            double e2 = GetEdgeLength2D(2, VertexListRef);
            // Compute perimeter
            trianglePerimeter = e0 + e1 + e2;
            // Compute the ratio of each edge length to the perimeter
            double[] ratios = new double[] { e0 / trianglePerimeter, e1 / trianglePerimeter, e2 / trianglePerimeter };
            // Find the min and max ratio
            double minRatio = 1; // Start with maximum possible value
            double maxRatio = 0;
            foreach (var ratio in ratios)
            {
                minRatio = Math.Min(ratio, minRatio);
                maxRatio = Math.Max(ratio, maxRatio);
            }
            return (new[] { minRatio, maxRatio });
        }
        /// <summary>
        /// Flags the triangle when its longest-edge ratio exceeds maxRatio, so useful thresholds
        /// lie between 1/3 and 0.5: with 0.4 the 3-4-5 triangle (0.4167) is flagged. If all three
        /// vertices share one XY point the ratios are NaN and the comparison is false.
        /// </summary>
        public bool CheckBadShape(double maxRatio, List<sDtmVertexL> VertexListRef)
        {
            if (MinMaxEdgeToPerimeterRatio(VertexListRef)[1] > maxRatio)
            {
                return true; // the biggest edge to perimeter is more than the input (setable for max edge length)ratio. 1/3 = equilateral triangle
            } return false;
        }

        /// <summary>
        /// Splits the triangle into bands between consecutive contour levels, from the top down.
        /// Each level strictly between tmin and tmax cuts a segment from the max-min edge to the
        /// max-mid or mid-min edge. A band is the previous boundary plus this segment, with tmid
        /// added to the first band that reaches below it. Example with z 12, 6, 1 and step 5:
        /// [tmax, P10 max-min, P10 max-mid], then [P10 max-mid, P10 max-min, P5 max-min, P5
        /// mid-min, tmid], then [P5 mid-min, P5 max-min, tmin].
        /// </summary>
        public List<List<sVector3>> GetIsoPolys(double step, List<sDtmVertexL> VertexListRef)
        {
            List<List<sVector3>> isoLines = new List<List<sVector3>>();
            var orderList = this.GetVertexOrderMaxToMin(VertexListRef);  // ret indexes 0=max, 1=middle, 2=min
            var tmax = VertexListRef[this.vertexIndex(orderList[0])];
            var tmid = VertexListRef[this.vertexIndex(orderList[1])];
            var tmin = VertexListRef[this.vertexIndex(orderList[2])];

            double firstH = GetAboveContourHeight(tmax.z, step);
            double lastH = GetBelowContourHeight(tmin.z, step);
            var poly = new List<sVector3>();
            bool midInPoly = false;
            // tmid lies above the first level tested, so it belongs to the topmost band, ahead of
            // tmax.
            if (tmid.z > firstH - step)
            {
               poly.Add( tmid);
                midInPoly = true;
            }
            poly.Add( tmax);
            
            for (double h = firstH - step; h > lastH; h -= step)
            {
                
                if (tmax.z > h && h > tmin.z)
                {
                    var segment = new List<sVector3>();

                    segment.Add(GetElevationPoint(h, tmax, tmin));
                    if (h > tmid.z)
                    {
                        segment.Add(GetElevationPoint(h, tmax, tmid));
                    }
                    else
                    {
                        segment.Add(GetElevationPoint(h, tmid, tmin));
                    }
                    var newpoly = new List<sVector3>();
                    newpoly.AddRange(poly);
                    newpoly.AddRange(segment);

                    // Adds tmid once, to the first band whose lower level lies below it, so that
                    // band's ring passes through the middle vertex.
                    if (tmid.z > h &!midInPoly) { newpoly.Add(tmid); midInPoly = true; }
                    isoLines.Add(newpoly);
                    // The next band starts from this segment in reverse order so its ring
                    // continues along the shared boundary.
                    poly = new List<sVector3> {segment[1], segment[0]};
                }
            }

            // The last band runs from the lowest segment down to tmin and includes tmid only if no
            // band above took it. When no level crosses the triangle, the sorted vertices come
            // back as a single polygon.
            if (isoLines.Count > 0)
            {
                if (!midInPoly)
                {
                    isoLines.Add(new List<sVector3>() { poly[0], poly[1], tmin.getClone(), tmid });
                }
                else
                {
                    isoLines.Add(new List<sVector3>() { poly[0], poly[1], tmin.getClone() });
                }
            }
            else {
                // no iso . Just return the original triangle verts
                isoLines.Add(  new List<sVector3>() { tmax, tmid, tmin });
            }
            return isoLines;
        }

        /// <summary>
        /// Returns one two-point segment per contour level lying strictly between the lowest and
        /// highest vertex. The first point is always on the A-C edge, which spans the full height
        /// range; the second is on A-B above B and on B-C otherwise. With z 12, 6, 1 and step 5,
        /// levels 15 and 0 are skipped and levels 10 and 5 each give a segment. A level equal to
        /// B.z gives B itself as the second point.
        /// </summary>
        public List<List<sVector3>> GetContourLines(double step, List<sDtmVertexL> VertexListRef)
        {
            List<List<sVector3>> isoLines = new List<List<sVector3>>();
            var orderList = this.GetVertexOrderMaxToMin(VertexListRef);  // ret indexes 0=max, 1=middle, 2=min
            var A = VertexListRef[this.vertexIndex(orderList[0])];
            var B = VertexListRef[this.vertexIndex(orderList[1])];
            var C = VertexListRef[this.vertexIndex(orderList[2])];

            double firstH = GetAboveContourHeight(A.z, step);         
            double lastH = GetBelowContourHeight(C.z, step);

            for (double h = firstH; h >= lastH; h -= step)
            {
                if (A.z > h && h > C.z)
                {
                    var segment = new List<sVector3>();
                    segment.Add(GetElevationPoint(h, A, C));

                    if (h > B.z)
                    {
                        segment.Add(GetElevationPoint(h, A, B));
                    }
                    else
                    {
                        segment.Add(GetElevationPoint(h, B, C));
                    }
                    isoLines.Add(segment);
                }
            }                
                return isoLines;
        }

        /// <summary>
        /// Truncates toward zero, then adds one step, so the result is strictly above for positive
        /// heights: 12 with step 5 gives 15, 10 gives 15, while -7 gives 0.
        /// </summary>
        public static double GetAboveContourHeight(double ht, double step)
        {
            return (((int)(ht / step)) * step) + step;
        }

        /// <summary>
        /// Rounds down, so negative heights get the level below them. Example: -7 with step 5
        /// gives -10.
        /// </summary>
        public static double GetBelowContourHeight(double ht, double step)
        {
            return Math.Floor(ht / step) * step;
        }
        /// <summary>
        /// Linear interpolation along the edge by height: start (0,0,12), end (10,0,2) and
        /// elevation 10 give ratio 0.2 and point (2,0,10). A flat edge returns the start point
        /// through GetClone, and an elevation outside the edge's range extrapolates beyond its
        /// ends.
        /// </summary>
        public static sVector3 GetElevationPoint(double elevation, sVector3 vStart, sVector3 vEnd)
        {
            double dz = vEnd.z - vStart.z; //total height differance between start and end
            if (dz == 0) return vStart.GetClone();  // case of tangent, parralel, error
            double dhelev = elevation - vStart.z;  //height difference between elevation and vStart
            double ratio = dhelev / dz;

            double x = ratio * (vEnd.x - vStart.x) + vStart.x;
            double y = ratio * (vEnd.y - vStart.y) + vStart.y;
            return new sVector3(x, y, elevation);
        }
        /// <summary>
        /// Returns corner positions 0..2, not vertex indices, ordered by z from highest to lowest;
        /// callers map them through vertexIndex. On equal heights the higher position comes first,
        /// so three equal heights give {2, 1, 0}.
        /// </summary>
        public List<int> GetVertexOrderMaxToMin(List<sDtmVertexL> VertexListRef) 
        {
            var v0 = VertexListRef[vertexIndex(0)];
            var v1 = VertexListRef[vertexIndex(1)];
            var v2 = VertexListRef[vertexIndex(2)];
            List<int> retinxlist;

            if (v0.z > v1.z)
            {
                if (v1.z > v2.z)
                {
                    // 0,1,2
                    retinxlist = new List<int>() { 0, 1, 2 }; 
                }
                else // v1 < v2
                {
                    if (v0.z > v2.z)
                    {
                        // 0,2,1
                        retinxlist = new List<int>() { 0, 2, 1 };
                    }
                    else
                    {
                        // 2,0,1
                        retinxlist = new List<int>() { 2, 0, 1 }; 
                    }
                }
            }
            else//v0 < v1
            {
                if (v0 .z> v2.z)
                {
                    // 1,0,2
                    retinxlist = new List<int>() { 1, 0, 2 };
                }
                else  //v0 < v2
                {
                    if (v1.z > v2.z)   
                    {
                        // 1,2,0
                        retinxlist = new List<int>() { 1, 2, 0 };
                    }
                    else
                    {
                        // v2 > v1 = // 2,1,0
                        retinxlist = new List<int>() { 2, 1, 0 };
                    }
                }
            }
            return retinxlist;
        }
        /// <summary>
        /// Polygon centroid by the shoelace formula, with the sums taken about v0 so that survey
        /// coordinates keep their digits. A zero-area triangle returns v0's XY.
        /// </summary>
        public sDtmVertexL GetCentroid2D(Dictionary<int, sDtmVertexL> VertexListRef)
        {
            // Worked example: (100,100), (103,100), (100,103) shift to (0,0), (3,0), (0,3). area
            // sums to 9 (twice the signed area) and cx and cy each sum to 27, so 27 / (6 · 4.5) +
            // 100 gives centroid (101,101). A clockwise triangle makes a negative, but the sums
            // change sign with it, so the centroid is unaffected.
            double area = 0;
            double cx = 0;
            double cy = 0;
            double a;
            int p;
            double ox = VertexListRef[v0].x;
            double oy = VertexListRef[v0].y;
            for (p = 0; p < 3; p++)
            {
                sDtmVertexL start = VertexListRef[vertexIndex(p)];
                sDtmVertexL end = VertexListRef[vertexIndex(p + 1)];
                double x1 = start.x - ox;
                double y1 = start.y - oy;
                double x2 = end.x - ox;
                double y2 = end.y - oy;

                area += x1 * y2 - x2 * y1;
                cx += (x1 + x2) * (x1 * y2 - x2 * y1);
                cy += (y1 + y2) * (x1 * y2 - x2 * y1);
            }
             a = area/2;
            // The returned vertex carries only x and y; z, id and Name keep their defaults.
            if (a == 0) { return new sDtmVertexL { x = VertexListRef[v0].x, y = VertexListRef[v0].y };  }
            cx = (1 / (6 * a) * cx) + ox;
            cy = (1 / (6 * a) * cy) + oy;
            return new sDtmVertexL { x = cx, y = cy };
        }

        /// <summary>
        /// Same computation as the dictionary overload, but here the vertex indices must be valid
        /// list positions.
        /// </summary>
        public sDtmVertexL GetCentroid2D(List<sDtmVertexL> VertexListRef)
        {
            double area = 0;
            double cx = 0;
            double cy = 0;
            double a;
            int p;
            double ox = VertexListRef[v0].x;
            double oy = VertexListRef[v0].y;
            for (p = 0; p < 3; p++)
            {
                sDtmVertexL start = VertexListRef[vertexIndex(p)];
                sDtmVertexL end = VertexListRef[vertexIndex(p + 1)];
                double x1 = start.x - ox;
                double y1 = start.y - oy;
                double x2 = end.x - ox;
                double y2 = end.y - oy;

                area += x1 * y2 - x2 * y1;
                cx += (x1 + x2) * (x1 * y2 - x2 * y1);
                cy += (y1 + y2) * (x1 * y2 - x2 * y1);
            }
            a = area / 2;
            if (a == 0) { return new sDtmVertexL { x = VertexListRef[v0].x, y = VertexListRef[v0].y }; }
            cx = (1 / (6 * a) * cx) + ox;
            cy = (1 / (6 * a) * cy) + oy;
            return new sDtmVertexL { x = cx, y = cy };
        }
        /// <summary>
        /// Fans the triangle around an interior vertex: each new triangle replaces one corner (t0
        /// replaces v2, t1 replaces v0, t2 replaces v1), which keeps the original winding for a
        /// point strictly inside. The new triangles get ids newTriIndex to newTriIndex + 2 and the
        /// parent's isActive, and this triangle itself is left unchanged.
        /// </summary>
        public sDtmTriangleL[] SplitInside(int vertexIndex, int newTriIndex)
        {
            // newTriIndex is the ID of the triangle
            sDtmTriangleL t0 = new sDtmTriangleL { v0 = this.v0, v1 = this.v1, v2 = vertexIndex, isActive = this.isActive, id = newTriIndex };
            sDtmTriangleL t1 = new sDtmTriangleL { v0 = vertexIndex, v1 = this.v1, v2 = this.v2, isActive = this.isActive, id = newTriIndex + 1 };
            sDtmTriangleL t2 = new sDtmTriangleL { v0 = this.v0, v1 = vertexIndex, v2 = this.v2, isActive = this.isActive, id = newTriIndex + 2 };

            return new sDtmTriangleL[] { t0, t1, t2 };
        }
        /// <summary>
        /// Builds all three fan triangles and returns the two that do not lie along the split edge,
        /// numbered newTriIndex and newTriIndex + 1. Edge 0 keeps t1 and t2, edge 1 keeps t0 and
        /// t2, and any other index keeps t0 and t1. Only this side of the edge is split; the
        /// triangle across it is not touched here.
        /// </summary>
        public sDtmTriangleL[] SplitOnEdge(int edgeIndex, int vertexIndex, int newTriIndex)
        {
            // newTriIndex is the ID of the triangle
            sDtmTriangleL t0 = new sDtmTriangleL { v0 = this.v0, v1 = this.v1, v2 = vertexIndex, isActive = this.isActive, id = newTriIndex };
            sDtmTriangleL t1 = new sDtmTriangleL { v0 = vertexIndex, v1 = this.v1, v2 = this.v2, isActive = this.isActive, id = newTriIndex };
            sDtmTriangleL t2 = new sDtmTriangleL { v0 = this.v0, v1 = vertexIndex, v2 = this.v2, isActive = this.isActive, id = newTriIndex };
            if (edgeIndex == 0)  // this is the case where the inserted point is on edge  v0-v1 . We delete this.v0 and we create a t1 and t2
            {
                t2.id = t1.id + 1;
                return new sDtmTriangleL[] {  t1, t2 };

            }
            else if (edgeIndex == 1)// this is the case where the inserted point is on edge  v1-v2 . We delete this.v1 and we create a t2 and t3
            {
                t2.id = t1.id + 1;
                return new sDtmTriangleL[] { t0 , t2 };

            }
            else  // this is the case where the inserted point is on edge  v2-v0 . We delete this.v2 and we create a t3 and t1
            {
                t1.id = t0.id + 1;
                return new sDtmTriangleL[] { t0, t1 };
            }
        }

 
        /// <summary>
        /// Returns the edge positions {i, j} of the first edge the two triangles share, scanning
        /// t1's edges in order, or {-1, -1} if there is none; comparing keys makes the match
        /// independent of direction.
        /// </summary>
        public static int[] FindCommonEdges(sDtmTriangleL t1, sDtmTriangleL t2)
        {
            edgeKey[] keys1 = new edgeKey[3];
            edgeKey[] keys2 = new edgeKey[3];

            // Get edges of both triangles
            for (int i = 0; i < 3; i++)
            {
                keys1[i] = t1.getEdgeKey(i);
                keys2[i] = t2.getEdgeKey(i);
            }

            // Compare edges
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (edgeKey.isSame(keys1[i], keys2[j]))
                    {
                        return new int[] { i, j };
                    }
                }
            }

            return new int[] { -1, -1 }; // Return if no common edge
        }
        public int GetID()
        {
            return this.id;
        }
        public void SetID(int newId)
        {
            this.id = newId;
        }
    }

    /// <summary>
    /// Direction-independent edge identity: the constructor stores the smaller index in v0, so
    /// (5,2) and (2,5) both become (2,5), and isSame compares both fields.
    /// </summary>
    public struct edgeKey
    {
        public int v0;
        public int v1;

        public edgeKey(int vv0, int vv1)
        {
            if (vv0 > vv1)
            {
                this.v0 = vv1;
                this.v1 = vv0;
            }
            else
            {
                this.v0 = vv0;
                this.v1 = vv1;
            }
        }

        public static bool isSame(edgeKey k1, edgeKey k2)
        {
            if (k1.v0 == k2.v0 && k1.v1 == k2.v1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
