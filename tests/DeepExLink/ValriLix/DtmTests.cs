/*
 * Exercises the terrain mesh type with xUnit facts. Points go in through AddPoint or
 * importFromTopoPoints, and Triangulate builds the mesh. generateDTMlite then copies the mesh into
 * vertex and triangle lists, whose counts and summed plan areas are checked against numbers worked
 * by hand. Most facts start from GridDtm, a 5 by 5 grid whose heights lie on Plane, so any
 * interpolated or inserted height can be compared with Plane exactly. Other facts cover triangle
 * searches, splitting by lines and polygons, breaklines, contours, XML round trips and the removal
 * of near-duplicate points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValriLix;
using ValriLix.Dtm;
using ValriLix.Entities;
using Xunit;

namespace ScientificComputing.Tests.DeepExLink.ValriLix
{
    public class DtmTests
    {
        /// <summary>
        /// Heights of the plane every mesh here is built on.
        /// </summary>
        static double Plane(double x, double y)
        {
            // A tilted plane: one metre east raises it 0.5 and one metre north lowers it 0.25, so
            // (2.3, 1.6) sits at 10 + 1.15 - 0.4 = 10.75.
            return 10 + 0.5 * x - 0.25 * y;
        }

        /// <summary>
        /// A 5 by 5 grid one metre apart, added through AddPoint and triangulated.
        /// </summary>
        static sDtm GridDtm()
        {
            var dtm = new sDtm();
            // Rows run along y and points along x within each row, so the point at (i, j) gets
            // index j * 5 + i, for example (4, 2) is 14. Later facts name vertices by these
            // indices.
            for (int j = 0; j < 5; j++)
                for (int i = 0; i < 5; i++)
                    dtm.AddPoint("P" + (j * 5 + i), i, j, Plane(i, j));
            dtm.Triangulate();
            return dtm;
        }

        static double Area(sDtmTriangleL t, List<sDtmVertexL> v)
        {
            // Half the absolute cross product of two sides in plan, so winding does not matter and
            // z is ignored.
            return Math.Abs((v[t.v1].x - v[t.v0].x) * (v[t.v2].y - v[t.v0].y) - (v[t.v2].x - v[t.v0].x) * (v[t.v1].y - v[t.v0].y)) / 2;
        }

        [Fact]
        public void PointsTriangulateIntoATerrainMesh()
        {
            sDtm dtm = GridDtm();
            // No triangle of the unit grid is badly shaped, so none is disabled.
            Assert.Equal(0, dtm.DisableBadTriangles());
            sDtmLite lite = dtm.generateDTMlite();
            // 25 points with 16 on the hull give 2 * 25 - 2 - 16 = 32 triangles, two per unit
            // cell, and their plan areas must add up to the 4 by 4 square.
            Assert.Equal(32, lite.triangleList.Count);
            Assert.Equal(16, lite.triangleList.Sum(t => Area(t, lite.vertexList)), 9);
            // Edges follow the same count rule: 3 * 25 - 3 - 16 = 56.
            Assert.Equal(56, dtm.GetEdgesList().Count);
            // The triangulator drops every triangle on a super-triangle corner, triangle 0 too.
            var delaunay = new sDelauney();
            // The same 25 vertices are fed straight to the lower level triangulator.
            delaunay.ImportTerrainFromVertexL(lite.vertexList);
            delaunay.Triangulate();
            Assert.Equal(31, delaunay.maxTriangles);
            // Indices 0 to 24 are the input vertices, so any higher index would not be one of
            // them; none of the first 32 stored triangles may use one.
            Assert.All(delaunay.triangles.Take(32), t => Assert.True(Math.Max(t.v0, Math.Max(t.v1, t.v2)) <= 24));

            // A point just below the bottom border makes flat slivers along it.
            var slivered = new sDtm();
            for (int j = 0; j < 5; j++)
                for (int i = 0; i < 5; i++)
                    slivered.AddPoint("P", i, j, 0);
            // It sits 0.02 below the middle of the bottom row, so the three inner points of that
            // row drop off the hull and only its two corners stay on it.
            slivered.AddPoint("low", 2, -0.02, 0);
            slivered.Triangulate();
            // 26 points, 14 of them on the hull: 36 triangles. The four slivers between the
            // bottom row and the low point go; the grid's 32 well shaped triangles stay.
            Assert.Equal(36, slivered.generateDTMlite().triangleList.Count);
            // Each sliver has a 1 m side on the bottom row and a height of 0.02 m, an area of
            // 0.01, so the mesh covers 16.04 before this call and 16 after it.
            Assert.NotEqual(0, slivered.DisableBadTriangles());
            sDtmLite kept = slivered.generateDTMlite();
            Assert.Equal(32, kept.triangleList.Count);
            Assert.Equal(16, kept.triangleList.Sum(t => Area(t, kept.vertexList)), 6);
            // Each triangle left passes the shape test at the mesh's own TriangleSideRatioMax.
            Assert.All(kept.triangleList, t => Assert.False(t.CheckBadShape(slivered.TriangleSideRatioMax, kept.vertexList)));

            var imported = new sDtm();
            // A 3 by 3 grid 2 m apart has 9 points with 8 on the hull, so 2 * 9 - 2 - 8 = 8
            // triangles.
            imported.importFromTopoPoints(sExternalTriangulators.GenerateOrthogonalGrid(0, 0, 3, 3, 2, 2));
            imported.Triangulate();
            Assert.Equal(8, imported.generateDTMlite().triangleList.Count);
        }

        [Fact]
        public void TriangulationIsDelaunayFarFromTheOrigin()
        {
            var dtm = new sDtm();
            // 64 points near (500000, 4200000), 10 m apart with jitter 6, where rounding in
            // absolute coordinates could most easily break the empty circle rule.
            dtm.importFromTopoPoints(sExternalTriangulators.GenerateOrthogonalGridWithJitter(500000, 4200000, 8, 8, 10, 10, 6));
            dtm.Triangulate();
            sDtmLite lite = dtm.generateDTMlite();
            List<sDtmVertexL> v = lite.vertexList;
            Assert.Equal(64, v.Count);
            // An 8 by 8 grid has at most 28 points on its border, so there are at least 2 * 64 - 2
            // - 28 = 98 triangles.
            Assert.True(lite.triangleList.Count >= 2 * 64 - 2 - 28);
            foreach (sDtmTriangleL t in lite.triangleList)
            {
                // Circumcentre relative to v0, so the large coordinates cancel.
                double ax = v[t.v1].x - v[t.v0].x, ay = v[t.v1].y - v[t.v0].y;
                double bx = v[t.v2].x - v[t.v0].x, by = v[t.v2].y - v[t.v0].y;
                // d is twice the cross product of the two sides and is zero only for collinear
                // corners.
                double d = 2 * (ax * by - ay * bx);
                // ux and uy solve the two perpendicular bisector equations with v0 moved to the
                // origin, so r2 is the squared distance from the centre back to v0.
                double ux = (by * (ax * ax + ay * ay) - ay * (bx * bx + by * by)) / d;
                double uy = (ax * (bx * bx + by * by) - bx * (ax * ax + ay * ay)) / d;
                double r2 = ux * ux + uy * uy;
                foreach (sDtmVertexL p in v)
                {
                    double px = p.x - v[t.v0].x - ux, py = p.y - v[t.v0].y - uy;
                    // The triangle's own corners sit exactly on the circle, so the 1e-6 relative
                    // slack keeps rounding from failing them.
                    Assert.True(px * px + py * py >= r2 * (1 - 1e-6), "a point lies inside a circumcircle");
                }
            }
        }

        [Fact]
        public void FlatHullTrianglesAreNotLost()
        {
            // A 100 m square at survey coordinates, its 4 corners and 12 points inside, some
            // close to its sides: 2 * 16 - 2 - 4 triangles over the whole square.
            var dtm = new sDtm();
            // k % 2 picks the x side and k / 2 the y side, giving the four corners in two rows.
            for (int k = 0; k < 4; k++)
                dtm.AddPoint("C", 350000 + 100 * (k % 2), 4500000 + 100 * (k / 2), 0);
            // Rows lie at 5, 50 and 95 m and columns at 12.5, 37.5, 62.5 and 87.5 m from the
            // corner. The outer rows are therefore 5 m from the bottom and top sides, and the
            // triangles from them to the corners are long and flat.
            for (int j = 0; j < 3; j++)
                for (int i = 0; i < 4; i++)
                    dtm.AddPoint("I", 350012.5 + 25 * i, 4500005 + 45 * j, 0);
            dtm.Triangulate();
            sDtmLite lite = dtm.generateDTMlite();
            Assert.Equal(26, lite.triangleList.Count);
            // The areas add up to the full 100 by 100 square only if none of those flat border
            // triangles was dropped.
            Assert.Equal(10000, lite.triangleList.Sum(t => Area(t, lite.vertexList)), 6);
        }

        [Fact]
        public void AFarFirstPointJoinsTheMesh()
        {
            var dtm = new sDtm();
            // Added first, this point gets index 0 and lies 200 m above the top edge of the 100 by
            // 100 grid.
            dtm.AddPoint("far", 50, 300, 0);
            for (int j = 0; j < 3; j++)
                for (int i = 0; i < 3; i++)
                    dtm.AddPoint("P", 50 * i, 50 * j, 0);
            dtm.Triangulate();
            sDtmLite lite = dtm.generateDTMlite();
            Assert.Contains(lite.triangleList, t => t.v0 == 0 || t.v1 == 0 || t.v2 == 0);
            // 10000 for the grid square, plus a triangle with a 100 m base and 200 m height up to
            // the far point, another 10000.
            Assert.Equal(20000, lite.triangleList.Sum(t => Area(t, lite.vertexList)), 6);
        }

        [Fact]
        public void CentroidsStayExactAtSurveyCoordinates()
        {
            var dtm = new sDtm();
            dtm.importFromTopoPoints(sExternalTriangulators.GenerateOrthogonalGridWithJitter(350000, 4500000, 8, 8, 10, 10, 6));
            dtm.Triangulate();
            foreach (sDtmTriangleL t in dtm.generateDTMlite().triangleList)
            {
                sDtmVertexL c = dtm.GetTriangleCentroid(t.id);
                int[] corners = { t.v0, t.v1, t.v2 };
                // Each centroid must match the plain average of its three corners to 6 decimals,
                // even with coordinates in the hundreds of thousands.
                Assert.Equal(corners.Average(i => dtm.GetPoint(i).x), c.x, 6);
                Assert.Equal(corners.Average(i => dtm.GetPoint(i).y), c.y, 6);
            }
        }

        [Fact]
        public void SearchesFollowANewTriangulation()
        {
            sDtm dtm = GridDtm();
            // (2.3, 1.6) lies inside the cell from (2, 1) to (3, 2) and off both of its possible
            // diagonals, so exactly one triangle holds it.
            Assert.Single(dtm.FindTriangleContainingPointInRange(new sDtmVertexL { x = 2.3, y = 1.6 }, true, 2));
            for (int i = 0; i < 4; i++)
                dtm.AddPoint("N", i + 0.5, i + 0.3, 0);
            dtm.Triangulate();
            foreach (sDtmTriangleL t in dtm.generateDTMlite().triangleList)
                Assert.Contains(dtm.FindTriangleContainingPointInRange(dtm.GetTriangleCentroid(t.id), true, 2), f => f.id == t.id);
        }

        [Fact]
        public void QueriesFindTheTriangleAndInterpolateItsPlane()
        {
            sDtm dtm = GridDtm();
            var p = new sDtmVertexL { x = 2.3, y = 1.6 };
            sDtmTriangleL tri = dtm.FindTriangleContainingPointInRange(p, true, 2).Single();
            // Every grid height lies on Plane and interpolation is linear inside a triangle, so it
            // reproduces Plane, here 10.75.
            Assert.Equal(Plane(2.3, 1.6), dtm.InterpolatePointElevationInTriangle(p.x, p.y, tri.id), 9);
            // (9, 9) lies well outside the 4 by 4 grid.
            Assert.Empty(dtm.FindTriangleContainingPointInRange(new sDtmVertexL { x = 9, y = 9 }, true, 2));
            // Only 32 triangles exist, so id 999 is unknown and the result falls back to 0.
            Assert.Equal(0, dtm.InterpolatePointElevationInTriangle(1, 1, 999));

            sDtmVertexL centroid = dtm.GetTriangleCentroid(tri.id);
            Assert.Single(dtm.FindTriangleContainingPointInRange(centroid, true, 2), t => t.id == tri.id);
            double mean = new[] { tri.v0, tri.v1, tri.v2 }.Average(i => dtm.GetPoint(i).z);
            // At the centroid each corner weighs one third, so the height is the mean of the
            // corner heights.
            Assert.Equal(mean, dtm.InterpolatePointElevationInTriangle(centroid.x, centroid.y, tri.id), 9);

            sDtmEdge edge = dtm.GetEdge(tri.getEdgeKey(0));
            // The edge stored under the triangle's first edge key lists this triangle on one of
            // its two sides.
            Assert.Contains(tri.id, new[] { edge.GetTriangleIndex(0), edge.GetTriangleIndex(1) });
            Assert.Equal(2, dtm.GetEdgePoints(tri.getEdgeKey(0)).Length);
        }

        [Fact]
        public void SplitByLineInsertsPointsOnTheSurface()
        {
            sDtm dtm = GridDtm();
            var start = new sDtmVertexL { x = 0.5, y = 0.6 };
            var end = new sDtmVertexL { x = 3.5, y = 2.6 };
            sDtmVertexL crossing;
            // The line y = 0.6 + 2/3 (x - 0.5) meets x = 1, 2 and 3 at y = 0.93, 1.6 and 2.27, and
            // meets y = 1 and 2 at x = 1.1 and 2.6, none of them at a grid point. Those five grid
            // line crossings alone make the count at least 5, before any diagonals.
            int crossed = dtm.GetEdgesList().Count(e => sDtm.LineSegementsIntersect(dtm.GetPoint(e.v0), dtm.GetPoint(e.v1), start, end, out crossing));
            // With the last argument true the points are committed into the mesh; they come back
            // in order from start to end.
            List<sDtmVertexL> points = dtm.SplitByLine(start, end, true, true, true);
            Assert.Equal(0.5, points.First().x, 9);
            Assert.Equal(3.5, points.Last().x, 9);
            sDtmLite lite = dtm.generateDTMlite();
            Assert.Equal(16, lite.triangleList.Sum(t => Area(t, lite.vertexList)), 9);
            // Both ends and every crossing of a mesh edge become vertices on the surface.
            Assert.True(crossed >= 5);
            // No crossing falls on an existing vertex, so each adds exactly one: 25 grid points,
            // the 2 ends and one per crossed edge.
            Assert.Equal(25 + 2 + crossed, lite.vertexList.Count);
            // Splitting leaves no badly shaped triangle behind.
            Assert.Equal(0, dtm.DisableBadTriangles());
            foreach (sDtmVertexL p in points)
            {
                // Each returned point takes its height from the surface, which here is Plane.
                Assert.Equal(Plane(p.x, p.y), p.z, 9);
                Assert.Contains(lite.vertexList, v => v.CheckCoincidence(p, true));
            }

            // Without commit the mesh stays as it was.
            sDtm other = GridDtm();
            // The line runs right to left along y = 0.5 and crosses x = 3, 2 and 1, so together
            // with its two ends it yields at least 5 points.
            List<sDtmVertexL> preview = other.SplitByLine(new sDtmVertexL { x = 3.5, y = 0.5 }, new sDtmVertexL { x = 0.5, y = 0.5 }, true, true, false);
            // The points come back in order from p1 to p2, named P0, P1 and so on.
            Assert.True(preview.Count >= 5);
            Assert.Equal(Enumerable.Range(0, preview.Count).Select(i => "P" + i), preview.Select(p => p.Name));
            Assert.Equal(3.5, preview[0].x, 9);
            Assert.Equal(0.5, preview.Last().x, 9);
            // Consecutive x values never increase, which confirms the order from the first point.
            Assert.All(preview.Zip(preview.Skip(1), (a, b) => a.x - b.x), d => Assert.True(d >= 0));
            Assert.Equal(32, other.generateDTMlite().triangleList.Count);
        }

        [Fact]
        public void SplitByPolygonInsertsEveryCorner()
        {
            sDtm dtm = GridDtm();
            // No corner lies on a grid line or a cell diagonal.
            var square = new List<sVector3> { new sVector3(1.3, 1.4), new sVector3(2.6, 1.3), new sVector3(2.7, 2.6), new sVector3(1.4, 2.7) };
            // With true, the corners end up as mesh vertices, as the checks below confirm.
            List<sDtmVertexL> points = dtm.SplitByPolygon(square, true);
            foreach (sVector3 corner in square)
                Assert.Contains(points, p => p.CheckCoincidence(corner, false));
            sDtmLite lite = dtm.generateDTMlite();
            // Inserting points inside the grid leaves the covered area at 16.
            Assert.Equal(16, lite.triangleList.Sum(t => Area(t, lite.vertexList)), 9);
            foreach (sVector3 corner in square)
                Assert.Contains(lite.vertexList, v => v.CheckCoincidence(corner, false));
        }

        [Fact]
        public void BreaklinesFollowPointsAndFindTheEdgesTheyCross()
        {
            sDtm dtm = GridDtm();
            // The middle corner misses every point and is skipped: the breakline runs from point
            // 0 at (0,0) to point 14 at (4,2), through point 7 at (2,1).
            dtm.BreaklineEntitiesSource.Add(new sBreakline
            {
                Polyline = new List<sVector2> { new sVector2(0, 0), new sVector2(2.2, 1.3), new sVector2(4, 2) },
                isClosed = false
            });
            dtm.GenerateBreaklinesFromSource(true);
            List<edgeKey> affected = dtm.GetAffectedEdges();
            Assert.Contains(new edgeKey(1, 6), affected);     // x = 1 crossed at (1, 0.5)
            Assert.Contains(new edgeKey(8, 13), affected);    // x = 3 crossed at (3, 1.5)
            Assert.DoesNotContain(new edgeKey(2, 7), affected);  // touches the breakline at point 7
            Assert.DoesNotContain(new edgeKey(0, 1), affected);
            // Points 0, 7 and 14 all lie on y = x / 2, so the breakline is the single straight
            // segment from point 0 to point 14, and every affected edge must cross it.
            foreach (edgeKey k in affected)
            {
                sDtmVertexL[] ends = dtm.GetEdgePoints(k);
                sDtmVertexL crossing;
                Assert.True(sDtm.LineSegementsIntersect(ends[0], ends[1], dtm.GetPoint(0), dtm.GetPoint(14), out crossing));
            }
        }

        [Fact]
        public void EdgesBetweenTwoPointsChainThePointsOnTheLine()
        {
            sDtm dtm = GridDtm();
            // 24 is (4, 4) and 0 is (0, 0). The chain runs down the diagonal through (3, 3), (2,
            // 2) and (1, 1), so the grid's diagonals run in that direction, and each edge is
            // written from the end reached first.
            List<sDtmEdge> chain = dtm.GetEdgesBetween(24, 0);
            Assert.Equal(new[] { "24-18", "18-12", "12-6", "6-0" }, chain.Select(e => e.v0 + "-" + e.v1));
            // Neighbours joined by one edge give a chain of one.
            Assert.Equal(new[] { "0-1" }, dtm.GetEdgesBetween(0, 1).Select(e => e.v0 + "-" + e.v1));
        }

        [Fact]
        public void TrianglesGiveContoursIsoPolygonsNormalAndShape()
        {
            var v = new List<sDtmVertexL>
            {
                new sDtmVertexL { x = 0, y = 0, z = 0 },
                new sDtmVertexL { x = 0, y = 4, z = 1 },
                new sDtmVertexL { x = 4, y = 0, z = 2.5 },
            };
            var tri = new sDtmTriangleL { v0 = 0, v1 = 1, v2 = 2, isActive = true };
            // Heights 0, 1 and 2.5 with a 1 m interval cut the triangle at levels 1 and 2, listed
            // from the top down.
            List<List<sVector3>> contours = tri.GetContourLines(1, v);
            Assert.Equal(new[] { 2.0, 1.0 }, contours.Select(c => c[0].z));
            Assert.All(contours, c => Assert.Equal(c[0].z, c[1].z));
            // The level 2 line starts on the edge from (0,0,0) to (4,0,2.5), 2 / 2.5 = 0.8 of the
            // way along, at x = 3.2.
            Assert.Equal(3.2, contours[0][0].x, 9);
            List<List<sVector3>> bands = tri.GetIsoPolys(1, v);
            // The bands are 2 to 2.5, 1 to 2 and 0 to 1, highest first.
            Assert.Equal(3, bands.Count);
            Assert.Equal(2.5, bands[0].Max(p => p.z));
            Assert.Equal(0, bands[2].Min(p => p.z));
            // A lowest vertex below zero and between levels: its band is split at -1 as well.
            var low = new List<sDtmVertexL> { new sDtmVertexL { x = 0, y = 0, z = -1.5 }, v[1], v[2] };
            // Here the bands are -1.5 to -1, -1 to 0, 0 to 1, 1 to 2 and 2 to 2.5.
            Assert.Equal(5, tri.GetIsoPolys(1, low).Count);

            // Going (0,0), (0,4), (4,0), the cross product of the two sides is 0 * 0 - 4 * 4 =
            // -16, a clockwise turn.
            Assert.True(tri.isClockwise(ref v));
            // In this clockwise order the plain cross product (v1 - v0) x (v2 - v0) points down,
            // yet the normal comes back with z = 1, pointing up with unit length.
            sVector3 normal = new sDtmTriangleL { v0 = 0, v1 = 1, v2 = 2 }.GetNormal(new List<sDtmVertexL>
            {
                new sDtmVertexL { x = 0, y = 0 }, new sDtmVertexL { x = 0, y = 1 }, new sDtmVertexL { x = 1, y = 0 },
            });
            Assert.Equal(1, normal.z, 9);
            // The triangle with sides 4, 4 and 5.66 is well shaped at ratio 0.49.
            Assert.False(tri.CheckBadShape(0.49, v));
            // Moving the third corner to (0.1, 8.1) makes it nearly collinear with the other two,
            // a sliver that the same test flags.
            v[2].x = 0.1;
            v[2].y = 8.1;
            Assert.True(tri.CheckBadShape(0.49, v));
        }

        [Fact]
        public void DtmLiteSavesLoadsFlipsAndNormalizes()
        {
            sDtmLite lite = GridDtm().generateDTMlite();
            // Turning one triangle round gives normalizeTriangles below at least one winding to
            // correct.
            lite.triangleList[0].reverseDirection();
            string file = System.IO.Path.GetTempFileName();
            // The lite mesh is saved to a temporary file and read back both by path and through an
            // open stream.
            Assert.True(lite.exportToXML(file));
            sDtmLite loaded = sDtmLite.importFromXML(file);
            Assert.Equal(32, loaded.triangleList.Count);
            Assert.Equal(lite.vertexList[7].z, loaded.vertexList[7].z);
            using (var stream = System.IO.File.OpenRead(file))
                Assert.Equal(25, sDtmLite.importFromXMLstream(stream).vertexList.Count);
            System.IO.File.Delete(file);
            // Once the file is gone, loading by path returns null instead of throwing.
            Assert.Null(sDtmLite.importFromXML(file));

            int flipped = loaded.normalizeTriangles(true);
            Assert.InRange(flipped, 1, 32);
            // A second pass finds nothing left to turn, while the other setting turns all 32 the
            // other way.
            Assert.Equal(0, loaded.normalizeTriangles(true));
            Assert.Equal(32, loaded.normalizeTriangles(false));

            double z = loaded.vertexList[7].z;
            loaded.flipYZ();
            // After flipYZ the old height is found in y.
            Assert.Equal(z, loaded.vertexList[7].y);
            // Building triangles tagged as elements are told apart from wall triangles.
            Assert.NotEqual(sBuildingMeshTriangleL.TYPE_WALL, sBuildingMeshTriangleL.TYPE_ELEMENT);
        }

        [Fact]
        public void GridsGenerateAndTriangulate()
        {
            List<sTopoPoint> grid = sExternalTriangulators.GenerateOrthogonalGrid(10, 20, 4, 3, 2, 5);
            Assert.Equal(12, grid.Count);
            Assert.Equal(12, grid[5].x);
            Assert.Equal(25, grid[5].y);
            Assert.Equal("6", grid[5].Name);
            sDtmLite lite = sExternalTriangulators.TriangulatePointGrid(grid, 4);
            Assert.Equal(12, lite.triangleList.Count);
            Assert.Equal(60, lite.triangleList.Sum(t => Area(t, lite.vertexList)), 9);
            Assert.Throws<Exception>(() => sExternalTriangulators.TriangulatePointGrid(grid, 5));

            List<sTopoPoint> jittered = sExternalTriangulators.GenerateOrthogonalGridWithJitter(0, 0, 4, 3, 2, 5, 0.5);
            Assert.All(jittered.Zip(grid, (a, b) => Math.Abs(a.x - b.x + 10) + Math.Abs(a.y - b.y + 20)), d => Assert.True(d <= 0.5));
        }

        [Fact]
        public void ClearVertexListDropsPointsOnTheSameSpot()
        {
            var list = new List<sDtmVertexL>
            {
                new sDtmVertexL { id = 0, x = 1, y = 1, z = 5 },
                new sDtmVertexL { id = 1, x = 1.005, y = 1, z = 9 },
                new sDtmVertexL { id = 2, x = 1.02, y = 1 },
                new sDtmVertexL { id = 3, x = 1, y = 1.001 },
            };
            Assert.Equal(new[] { 0, 2 }, sDtmVertexL.ClearVertexList(list, 0.01, false).Select(v => v.id));
            Assert.Equal(new[] { 0 }, sDtmVertexL.ClearVertexList(list, 0.03, false).Select(v => v.id));
            Assert.Equal(new[] { 0, 1, 2 }, sDtmVertexL.ClearVertexList(list, 0.001, false).Select(v => v.id));
            Assert.Equal(new[] { 0, 1, 2, 3 }, sDtmVertexL.ClearVertexList(list, 0.01, true).Select(v => v.id));
        }
    }
}
