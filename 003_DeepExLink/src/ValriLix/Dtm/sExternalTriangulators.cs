/*
 * Generates test point sets on a regular grid, with or without random offsets. It also
 * triangulates a row-major grid of points directly into an sDtmLite by splitting each cell into
 * two triangles.
 */
using ValriLix.Entities;
using ValriLix.Dtm;
using System;
using System.Collections.Generic;

namespace ValriLix.Dtm
{
    public class sExternalTriangulators
    {
        /// <summary>
        /// Points go row by row from (startX, startY) with z 0, and their names count up from 1 in
        /// that order.
        /// </summary>
        public static List<sTopoPoint> GenerateOrthogonalGrid(double startX, double startY, int pointsX, int pointsY, double stepX, double stepY)
        {
           var ptList = new List<sTopoPoint>();
            int counter = 1;
            // Generate points in a grid pattern
            for (int i = 0; i < pointsY; i++) // Loop to create rows
            {
                for (int j = 0; j < pointsX; j++) // Loop to create columns
                {
                    var newpt = new sTopoPoint(new sVector2(startX + (j * stepX), startY + (i * stepY)));
                    newpt.Name = counter.ToString();
                    ptList.Add(newpt);
                    counter++;
                }
            }
            return ptList;
        }
        public static List<sTopoPoint> GenerateOrthogonalGridWithJitter(double startX, double startY, int pointsX,int pointsY,
            double stepX, double stepY, double jitter)
        {
            Random random = new Random();
            var ptList = new List<sTopoPoint>();
            int counter = 1;
            // Generate points in a grid pattern
            for (int i = 0; i < pointsY; i++) // Loop to create rows
            {
                for (int j = 0; j < pointsX; j++) // Loop to create columns
                {
                    // Each coordinate is moved by a uniform offset in [-jitter/2, jitter/2); a new
                    // Random is created on each call.
                    var newpt = new sTopoPoint(new sVector2( startX + (j * stepX) + ((random.NextDouble() - 0.5) * jitter), startY + (i * stepY) + ((random.NextDouble() - 0.5) * jitter)));
                    newpt.Name = counter.ToString();
                    ptList.Add(newpt);
                    counter++;
                }
            }

            return ptList;
        }
        public static sDtmLite TriangulatePointGrid(List<sTopoPoint> ptList, int pointsPerRow)
        {
            
            sDtmLite dtm = new sDtmLite();
            // Copy point list into DTM vertex list
            for (int i = 0; i < ptList.Count; i++)
            {
                var vt = new sDtmVertexL() { x = ptList[i].x, y = ptList[i].y, z = ptList[i].z,id=i };
                dtm.vertexList.Add(vt);
            }

            int totalpoints, numRowsFit, triangleId;
            totalpoints = ptList.Count;
            // Requires the points in row-major order with pointsPerRow per row. A remainder
            // throws, and pointsPerRow 0 throws DivideByZeroException from the integer division.
            numRowsFit = totalpoints / pointsPerRow; 
            if ((numRowsFit * pointsPerRow) != totalpoints)
			{
                throw  new System.Exception("Points cannot be divided with no remainder");
			}
            triangleId = 0;
            for (int i = 0; i < numRowsFit - 1; i++)
            {
                for (int j = 0; j < pointsPerRow - 1; j++)
                {
                    // s1 and s2 are a cell's pair in row i and s3 and s4 the pair in row i+1, and
                    // the cell is cut along the s2-s3 diagonal. With 3 points per row and 6 points
                    // this gives (0,3,1), (1,3,4), (1,4,2), (2,4,5) with ids 0 to 3, all clockwise
                    // when both steps are positive.
                    int s1 = j + (i * pointsPerRow);
                    int s2 = s1 + 1;
                    int s3 = j + ((i + 1) * pointsPerRow);
                    int s4 = s3 + 1;

                    sDtmTriangleL tri1 = new sDtmTriangleL() { v0 = s1, v1 = s3, v2 = s2, id= triangleId, isActive = true };
                    sDtmTriangleL tri2 = new sDtmTriangleL() { v0 = s2, v1 = s3, v2 = s4 , id= triangleId + 1,isActive = true};
                    
                    dtm.triangleList.Add(tri1);
                    dtm.triangleList.Add(tri2);
                    triangleId += 2;
                }
            }
            return dtm;
        }
    }
}
