using System;
using System.Collections.Generic;

namespace ValriLix.sMath
{
    public static class Triangulations
    {
        /// <summary>
        /// A vertex for triangulation - it has an index, some coordinates and a flag if still active in calculations
        /// </summary>
        public class triangulationVertex
        {
            /// <summary>
            /// The position index of the vertex in the initial polygon list, counting each vertex once.
            /// </summary>
            public int index { get; set;}

            /// <summary>
            /// Always three values. A 2D input leaves z at 0.
            /// </summary>
            public double[] Coords = new double[3];

            public bool isActive =true;

            public triangulationVertex(double[] pnt)
            {
                Coords[0] = pnt[0];
                Coords[1] = pnt[1];
                if(pnt.Length>2)
                {
                    Coords[2] = pnt[2];
                }
            }

            public double x
            {
                get { return Coords[0];}
                set { Coords[0] = value; }
            }
            public double y
            {
                get { return Coords[1]; }
                set { Coords[1] = value; }
            }
            public double z
            {
                get { return Coords[2]; }
                set { Coords[2] = value; }
            }

        }
        /// <summary>
        ///  Used to get a polygon triangulation using the ear clipping method
        /// </summary>
        public class triangulationPolyline
        {
            /// <summary>
            /// The code in GenerateTriangles compares against the literals 0 to 3, so these values
            /// must stay as they are.
            /// </summary>
            private const int TRIANGLE_OK = 0;
            private const int TRIANGLE_INCOMPLETE = 1;
            private const int TRIANGLE_OUTSIDE = 2;
            private const int TRIANGLE_INCLUDES_POINTS = 3;

            private List<triangulationVertex> vertexList = new List<triangulationVertex>();

            /// <summary>
            /// Wraps the index around the list, so -1 gives the last vertex. Returns null when the
            /// list is empty.
            /// </summary>
            public triangulationVertex getVertex(int index)
            {
                int count = vertexList.Count;
                if (count>0)
                {
                    return vertexList[getLoopedIndex(index, count)];
                }
                else
                {
                    return null;
                }
            }

            public void AddVertex(double[] pnt)
            {
                triangulationVertex fv = new triangulationVertex(pnt);
                fv.isActive = true;
                // The index equals the list position. Triangles refer to vertices by this number.
                fv.index = vertexList.Count;
                vertexList.Add(fv);
            }

            public void AddVertex(double x, double y)
            {
                double[] p = new double[] {x,y};
                AddVertex(p);
            }

            public void AddVertex(double x, double y, double z)
            {
                double[] p = new double[] { x, y ,z};
                AddVertex(p);
            }
            public void resetVertexListIndices(bool resetIsActiveToo)
            {
                for (int i = 0; i < vertexList.Count; i++)
                {
                    vertexList[i].index = i;
                    if(resetIsActiveToo)
                    {
                        vertexList[i].isActive = true;
                    }

                }
            }

            /// <summary>
            /// Returns a list of integers of size [3], which are indices of vertices in the polyline that make up the triangulated polyline. 
            /// </summary>
            /// <returns></returns>
            public List<int[]> GenerateTriangles()
            {
                // Reactivates every vertex, so the method can be called more than once on the same
                // polygon.
                resetVertexListIndices(true);

                int targetIndex = vertexList.Count - 2; // because it is looped around

                int count = 0;
                List<int[]> res = new List<int[]>();
                int nxt=0;
                int iterCount = 0;
                do
                {
                    
                    int[] nextTri = getNextTriangle(nxt);
                    int triState = CheckTriangle(nextTri);
                    if (triState == TRIANGLE_OK)
                    {
                        res.Add(nextTri);  // add the triangle
                        vertexList[nextTri[1]].isActive = false;  // make the middle vertex inacive
                        // The next attempt starts at the third vertex, so the new ear shares the
                        // edge just created.
                        nxt = vertexList[nextTri[2]].index;  // move on as if middle was removed.
                        count++;
                        iterCount = 0;
                    }
                    else if (triState == TRIANGLE_OUTSIDE || triState == TRIANGLE_INCLUDES_POINTS)
                    {
                        // Rejected ear: advance one vertex and try the next corner.
                        nxt = vertexList[nextTri[1]].index;  // move on a bit as if middle was removed.
                    }
                    else if (triState == TRIANGLE_INCOMPLETE)
                    {
                        break; 
                    }

                    // Guard so that an untriangulable or self-intersecting input stops once a
                    // whole round of the vertices gives no ear. The result is then partial.
                    if (iterCount > vertexList.Count)
                    {

                        break;
                    }
                    iterCount++;
                } while (count < targetIndex);

                return res;
            }

            public triangulationVertex getNextActiveVertex(int index)
            {
                int count = vertexList.Count;
                // Stops before coming back to index itself. Returns null when no other vertex is
                // active.
                for (int i = 1; i < count; i++)
                {
                    triangulationVertex fvx = vertexList[getLoopedIndex(index + i, count)];
                    if (fvx.isActive) { return fvx; }
                }
                return null;
            }

