/*
 * Builds a Delaunay triangulation of terrain points by incremental insertion in the Bowyer–Watson
 * manner. ImportTerrainFromVertexL must run first: it copies the points into terrainPoints and
 * leaves three spare slots at the end. Triangulate fills those slots with the corners of a large
 * enclosing super-triangle. It then inserts each point and replaces the triangles whose
 * circumcircle contains it with a fan around the point. Finally it drops every triangle touching
 * the super-triangle and leaves the result in triangles and maxTriangles, with vertex indices that
 * are positions in the imported list; only X and Y take part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValriLix.Entities;
namespace ValriLix.Dtm
{
    public class sDelauney
    {

        /// <summary>
        /// Copy of one terrain point; z is carried along, but the triangulation reads only x and y.
        /// </summary>
        public struct dVertex
        {
            public double x, y, z;
        }
        /// <summary>
        /// Three indices into terrainPoints; during Triangulate an index above vertexCount names a
        /// super-triangle corner.
        /// </summary>
        public struct sTriangle
        {
            public long v0, v1, v2;
        }
        public long maxPoints;
        /// <summary>
        /// Replaced wholesale by ImportTerrainFromVertexL, whose array size also fixes the buffer
        /// sizes in Triangulate.
        /// </summary>
        dVertex[] terrainPoints = new dVertex[10];
        /// <summary>
        /// After Triangulate this is the whole working buffer; only entries 0 through maxTriangles
        /// hold result triangles, and maxTriangles is an index, not a count.
        /// </summary>
        public sTriangle[] triangles;
        public long maxTriangles;
        /// <summary>
        /// Index of the last real point rather than a count: five imported points give 4.
        /// </summary>
        public int vertexCount = 0;
        public void ImportTerrainFromVertexL(List<sDtmVertexL> pointArray)
        {
            vertexCount = (pointArray.Count - 1);
            // Three extra slots follow the real points for the super-triangle corners, e.g. five
            // points give an array of 8 with real points at 0..4 and corners at 5..7.
            int num = pointArray.Count + 3;

            dVertex[] _terrainPoints = new dVertex[num];

            for (int i = 0; i < num; i++)
            {
                _terrainPoints[i] = new dVertex();
            }

            // Copy coordinates to buffer
            for (int i = 0; i < (num - 3); i++)
            {
                _terrainPoints[i].x = pointArray[i].x;
                _terrainPoints[i].y = pointArray[i].y;
                _terrainPoints[i].z = pointArray[i].z;
            }

            terrainPoints = _terrainPoints;
        }
        /// <summary>
        /// Returns the index of the last valid triangle. Triangles are stored from index 0 up to
        /// and including that index.
        /// </summary>
        public int Triangulate()
        {
            // Working buffers scale with the point array: five points give Length 8, number 11 and
            // bufferSize 33, so 99 edge columns and 66 triangle slots. Each edge column holds one
            // directed edge, with its start in row 0 and its end in row 1.
            int number = terrainPoints.Length + 3;
            int bufferSize = number * 3;

            long[,] bufferEdge = new long[2, bufferSize * 3];

            sTriangle[] bufferTriangles = new sTriangle[bufferSize * 2];

            long nedges;
            double xp = 0, yp = 0;
            double xmin, xmax, ymin, ymax, dx, dy, big;
            double xmid, ymid;
            bool inside;
            int j;

            double xc = 0, yc = 0, r = 0;
           
            // Bounds cover only indices 0..vertexCount, so the corner slots never widen them.
            xmin = terrainPoints[0].x;
            ymin = terrainPoints[0].y;

            xmax = xmin;
            ymax = ymin;

            // Find the extreme X and Y values of the real terrain points
            for (int i = 1; i <= vertexCount; i++)
            {
                if (terrainPoints[i].x < xmin)
                    xmin = terrainPoints[i].x;

                if (terrainPoints[i].x > xmax)
                    xmax = terrainPoints[i].x;

                if (terrainPoints[i].y < ymin)
                    ymin = terrainPoints[i].y;

                if (terrainPoints[i].y > ymax)
                    ymax = terrainPoints[i].y;
            }

            // Differences
            dx = xmax - xmin;
            dy = ymax - ymin;

            // Select biggest difference
            if (dx > dy)
                big = dx;
            else
                big = dy;

            // Get middle of x and y
            xmid = (xmax + xmin) / 2.0;
            ymid = (ymin + ymax) / 2.0;

            //Set first, second and third terrain points of the "super"-triangle
            terrainPoints[vertexCount + 1].x = xmid - 20.0 * big;
            terrainPoints[vertexCount + 1].y = ymid - big;

            terrainPoints[vertexCount + 2].x = xmid;
            terrainPoints[vertexCount + 2].y = ymid + 20.0 * big;

            terrainPoints[vertexCount + 3].x = xmid + 20.0 * big;
            terrainPoints[vertexCount + 3].y = ymid - big;

            // Add the three points to create the first triangle
            bufferTriangles[0].v0 = vertexCount + 1;
            bufferTriangles[0].v1 = vertexCount + 2;
            bufferTriangles[0].v2 = vertexCount + 3;

            // Set number of triangles to 0
            int _nt = 0;

            // Insert terrainPoints one by one, start from 0
            for (int k = 0; k <= vertexCount; k++)
            {
                // Number of edges of the triangle(s) is 0
                nedges = 0L;
                // j starts at -1 because the do loop increments before use; each pass tests
                // triangle j against point k.
                j = -1;

                do
                {
                    j++;

                    //Get current terrain point
                    xp = terrainPoints[k].x;
                    yp = terrainPoints[k].y;

                    inside = InCircle(xp, yp, terrainPoints[bufferTriangles[j].v0].x, terrainPoints[bufferTriangles[j].v0].y,
                                             terrainPoints[bufferTriangles[j].v1].x, terrainPoints[bufferTriangles[j].v1].y,
                                             terrainPoints[bufferTriangles[j].v2].x, terrainPoints[bufferTriangles[j].v2].y,
                                             xc, yc, r);

                    //Does the circle of spacial position xp,xy contain triangle 1(v0,v1,v2)
                    if (inside)
                    {
                        // The circumcircle of triangle j contains point k, so its three directed
                        // edges go to the edge buffer and the triangle is removed by copying the
                        // last live triangle into slot j. Stepping j back makes that moved
                        // triangle be tested next, and the loop stops once j reaches the shrinking
                        // _nt.
                        bufferEdge[0, nedges] = bufferTriangles[j].v0;
                        bufferEdge[1, nedges] = bufferTriangles[j].v1;

                        bufferEdge[0, nedges + 1] = bufferTriangles[j].v1;
                        bufferEdge[1, nedges + 1] = bufferTriangles[j].v2;

                        bufferEdge[0, nedges + 2] = bufferTriangles[j].v2;
                        bufferEdge[1, nedges + 2] = bufferTriangles[j].v0;
                        nedges += 3;

                        // Overwrite triangle j
                        bufferTriangles[j].v0 = bufferTriangles[_nt].v0;
                        bufferTriangles[j].v1 = bufferTriangles[_nt].v1;
                        bufferTriangles[j].v2 = bufferTriangles[_nt].v2;

                        // Backup counter
                        j--;

                        // Decrease total number of triangles by 1
                        _nt--;
                    }
                } while (j < _nt);

                // Tag all multiple edges ...
                for (int i = 0; i <= (nedges - 2); i++)
                {
                    // An edge shared by two removed triangles appears once per triangle in
                    // opposite directions, (a,b) and (b,a), so both copies are marked -1. What
                    // stays is the outline of the hole left by the removed triangles; only
                    // reversed pairs are matched here.
                    if ((bufferEdge[0, i] != -1) && (bufferEdge[1, i] != -1))
                    {
                        for (j = i + 1; j <= (nedges - 1); j++)
                        {
                            if ((bufferEdge[0, j] != -1) && (bufferEdge[1, j] != -1))
                            {
                                if (bufferEdge[0, i] == bufferEdge[1, j])
                                {
                                    if (bufferEdge[1, i] == bufferEdge[0, j])
                                    {
                                        bufferEdge[0, i] = -1;
                                        bufferEdge[1, i] = -1;

                                        bufferEdge[0, j] = -1;
                                        bufferEdge[1, j] = -1;
                                    }
                                }
                            }
                        }
                    }
                }

                // ... and delete them (the multiple edges!)
                for (int i = 0; i <= (nedges - 1); i++)
                {
                    // Each unmarked boundary edge becomes a new triangle closed by point k; _nt is
                    // raised first because it indexes the last live triangle.
                    if ((bufferEdge[0, i] != -1) && (bufferEdge[1, i] != -1))
                    {
                        _nt++;

                        bufferTriangles[_nt].v0 = bufferEdge[0, i];
                        bufferTriangles[_nt].v1 = bufferEdge[1, i];
                        bufferTriangles[_nt].v2 = k;
                    }
                }
            }

            // Delete triangles which are attached to the super-triangle, from triangle 0 on
            j = -1;
            // Same swap-with-last removal as above, now dropping every triangle that uses a corner
            // index above vertexCount, so no super-triangle vertex appears in the result.
            do
            {
                j++;

                if ((bufferTriangles[j].v0 > vertexCount) || (bufferTriangles[j].v1 > vertexCount) || (bufferTriangles[j].v2 > vertexCount))
                {
                    bufferTriangles[j].v0 = bufferTriangles[_nt].v0;
                    bufferTriangles[j].v1 = bufferTriangles[_nt].v1;
                    bufferTriangles[j].v2 = bufferTriangles[_nt].v2;

                    // Backup counter
                    j--;

                    // Decrease total number of triangles by 1
                    _nt--;
                }
            } while (j < _nt);

            triangles = bufferTriangles;
            maxTriangles = _nt;

            // Returns -1 when no triangle remains after the corner triangles are removed.
            return _nt;
        }

        /// <summary>
        /// Finds the circumcentre of (x1,y1), (x2,y2), (x3,y3) as the meeting point of the
        /// perpendicular bisectors of edges 1-2 and 2-3. It then compares squared distances, so the
        /// test needs no square root. Only the returned bool reaches the caller.
        /// </summary>
        private bool InCircle(double xp, double yp, double x1, double y1, double x2, double y2, double x3, double y3,
              double xc, double yc, double r)
        {
            double EPSILON = 0.000001;
            double m1;
            double m2;
            double mx1;
            double mx2;
            double my1;
            double my2;
            double dx, dy, drsqr;
            double fsqr;
            bool inCircle = false;

            // With all three y values equal, both edge bisectors are vertical and parallel, so the
            // point is reported outside.
            if ((Math.Abs(y1 - y2) < EPSILON) && (Math.Abs(y2 - y3) < EPSILON))
                return false;

            // Check whether y1 == y2(first line is horizontal)
            if (Math.Abs(y2 - y1) < EPSILON)
            {
                // Edge 1-2 is horizontal, so its bisector is the vertical line x = (x1+x2)/2; yc
                // comes from the bisector of edge 2-3, whose slope m2 is the negative reciprocal
                // of that edge's slope.
                m2 = -((x3 - x2) / (y3 - y2));
                mx2 = (x2 + x3) / 2.0;
                my2 = (y2 + y3) / 2.0;
                xc = (x2 + x1) / 2.0;
                yc = (m2 * (xc - mx2)) + my2;
            }
            // Check whether y3 == y2 (second line is horizontal)
            else if (Math.Abs(y3 - y2) < EPSILON)
            {
                m1 = -((x2 - x1) / (y2 - y1));
                mx1 = (x1 + x2) / 2.0;
                my1 = (y1 + y2) / 2.0;
                xc = (x3 + x2) / 2.0;
                yc = (m1 * (xc - mx1)) + my1;
            }
            // both lines are not horizontal
            else
            {
                // General case: each bisector is y = m(x - mx) + my through its edge midpoint, and
                // equating the two gives xc.
                m1 = -((x2 - x1) / (y2 - y1));
                m2 = -((x3 - x2) / (y3 - y2));
                mx1 = (x1 + x2) / 2.0;
                mx2 = (x2 + x3) / 2.0;
                my1 = (y1 + y2) / 2.0;
                my2 = (y2 + y3) / 2.0;
                xc = ((m1 * mx1) - (m2 * mx2) + my2 - my1) / (m1 - m2);
                yc = (m1 * (xc - mx1)) + my1;
            }

            // Worked example: triangle (0,0), (2,0), (0,2) takes the first branch with m2 = 1,
            // giving centre (1,1) and drsqr 2. Point (2,2) has fsqr 2, and because the test is <=
            // a point on the circle counts as inside.
            dx = x2 - xc;
            dy = y2 - yc;
            drsqr = (dx * dx) + (dy * dy);
            r = Math.Sqrt(drsqr);

            dx = xp - xc;
            dy = yp - yc;
            fsqr = (dx * dx) + (dy * dy);

            if (fsqr <= drsqr)
                inCircle = true;

            return inCircle;
        }
    }
}
