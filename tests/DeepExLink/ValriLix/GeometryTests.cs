/*
 * Checks the geometry helpers the terrain code works with, each against results worked by hand
 * from small shapes, such as an L shaped polygon and a right triangle with legs of 4. The facts
 * cover coordinate file import, ear clipping, point in triangle and barycentric tests, and segment
 * and line equation intersections. The last fact follows site model points through AddPointsToDtm
 * and Triangulate into a mesh whose interpolated heights must match the plane the points were
 * placed on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeepExLink;
using ValriLix;
using ValriLix.Dtm;
using ValriLix.Entities;
using ValriLix.sMath;
using Xunit;

namespace ScientificComputing.Tests.DeepExLink.ValriLix
{
    public class GeometryTests
    {
        [Fact]
        public void CoordinateFilesReadCommasTabsSpacesAndQuotes()
        {
            // The data file is read from Data next to the test binaries, so it must be copied to
            // the output folder.
            List<sTopoPoint> points = FileIO.Import.ImportCoordFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "coordinates.txt"));
            Assert.Equal(new[] { "S1", "P1", "P2", "T3" }, points.Select(p => p.Name));
            Assert.Equal(2000.25, points[0].y);
            Assert.Equal(101.5, points[1].z);
            Assert.Equal("TOP OF WALL", points[2].pcode);
            Assert.Equal(1000, points[3].x);
            Assert.Equal(new[] { true, false, false, true }, points.Select(p => p.isStation));

            string bad = Path.GetTempFileName();
            // A value that won't parse as a number makes the import throw FormatException instead
            // of skipping the line.
            File.WriteAllText(bad, "P9,1.5,abc,3,X\n");
            Assert.Throws<FormatException>(() => FileIO.Import.ImportCoordFile(bad));
            File.Delete(bad);
        }

        static double Area(double[] a, double[] b, double[] c)
        {
            return Math.Abs((b[0] - a[0]) * (c[1] - a[1]) - (c[0] - a[0]) * (b[1] - a[1])) / 2;
        }

        [Fact]
        public void EarClippingTriangulatesAConcavePolygon()
        {
            // An L shape of area 12 whose reflex corner is at (2, 2).
            var outline = new[] { new[] { 0.0, 0 }, new[] { 4.0, 0 }, new[] { 4.0, 2 }, new[] { 2.0, 2 }, new[] { 2.0, 4 }, new[] { 0.0, 4 } };
            var polyline = new Triangulations.triangulationPolyline();
            foreach (double[] p in outline) polyline.AddVertex(p[0], p[1]);
            List<int[]> triangles = polyline.GenerateTriangles();
            // Six corners clip into 6 - 2 = 4 triangles, and their areas must add up to exactly
            // 12, so none overlaps or spills outside.
            Assert.Equal(4, triangles.Count);
            Assert.Equal(12, triangles.Sum(t => Area(outline[t[0]], outline[t[1]], outline[t[2]])), 9);
            // No triangle reaches into the notch beyond the reflex corner.
            Assert.All(triangles, t => Assert.False(CalculationsPolygon.PointInTriangle(new[] { 3.0, 3 }, outline[t[0]], outline[t[1]], outline[t[2]], true)));
            // A second call returns the same 4, so generating does not use up the polyline's
            // vertices.
            Assert.Equal(4, polyline.GenerateTriangles().Count);

            // Every ear of a convex polygon is found: the last one, and those past a thousand tries.
            foreach (int corners in new[] { 6, 1200 })
            {
                var convex = new Triangulations.triangulationPolyline();
                // The corners are evenly spaced on a circle of radius 6, so every corner is
                // convex.
                for (int i = 0; i < corners; i++) convex.AddVertex(6 * Math.Cos(i * 2 * Math.PI / corners), 6 * Math.Sin(i * 2 * Math.PI / corners));
                Assert.Equal(corners - 2, convex.GenerateTriangles().Count);
            }
        }

        [Fact]
        public void PointsInTrianglesCountOnEdgesOnlyWhenAsked()
        {
            double[] a = { 0, 0 }, b = { 4, 0 }, c = { 0, 4 };
            Assert.True(CalculationsPolygon.PointInTriangle(new[] { 1.0, 1 }, a, b, c, false));
            // (2, 0) lies on edge a-b, so it counts only when the last argument is true.
            Assert.True(CalculationsPolygon.PointInTriangle(new[] { 2.0, 0 }, a, b, c, true));
            Assert.False(CalculationsPolygon.PointInTriangle(new[] { 2.0, 0 }, a, b, c, false));
            Assert.False(CalculationsPolygon.PointInTriangle(new[] { 5.0, 0 }, a, b, c, true));
            // (3, 3) is outside because x + y = 6 exceeds 4, and passing the corners in the other
            // order does not change that.
            Assert.False(CalculationsPolygon.PointInTriangle(new[] { 3.0, 3 }, a, c, b, true));
            // (1, 1) lies left of the direction from a to b and gives 1; (1, -1) lies on the right
            // and gives -1.
            Assert.Equal(1, CalculationsLine.WhichSide(new[] { 1.0, 1 }, a, b));
            Assert.Equal(-1, CalculationsLine.WhichSide(new[] { 1.0, -1 }, a, b));

            // In this right triangle the weight of b is x / 4 = 0.25, of c is y / 4 = 0.5, and a
            // takes the rest, 0.25.
            double[] w = CalculationsPolygon.BarycentricCoordsTriangle(new[] { 1.0, 2 }, a, b, c);
            Assert.Equal(new[] { 0.25, 0.25, 0.5 }, w.Select(x => Math.Round(x, 12)));
            // (4, 4) gives 1 for b and c and -1 for a: the weights still add to 1, and the
            // negative one marks the point as outside.
            double[] outside = CalculationsPolygon.BarycentricCoordsTriangle(new[] { 4.0, 4 }, a, b, c);
            Assert.Equal(1, outside.Sum(), 12);
            Assert.True(outside[0] < 0);
        }

        [Fact]
        public void SegmentsCrossInsideBothAndNotAtSharedEnds()
        {
            var line = new sLine(new sVector3(0, 0, 0), new sVector3(4, 0, 8));
            // The crossing at x = 1 is a quarter of the way along, so z is interpolated from 0 to
            // 8 as 2.
            sVector3 crossing = line.CalcIntersectionWithLineContained(new sLine(new sVector3(1, -1), new sVector3(1, 1)), true, 6);
            Assert.Equal(1, crossing.x, 9);
            Assert.Equal(0, crossing.y, 9);
            Assert.Equal(2, crossing.z, 9);
            // x = 5 lies beyond the end at x = 4.
            Assert.Null(line.CalcIntersectionWithLineContained(new sLine(new sVector3(5, -1), new sVector3(5, 1)), false, 6));
            // Parallel segments give null.
            Assert.Null(line.CalcIntersectionWithLineContained(new sLine(new sVector3(0, 1), new sVector3(4, 1)), false, 6));
            var fromEnd = new sLine(new sVector3(4, 0), new sVector3(5, 3));
            // fromEnd starts exactly at the line's end point (4, 0). With true that shared end
            // does not count; with false it does.
            Assert.Null(line.CalcIntersectionWithLineContained(fromEnd, true, 3));
            Assert.NotNull(line.CalcIntersectionWithLineContained(fromEnd, false, 3));

            // A point 0.0005 off the line is within the 1e-3 tolerance, so it counts as on the
            // line.
            Assert.Equal(0, line.PointOnWichSide(new sVector3(2, 0.0005), 1e-3));
            Assert.Equal(1, line.PointOnWichSide(new sVector3(2, 1), 1e-3));
            Assert.Equal(-1, line.PointOnWichSide(new sVector3(2, -1), 1e-3));
        }

        [Fact]
        public void LineEquationsIntersect()
        {
            var rising = new sLineEquation(new sVector2(0, 0), new sVector2(1, 1));
            var falling = new sLineEquation(new sVector2(0, 4), new sVector2(4, 0));
            // y = x and y = 4 - x meet at (2, 2).
            sVector2 p = rising.IntersectXY(falling);
            Assert.Equal(2, p.x, 9);
            Assert.Equal(2, p.y, 9);
            var vertical = new sLineEquation(new sVector2(3, 0), new sVector2(3, 5));
            Assert.True(vertical.V);
            // The vertical works from either side: y = 4 - 3 = 1 on the falling line and y = 3 on
            // the rising one.
            Assert.Equal(1, falling.IntersectXY(vertical).y, 9);
            Assert.Equal(3, vertical.IntersectXY(rising).y, 9);
            // Two verticals, and two lines of slope 1, are parallel and give null.
            Assert.Null(vertical.IntersectXY(new sLineEquation(new sVector2(1, 0), new sVector2(1, 2))));
            Assert.Null(rising.IntersectXY(new sLineEquation(new sVector2(0, 1), new sVector2(2, 3))));
            // Solving 3.5 = 4 - x gives 0.5.
            Assert.Equal(0.5, falling.getX(3.5), 9);
        }

        [Fact]
        public void SiteModelPointsBecomeATerrainMesh()
        {
            var project = new DeepExProject();
            SiteModelDx model = project.CurrentModel();
            // 16 points from (100, 200) to (115, 215), 5 m apart, are then raised onto the plane z
            // = 0.1x + 0.2y through ActivePoints; the checks below depend on these edits reaching
            // the mesh.
            model.AddTopoPointCollection(sExternalTriangulators.GenerateOrthogonalGrid(100, 200, 4, 4, 5, 5));
            foreach (sTopoPoint p in model.ActivePoints().Points) p.z = 0.1 * p.x + 0.2 * p.y;
            // The extra point lies at the centre of a cell and on the same plane.
            model.AddTopoPoint(new sTopoPoint { Name = "extra", x = 107.5, y = 212.5, z = 0.1 * 107.5 + 0.2 * 212.5 });

            var dtm = new sDtm();
            SiteModelDx.AddPointsToDtm(dtm, model.ActivePoints());
            dtm.Triangulate();
            var at = new sDtmVertexL { x = 111, y = 204 };
            sDtmTriangleL tri = dtm.FindTriangleContainingPointInRange(at, true, 10).Single();
            // All 17 heights lie on the plane, so linear interpolation at (111, 204) gives 11.1 +
            // 40.8 = 51.9.
            Assert.Equal(0.1 * 111 + 0.2 * 204, dtm.InterpolatePointElevationInTriangle(at.x, at.y, tri.id), 9);
            Assert.Equal(17, dtm.generateDTMlite().vertexList.Count);
            // The extra point, added after the 16 grid points, ends up as vertex 16.
            Assert.Equal("extra", dtm.GetPoint(16).Name);
        }
    }
}