            public int[] getNextTriangle(int index)
            {
                // Missing vertices stay -1, which CheckTriangle reports as incomplete.
                int[] res = new int[3] { index, -1, -1 };
                triangulationVertex nextFvx;
                nextFvx = getNextActiveVertex(index);
                if (nextFvx != null)
                {
                    res[1] = nextFvx.index;
                    triangulationVertex nextFvx2 = getNextActiveVertex(nextFvx.index);
                    if (nextFvx2 != null)
                    {
                        res[2] = nextFvx2.index;
                    }
                }

                return res;
            }

            /// <summary>
            /// Check the validity of a triangle -- whether it is OK, incomlpete, outside the polygon or contains inside points.
            /// </summary>
            /// <param name="tri"></param>
            /// <returns></returns>
            public int CheckTriangle(int[] tri)
            {
                if (tri.Length < 3) { return TRIANGLE_INCOMPLETE; }  // less than 3 elements?

                for (int i = 0; i < 2; i++)
                {
                    if (tri[i] < 0) { return TRIANGLE_INCOMPLETE; }
                }

                // Tests the midpoint of the closing diagonal from the third vertex back to the
                // first, against the remaining active polygon. A diagonal outside the polygon
                // means a reflex corner. With three active vertices left the diagonal is the
                // polygon's own edge, and the triangle is the last ear.
                double[] midPoint = CalculationsLine.GetMidPoint(vertexList[tri[2]].Coords, vertexList[tri[0]].Coords);
                if (GetActiveVertexCount() > 3 && !CheckPointInsideActivePolygon(midPoint))
                {
                    return TRIANGLE_OUTSIDE; // outside the polygon
                }

                if (CheckPointsInsideTriangleHalfPlane(tri))
                {
                    return TRIANGLE_INCLUDES_POINTS;
                }

                return TRIANGLE_OK;
            }


            /// <summary>
            /// The range is added first so that inputs down to -range map correctly, for example
            /// (-1 + 5) % 5 = 4. Anything below -range stays negative.
            /// </summary>
            public int getLoopedIndex(int index, int range)
            {
                return (index + range) % range;
            }

            public int GetActiveVertexCount()
            {
                int count = 0;
                foreach (triangulationVertex item in vertexList)
                {
                    if(item.isActive) { count++; }
                }
                return count;
            }

            public List<triangulationVertex> GetActiveVertexList()
            {
                List<triangulationVertex> res = new List<triangulationVertex>();
                foreach (triangulationVertex item in vertexList)
                {
                    if (item.isActive) { res.Add(item); }
                }
                return res;
            }

            /// <summary>
            /// Winding number of P around the closed polygon, where the last vertex links back to
            /// the first. Upward crossings with P on the left add one, downward crossings with P on
            /// the right subtract one. Nonzero means inside.
            /// </summary>
            private int getWindingNumber(triangulationVertex P, List<triangulationVertex> vList)
            {
                int wn = 0;

                for (int i = 0; i < vList.Count; i++)
                {
                    triangulationVertex V1 = vList[i];
                    triangulationVertex V2 = vList[0];

                    if (i < vList.Count - 1) { V2 = vList[i + 1]; }
                    if (V1.y <= P.y)
                    {
                        if (V2.y > P.y)
                        {
                            if (CalculationsLine.WhichSide(P.Coords, V1.Coords, V2.Coords) > 0)
                            {
                                wn += 1;
                            }
                        }
                    }
                    else
                    {
                        if (V2.y <= P.y)
                        {
                            if (CalculationsLine.WhichSide(P.Coords, V1.Coords, V2.Coords) < 0)
                            {
                                wn -= 1;
                            }
                        }
                    }
                }
                return wn;
            }

            public bool CheckPointInsideActivePolygon(double[] point)
            {
                List<triangulationVertex> vList = GetActiveVertexList();
                // Fewer than three active vertices form no area, so the point is reported as
                // outside.
                if(vList.Count<3)
                {
                    return false;
                }

                int wN = getWindingNumber(new triangulationVertex(point), vList);

                if (wN == 0)
                {
                    return false;
                }

                return true;
            }

            public bool CheckPointsInsideTriangleHalfPlane(int[] tri)
            {
                double[] a = vertexList[tri[0]].Coords;
                double[] b = vertexList[tri[1]].Coords;
                double[] c = vertexList[tri[2]].Coords;
                int icheck = vertexList[tri[0]].index;
                int icheck2 = vertexList[tri[1]].index;
                int icheck3 = vertexList[tri[2]].index;

                int o = CalculationsLine.WhichSide(a, b, c);

                // Collinear corners count as blocked, so degenerate zero-area triangles are never
                // emitted.
                if (o == 0)
                {
                    return true;
                }


                // Only active vertices other than the triangle's own three can block the ear.
                for (int i = 0; i < vertexList.Count; i++)
                {
                    triangulationVertex idx = vertexList[i];
                    if (!idx.isActive) { continue; }
                    if (idx.index == icheck || idx.index == icheck2 || idx.index == icheck3) { continue; }

                    bool trTest = CalculationsPolygon.PointInTriangle(idx.Coords, a, b, c, true);

                    if (trTest)
                    {
                        return true;
                    }
                }

                return false;
            }

        }

    }
}
