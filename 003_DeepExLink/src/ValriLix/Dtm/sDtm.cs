/*
 * Keeps a terrain model as vertices and triangles keyed by id, triangulates the vertices, and
 * derives an edge dictionary that records which triangles share each edge. A vertex-to-triangle
 * index and a sorted point search (SortedPoints) let a point be located in its triangles without
 * scanning the whole mesh. Lines and polygons are cut into the mesh by inserting vertices at their
 * ends and at every edge crossing, replacing triangles and rebuilding the edges and the index
 * after each insertion. Breakline polylines are snapped to existing vertices and compared with
 * mesh edges. Edge queries need PopulateEdgeDictionary to have run after the last change to the
 * triangles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValriLix.Entities;

namespace ValriLix.Dtm
{
    public class sDtm : sDtmLite, VertexProvider
    {
        /// <summary>
        /// Indexed by vertex id, each slot lists the ids of the triangles that use that vertex; the
        /// array has terrainPoints.Count slots, so vertex ids must lie in 0..Count-1 when it is
        /// built.
        /// </summary>
        private List<int>[] vertexBelongsToTrig;
        /// <summary>
        /// Built with this object as its VertexProvider; InitializePointSearch must fill its sorted
        /// lists before range or id lookups on it are meaningful.
        /// </summary>
        private BinarySearch3D SortedPoints;
        /// <summary>
        /// Looks a vertex up by its id (the key in terrainPoints), not by its position in
        /// vertexList.
        /// </summary>
        public sVector3 GetPointByIndex(int index) { return terrainPoints[index]; }
        public List<int> GetPointIndicesList() { return terrainPoints.Keys.ToList(); }

        /// <summary>
        /// Ratio limit passed to CheckBadShape by both triangle-disabling methods.
        /// </summary>
        public double TriangleSideRatioMax = 0.49;
        public double TriangleSideRatioMin = 0.05;
        public double ContourStep = 0.5;
        /// <summary>
        /// The disabling cascade returns once depth exceeds this, so with 100 it runs through
        /// depths 0 to 100.
        /// </summary>
        public int DisableAdjacentMaxDepth = 100;
        /// <summary>
        /// Half-size of the search window around a split endpoint; only vertices inside it
        /// contribute candidate triangles.
        /// </summary>
        public double VertexSearchRange = 200.0;

        /// <summary>
        /// The code adds vertices through this manager and then reads them from both vertexList and
        /// terrainPoints, so it relies on the manager keeping the two in step.
        /// </summary>
        ListManagerID<int, sDtmVertexL> VertexListManager = new ListManagerID<int, sDtmVertexL>();
        ListManagerID<int, sDtmTriangleL> TriangleListManager = new ListManagerID<int, sDtmTriangleL>();

        /// <summary>
        /// Vertex id to vertex; the owner of every point in the model.
        /// </summary>
        private Dictionary<int, sDtmVertexL> terrainPoints = new Dictionary<int, sDtmVertexL>();
        /// <summary>
        /// Triangle id to triangle; splits remove the old id and add fresh ids above the current
        /// maximum.
        /// </summary>
        private Dictionary<int, sDtmTriangleL> triangleDictionary = new Dictionary<int, sDtmTriangleL>();
        /// <summary>
        /// Derived from triangleDictionary by PopulateEdgeDictionary; each entry lists the triangle
        /// ids using that edge.
        /// </summary>
        private Dictionary<edgeKey, sDtmEdge> edgeDictionary = new Dictionary<edgeKey, sDtmEdge>();

        public List<sBreakline> Boundaries = new List<sBreakline>();

        /// <summary>
        /// Polylines turned into edges in Breaklines by GenerateBreaklinesFromSource.
        /// </summary>
        public List<sBreakline> BreaklineEntitiesSource = new List<sBreakline>();
        /// <summary>
        /// Vertex-id pairs that GenerateBreaklinesFromSource adds as extra breakline edges.
        /// </summary>
        List<sDtmEdge> BreaklinePairsSource = new List<sDtmEdge>(); //Serializing BreaklineEntities directly crams their references in the Entity pool
        /// <summary>
        /// Keyed by edgeKey so a segment reached from more than one polyline is stored once; the
        /// first edge added for a key is kept.
        /// </summary>
        Dictionary<edgeKey, sDtmEdge> Breaklines = new Dictionary<edgeKey, sDtmEdge>();

        public sDtm()
        {
            // The managers are bound to the dictionaries before any item is added, so every later
            // AddItem can reach them.
            VertexListManager.InitializeExternalDictionary(vertexList, terrainPoints);
            TriangleListManager.InitializeExternalDictionary(triangleList, triangleDictionary);
            SortedPoints = new BinarySearch3D(this);
        }

        public void Initialize()
        {

        }

        /// <summary>
        /// Cleared by Triangulate and set by InitializeSearches, so
        /// FindTriangleContainingPointInRange rebuilds the searches on first use after each new
        /// mesh.
        /// </summary>
        private bool SearchesInitialized = false;

        /// <summary>
        /// Point search first, then the vertex-to-triangle index; both read the current points and
        /// triangles.
        /// </summary>
        public void InitializeSearches()
        {
            InitializePointSearch();
            CreateVertexToTriangleIndex();
            SearchesInitialized = true;
        }

        /// <summary>
        /// Rebuilds the index from scratch, including inactive triangles; for example triangle 5
        /// with vertices 0, 3 and 7 appends 5 to the lists of vertices 0, 3 and 7.
        /// </summary>
        private void CreateVertexToTriangleIndex()
        {
            // A vertex id equal to or above the point count would fall outside this array, which
            // is why ids are kept contiguous from 0.
            vertexBelongsToTrig = new List<int>[terrainPoints.Count];
            for (int i = 0; i < terrainPoints.Count; i++)
            {
                vertexBelongsToTrig[i] = new List<int>();
            }

            foreach (sDtmTriangleL tr in triangleDictionary.Values)
            {
                for (int j = 0; j < 3; j++)
                {
                    // The stored value is the triangle id, the key in triangleDictionary, which
                    // the splits keep up to date.
                    vertexBelongsToTrig[tr.vertexIndex(j)].Add(tr.id);
                }
            }
        }

        private void InitializePointSearch()
        {
            SortedPoints.GenerateSortedLists();
        }

        /// <summary>
        /// Edges are rebuilt first, so the list matches the triangles as they are now.
        /// </summary>
        public List<sDtmEdge> GetEdgesList()
        {
            PopulateEdgeDictionary();
            return edgeDictionary.Values.ToList<sDtmEdge>();
        }

        /// <summary>
        /// Gives each vertex its position in vertexList as id and returns the old ids in that
        /// order; ids 10, 4, 7 become 0, 1, 2 and the result is [10, 4, 7], so result[i] is the old
        /// id of new vertex i.
        /// </summary>
        public List<int> RenumVertexIDs()
        {
            var result = new List<int>();
            for (int i = 0; i < vertexList.Count; i++)
            {
                result.Add(vertexList[i].id);
                vertexList[i].id = i;
            }
            // The points are keyed anew by their new ids.
            VertexListManager.InitializeExternalDictionary(vertexList, terrainPoints);
            return result;
        }

        /// <summary>
        /// Delauney triangulation of the currently loaded points in terrainPoints
        /// </summary>
        public void Triangulate()
        {
            //Delauney triangulation works based on array indices, so it is necessary to renumber the ids
            RenumVertexIDs();

            // The triangulator works on the vertices as numbered by RenumVertexIDs, so its vertex
            // indices equal the new ids.
            sDelauney trg = new sDelauney();
            trg.ImportTerrainFromVertexL(vertexList);
            trg.Triangulate();

            // Discards the previous triangles before the new ones are added.
            TriangleListManager.Reset(triangleList);

            int j = 0;
            // Any triangle using an index beyond the imported vertices is dropped, so only
            // triangles made entirely from terrain points are kept.
            int maxTerrainPointIDs = vertexList.Count - 1;
            // The loop bound is inclusive, so maxTriangles is the last triangle index and not a
            // count.
            for (int i = 0; i <= trg.maxTriangles; i++)
            {
                if (trg.triangles[i].v0 <= maxTerrainPointIDs 
                    && trg.triangles[i].v1 <= maxTerrainPointIDs
                    && trg.triangles[i].v2 <= maxTerrainPointIDs)
                {
                    var t = new sDtmTriangleL();
                    t.v0 = (int)trg.triangles[i].v0;
                    t.v1 = (int)trg.triangles[i].v1;
                    t.v2 = (int)trg.triangles[i].v2;
                    // Kept triangles get contiguous ids from 0 regardless of their index in the
                    // triangulator's array.
                    t.id = j;
                    t.isActive = true;
                    TriangleListManager.AddItem(triangleList, t);
                    j++;
                }
            }

            // Rebuilds edges from scratch so border detection in DisableBadTriangles sees the new
            // mesh, and lets the next query build the searches anew.
            PopulateEdgeDictionary();
            SearchesInitialized = false;
        }

        /// <summary>
        /// disable triangles that have a too acute or obtuse angle.
        /// They disable recursively, but up to a limit
        /// </summary>
        /// <returns>Number of triangles disabled</returns>
        public int DisableBadTriangles()
        {
            int result = 0;
            foreach (var tri in triangleDictionary.Values)
            {
                if (tri.isActive)
                {
                    if (TriangleHasFreeSide(tri))  //accept only at the edge of the dtm
                    {
                        if (tri.CheckBadShape(TriangleSideRatioMax, vertexList))
                        {
                            tri.isActive = false;
                            DisableAdjacentBadTriangles(tri, 0);
                            result++;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For each edge of the disabled triangle, looks at the triangles across it; a neighbour is
        /// disabled only if its own longest edge is one of this triangle's edges and it also fails
        /// CheckBadShape, and the cascade then continues from that neighbour one level deeper.
        /// </summary>
        public void DisableAdjacentBadTriangles(sDtmTriangleL triangle, int depth)
        {
            if (depth > DisableAdjacentMaxDepth) return;
            var triEdgeKeys = triangle.GetAllEdgeKeys();
            foreach (var k in triEdgeKeys)
            {
                var adjacentTriangles = GetTrianglesByEdge(k);
                foreach (var adjTri in adjacentTriangles)
                {
                    // GetTrianglesByEdge also returns the triangle itself, which is skipped by id.
                    if (adjTri.id == triangle.id) continue;
                    if (adjTri.isActive)
                    {
                        var k2 = adjTri.GetLargestEdgeKey(vertexList);
                        if (triangle.GetEdgeIndex(k2) > -1) //if this triangle still contains the current edge, adjacent triangle must also be disabled
                        {
                            if (adjTri.CheckBadShape(TriangleSideRatioMax, vertexList))
                            {
                                adjTri.isActive = false;
                                DisableAdjacentBadTriangles(adjTri, depth + 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every edge of the triangle must be in edgeDictionary, otherwise the indexer throws
        /// KeyNotFoundException, so edges must be populated after the last triangle change.
        /// </summary>
        public bool TriangleHasFreeSide(sDtmTriangleL tri)
        {
            for (int i = 0; i < 3; i++)
            {
                var e = edgeDictionary[tri.getEdgeKey(i)];
                if (e.HasFreeSide())
                {
                    return true;
                }
            }
            return false;
        }

        public sDtmVertexL GetPoint(int id)
        {
            return terrainPoints[id];
        }

        /// <summary>
        /// An empty model yields 0, so the first generated point id is 1.
        /// </summary>
        private int GetMaxPointKey()
        {
            if (terrainPoints.Count == 0) return 0;
            return terrainPoints.Keys.Max();
        }

        /// <summary>
        /// Enumerable.Max throws InvalidOperationException on an empty sequence, so splitting needs
        /// at least one triangle in the model.
        /// </summary>
        private int GetMaxTriangleKey()
        {
            return triangleDictionary.Keys.Max();
        }

        /// <summary>
        /// Indexes vertexList by vertex id, so it relies on ids matching list positions, as after
        /// RenumVertexIDs.
        /// </summary>
        public sDtmVertexL[] GetEdgePoints(edgeKey key)
        {
            var edge = edgeDictionary[key];
            return new sDtmVertexL[] { vertexList[edge.v0], vertexList[edge.v1] };
        }


        /// <summary>
        /// Unknown ids give null rather than an exception.
        /// </summary>
        public sDtmTriangleL GetTriangle(int id)
        {
            if (triangleDictionary.ContainsKey(id))
            {
                return triangleDictionary[id];
            }
            return null;
        }

        public sDtmVertexL GetTriangleCentroid(int trigID)
        {
            sDtmTriangleL tri = GetTriangle(trigID);
            if (tri == null) return null;
            return tri.GetCentroid2D(terrainPoints);
        }

        /// <summary>
        /// Weights the three vertex heights by the barycentric coordinates of (px, py); a point on
        /// v0 gives weights (1, 0, 0) and returns v0.z, and the midpoint of v1 and v2 gives (0,
        /// 0.5, 0.5) and returns their mean height. An unknown triangle id returns 0, which cannot
        /// be told apart from a real height of 0.
        /// </summary>
        public double InterpolatePointElevationInTriangle(double px, double py, int triangleID)
        {
            sDtmTriangleL tri = GetTriangle(triangleID);
            if (tri == null) return 0;
            sDtmVertexL v0 = GetPoint(tri.v0);
            sDtmVertexL v1 = GetPoint(tri.v1);
            sDtmVertexL v2 = GetPoint(tri.v2);
            var bar_coords = ValriLix.sMath.CalculationsPolygon.BarycentricCoordsTriangle(new double[] { px, py }, new double[] { v0.x, v0.y }, new double[] { v1.x, v1.y }, new double[] { v2.x, v2.y });
            return v0.z * bar_coords[0] + v1.z * bar_coords[1] + v2.z * bar_coords[2];
        }

        public sDtmEdge GetEdge(edgeKey key)
        {
            return edgeDictionary[key];
        }

        /// <summary>
        /// Access pt via reference
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="getNextKey"></param>
        /// <returns></returns>
        public int AddPoint(sDtmVertexL pt, bool getNextKey)
        {
            if (pt == null) return -1;
            if (getNextKey)
            {
                pt.id = GetMaxPointKey() + 1;
            }
            VertexListManager.AddItem(vertexList, pt);
            return pt.id;
        }

        public int AddPoint(string name, double px, double py, double pz)
        {
            sDtmVertexL pt = new sDtmVertexL() { Name = name, x = px, y = py, z = pz };
            return AddPoint(pt, true);
        }

        /// <summary>
        /// Tests every triangle in the dictionary, active or not, with pointInPolygon.
        /// </summary>
        public List<sDtmTriangleL> FindTriangleContainingPointOld(sDtmVertexL p, bool includingEdges)
        {
            var result = new List<sDtmTriangleL>();
            foreach (var kvp in triangleDictionary)
            {
                var tri = kvp.Value;
                if (pointInPolygon(new double[] { terrainPoints[tri.v0].x, terrainPoints[tri.v1].x, terrainPoints[tri.v2].x },
                                   new double[] { terrainPoints[tri.v0].y, terrainPoints[tri.v1].y, terrainPoints[tri.v2].y },
                                    p.x, p.y))
                {
                    result.Add(tri);
                }
            }
            return result;
        }



        /// <summary>
        /// Collects the vertices inside the search window around p, gathers every triangle using
        /// any of them, and keeps those whose outline contains p in x and y. Inactive triangles are
        /// included. SplitByLine reads two hits as a point on an edge shared by two triangles and
        /// one hit as a point inside a triangle.
        /// </summary>
        public List<sDtmTriangleL> FindTriangleContainingPointInRange(sDtmVertexL p, bool includingEdges, double range)
        {
            // The index is built lazily, again after each Triangulate; the splits call
            // CreateVertexToTriangleIndex themselves.
            if (!SearchesInitialized)
            {
                InitializeSearches();
            }

            // Passing p as both corners makes the search box a square around p widened by range.
            var closestVertices = SortedPoints.findPointsInRange(new sVector3(p.x, p.y), new sVector3(p.x, p.y), false, range);
            List<int> trianglesTested = new List<int>();
            foreach (int v in closestVertices)
            {
                // The returned values are used directly as vertex ids to index
                // vertexBelongsToTrig.
                List<int> trigForVertex = vertexBelongsToTrig[v];
                foreach (int t in trigForVertex)
                {
                    if (!trianglesTested.Contains(t))
                    {
                        trianglesTested.Add(t);
                    }
                }
            }
            var result = new List<sDtmTriangleL>();
            foreach (var t in trianglesTested)
            {
                sDtmTriangleL tri;
                // TryGetValue skips triangle ids in the index that the dictionary no longer holds.
                if (triangleDictionary.TryGetValue(t, out tri))
                {
                    if (tri != null)
                    {
                        if (pointInPolygon(new double[] { terrainPoints[tri.v0].x, terrainPoints[tri.v1].x, terrainPoints[tri.v2].x },
                                      new double[] { terrainPoints[tri.v0].y, terrainPoints[tri.v1].y, terrainPoints[tri.v2].y },
                                       p.x, p.y))
                        {
                            result.Add(tri);
                        }

                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies only the coordinates; id and name keep their defaults.
        /// </summary>
        public static sDtmVertexL DtmVertexFromTopoPoint(sTopoPoint pnt)
        {
            return new sDtmVertexL() { x = pnt.x, y = pnt.y, z = pnt.z };
        }

        /// <summary>
        /// Each vertex gets its position in ptList as id, starting from 0 on every call.
        /// </summary>
        public void importFromTopoPoints(List<sTopoPoint> ptList)
        {
            for (int i = 0; i < ptList.Count; i++)
            {
                var v = new sDtmVertexL() { x = ptList[i].x, y = ptList[i].y, z = ptList[i].z, id = i };
                VertexListManager.AddItem(vertexList, v);
            }
        }

        /// <summary>
        /// Clears the points and triangles, adds clones so later edits do not reach dtmLite, and
        /// rebuilds the edges from the new triangles.
        /// </summary>
        public void importFromDTMlite(sDtmLite dtmLite)
        {
            terrainPoints.Clear();
            foreach (var vertex in dtmLite.vertexList)
            {
                var v = vertex.getClone();
                VertexListManager.AddItem(vertexList, v);
            }
            triangleDictionary.Clear();
            foreach (var tri in dtmLite.triangleList)
            {
                var trc = tri.getClone();
                TriangleListManager.AddItem(triangleList, trc);
            }
            PopulateEdgeDictionary();
        }

        /// <summary>
        /// generated dtmLite for non contrast 3d view
        /// </summary>
        /// <returns></returns>
        public sDtmLite generateDTMlite()
        {
            var result = new sDtmLite();
            foreach (KeyValuePair<int, sDtmTriangleL> t in triangleDictionary)
            {
                sDtmTriangleL tri = t.Value;
                if (tri.isActive)
                {
                    result.triangleList.Add(tri.getClone());
                }
            }
            foreach (KeyValuePair<int, sDtmVertexL> t in terrainPoints)
            {
                sDtmVertexL vtx = t.Value;
                result.vertexList.Add(vtx);
            }
            return result;
        }

        /// <summary>
        /// Treats the polygon as closed: segment i runs to vertex (i + 1) % Count, so with three
        /// vertices the segments are 0-1, 1-2 and 2-0. Each segment inserts only its start point,
        /// since its end is the start of the next segment. Only x and y of the polygon are used.
        /// </summary>
        public List<sDtmVertexL> SplitByPolygon(List<sVector3> polygon, bool commitToDtm)
        {
            var result = new List<sDtmVertexL>();  //empty list because breaks must be inserted in order
            for (int i = 0; i < polygon.Count; i++)
            {
                var p1 = new sDtmVertexL() { x = polygon[i].x, y = polygon[i].y };
                var p2 = new sDtmVertexL() { x = polygon[(i + 1) % polygon.Count].x, y = polygon[(i + 1) % polygon.Count].y };
                result.AddRange(SplitByLine(p1, p2, true, false, commitToDtm));
            }
            return result;
        }

        /// <summary>
        /// Runs in three phases: insert p1, insert p2, then a vertex at every mesh edge the segment
        /// crosses. With commitToDtm false nothing is changed in the mesh and the same points are
        /// returned, numbered for preview. Endpoints with no containing triangle are not inserted
        /// and not returned.
        /// </summary>
        public List<sDtmVertexL> SplitByLine(sDtmVertexL p1, sDtmVertexL p2, bool insertP1, bool insertP2, bool commitToDtm)
        {
            var result = new List<sDtmVertexL>(); //empty list because breaks must be inserted in order

            List<sDtmVertexL> intersections;
            List<edgeKey> edgeKeys;

            //1)insert p1 If not coincident
            if (insertP1)
            {
                var p1Triangles = FindTriangleContainingPointInRange(p1, true, VertexSearchRange);
                // Two containing triangles means p1 lies on their shared edge; both are split on
                // that edge so the new vertex is used from both sides. The height comes from the
                // first triangle.
                if (p1Triangles.Count == 2)
                {
                    var p1LeftTrig = p1Triangles[0];
                    var p1RightTrig = p1Triangles[1];
                    p1.z = InterpolatePointElevationInTriangle(p1.x, p1.y, p1Triangles[0].id);
                    if (commitToDtm)
                    {
                        // AddPoint gives p1 a new id above all existing ones, and that id is the
                        // vertex index the splits use.
                        var v1p1Index = AddPoint(p1, true);
                        var commonEdges = sDtmTriangleL.FindCommonEdges(p1LeftTrig, p1RightTrig);
                        // Both triangles must report the common edge; if either index is negative
                        // no split is made, though the point stays added.
                        if (commonEdges[0] >= 0 && commonEdges[1] >= 0)
                        {
                            var comEdge = p1LeftTrig.getEdgeKey(commonEdges[0]);
                            InsertVertexInTriangleEdge(p1LeftTrig.id, v1p1Index, comEdge);
                            InsertVertexInTriangleEdge(p1RightTrig.id, v1p1Index, comEdge);
                        }
                    }
                    result.Add(p1);
                }
                else if (p1Triangles.Count == 1) //If it is inside triangle, splits triangle
                {
                    p1.z = InterpolatePointElevationInTriangle(p1.x, p1.y, p1Triangles[0].id);
                    if (commitToDtm)
                    {
                        var v1p1Index = AddPoint(p1, true);
                        InsertVertexInTriangle(p1Triangles[0].id, v1p1Index);
                    }
                    result.Add(p1);
                }
            }
            // The splits above do not update vertexBelongsToTrig, so it is rebuilt here for the p2
            // search to see the triangles created around p1.
            CreateVertexToTriangleIndex();

            //2)insert p2
            if (insertP2)
            {
                var p2Triangles = FindTriangleContainingPointInRange(p2, true, VertexSearchRange);
                if (p2Triangles.Count == 2) //If it is on two adjacent triangle vertices, splits edge
                {
                    var p2LeftTrig = p2Triangles[0];
                    var p2RightTrig = p2Triangles[1];
                    p2.z = InterpolatePointElevationInTriangle(p2.x, p2.y, p2Triangles[0].id);
                    if (commitToDtm)
                    {
                        var v2p2Index = AddPoint(p2, true);
                        var commonEdges = sDtmTriangleL.FindCommonEdges(p2LeftTrig, p2RightTrig);
                        if (commonEdges[0] >= 0 && commonEdges[1] >= 0)
                        {
                            var comEdge = p2LeftTrig.getEdgeKey(commonEdges[0]);
                            InsertVertexInTriangleEdge(p2LeftTrig.id, v2p2Index, comEdge);
                            InsertVertexInTriangleEdge(p2RightTrig.id, v2p2Index, comEdge);
                        }
                    }
                    result.Add(p2);
                }
                else if (p2Triangles.Count == 1) //If it is inside triangle, splits triangle
                {
                    p2.z = InterpolatePointElevationInTriangle(p2.x, p2.y, p2Triangles[0].id);
                    if (commitToDtm)
                    {
                        var v2p2Index = AddPoint(p2, true);
                        InsertVertexInTriangle(p2Triangles[0].id, v2p2Index);
                    }
                    result.Add(p2);
                }
            }
            CreateVertexToTriangleIndex();

            //3)insert points where the line crosses each existing edge
            PopulateEdgeDictionary();
            // Edge keys and crossing points are computed once, against the edges as they are
            // before any crossing is inserted; the i-th intersection belongs to the i-th key.
            edgeKeys = GetEdgesAffectedByLine(p1, p2, true, out intersections);
            if (commitToDtm)
            {
                for (int i = 0; i < edgeKeys.Count; i++)
                {
                    var edgeKey = edgeKeys[i];

                    //Check if some of the points are coincident with the line
                    if (!intersections[i].CheckCoincidence(p1, false) && !intersections[i].CheckCoincidence(p2, false))
                    {
                        var edgeIntersectionIndex = AddPoint(intersections[i], true);
                        var trianglesByEdge = GetTrianglesByEdge(edgeKey);
                        foreach (var tri in trianglesByEdge)
                        {
                            InsertVertexInTriangleEdge(tri.id, edgeIntersectionIndex, edgeKey);
                        }
                        // Rebuilt after every crossing so the next GetTrianglesByEdge finds the
                        // triangles this split just created.
                        PopulateEdgeDictionary();
                        CreateVertexToTriangleIndex();
                    }
                }
            }

            // All crossings are returned, whether or not they were committed.
            result.AddRange(intersections);

            //points are sorted by X; if the line is reversed, invert the order as well
            bool reversed = false;
            // The line counts as reversed when p1 comes after p2 in x-then-y order; for p1 (5, 0)
            // and p2 (1, 0) the sort gives x = 1 up to 5 and the reversal makes the list run from
            // p1 to p2.
            if (p1.x > p2.x)
            {
                reversed = true;
            }
            else if (p1.x == p2.x)
            {
                if (p1.y > p2.y)
                {
                    reversed = true;
                }
            }



            // Ordering by x and then y keeps points on a vertical line ordered by y.
            var resultSorted = result.OrderBy(a => a.x).ThenBy(a => a.y).ToList();
            if (reversed)
            {
                resultSorted.Reverse();
            }

            // In preview the returned points are numbered 0, 1, 2 and named P0, P1, P2 in their
            // final order, since they never received model ids.
            if (!commitToDtm)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    resultSorted[i].id = i;
                    resultSorted[i].Name = string.Format("P{0:0}", i);
                }
            }
            return resultSorted;
        }

        /// <summary>
        /// Includes inactive triangles; two triangles sharing an edge give one entry that lists
        /// both ids.
        /// </summary>
        public void PopulateEdgeDictionary()
        {
            edgeDictionary.Clear();
            foreach (var kvp in triangleDictionary)
            {
                var tri = kvp.Value;
                RegisterEdges(tri);
            }
        }

        /// <summary>
        /// An existing entry gets this triangle's id appended; otherwise the edge taken from the
        /// triangle becomes the entry.
        /// </summary>
        private void RegisterEdges(sDtmTriangleL tri)
        {
            for (int i = 0; i <= 2; i++)
            {
                var key = tri.getEdgeKey(i);
                if (edgeDictionary.ContainsKey(key))
                {
                    edgeDictionary[key].addToTriangle(tri.id);
                }
                else
                {
                    var ed = tri.getEdge(i);
                    ed.addToTriangle(tri.id);
                    edgeDictionary.Add(key, ed);
                }
            }
        }

        /// <summary>
        /// Only the triangle id is removed; the entry itself stays in edgeDictionary until the next
        /// PopulateEdgeDictionary.
        /// </summary>
        private void unregisterEdges(sDtmTriangleL tri)
        {
            for (int i = 0; i <= 2; i++)
            {
                var key = tri.getEdgeKey(i);
                if (edgeDictionary.ContainsKey(key))
                {
                    edgeDictionary[key].removeFromTriangle(tri.id);
                }
            }
        }

        /// <summary>
        ///  Receives index of the vertex in the vertexList and behaves accordingly based on where it snaps
        /// </summary>
        /// <param name="triangleIndex"></param>
        /// <param name="vertexIndex"></param>
        public void InsertVertexInTriangle(int triangleIndex, int vertexIndex)
        {
            if (!triangleDictionary.ContainsKey(triangleIndex)) return;
            var oldTriangle = triangleDictionary[triangleIndex];
            if (oldTriangle == null) return;
            unregisterEdges(oldTriangle);
            // The new key is taken before the old triangle is removed, so it is above every
            // current id, the old one included.
            var newTriangleKey = GetMaxTriangleKey() + 1;
            var newTriangles = oldTriangle.SplitInside(vertexIndex, newTriangleKey);
            triangleDictionary.Remove(oldTriangle.id);
            foreach (var tri in newTriangles)
            {
                triangleDictionary.Add(tri.id, tri);
                RegisterEdges(tri);
            }
        }

        /// <summary>
        /// The triangle id must exist, as the indexer throws KeyNotFoundException otherwise. The
        /// edge is located by key within the triangle, and SplitOnEdge builds the replacement
        /// triangles from that edge position and the new vertex.
        /// </summary>
        public void InsertVertexInTriangleEdge(int triangleIndex, int vertexIndex, edgeKey edgeKey)
        {
            var oldTriangle = triangleDictionary[triangleIndex];
            int index = oldTriangle.GetEdgeIndex(edgeKey);
            if (oldTriangle == null) return;
            unregisterEdges(oldTriangle);
            var newTriangleKey = GetMaxTriangleKey() + 1;
            var newTriangles = oldTriangle.SplitOnEdge(index, vertexIndex, newTriangleKey);
            triangleDictionary.Remove(oldTriangle.id);
            foreach (var tri in newTriangles)
            {
                triangleDictionary.Add(tri.id, tri);
                RegisterEdges(tri);
            }
        }

        /// <summary>
        /// Reads the first two triangle ids recorded on the edge and returns those still in the
        /// dictionary, so a border edge gives one triangle. The key must be in edgeDictionary.
        /// </summary>
        public List<sDtmTriangleL> GetTrianglesByEdge(edgeKey key)
        {
            var edge = GetEdge(key);
            int firstTri = edge.GetTriangleIndex(0);
            int secondTri = edge.GetTriangleIndex(1);
            var result = new List<sDtmTriangleL>();
            var t0 = GetTriangle(firstTri);
            var t1 = GetTriangle(secondTri);
            if (t0 != null)
            {
                result.Add(t0);
            }
            if (t1 != null)
            {
                result.Add(t1);
            }
            return result;
        }

        /// <summary>
        /// Marks all edge keys that are affected by a polyline is some sort of partial split
        /// </summary>
        public List<edgeKey> GetEdgesAffectedByLine(sDtmVertexL sp, sDtmVertexL ep, bool markEdges, out List<sDtmVertexL> intersections)
        {
            var result = new List<edgeKey>();
            intersections = new List<sDtmVertexL>();
            foreach (var kvp in edgeDictionary)
            {
                sDtmVertexL intersectionPoint;
                bool intersection = LineSegementsIntersect(terrainPoints[kvp.Value.v0], terrainPoints[kvp.Value.v1], sp, ep, out intersectionPoint, false);
                if (intersection)
                {
                    if (markEdges)
                    {
                        kvp.Value.isAffected = true;
                    }
                    result.Add(kvp.Key);
                    intersections.Add(intersectionPoint);
                }
            }
            return result;
        }

        /// <summary>
        /// Get Edges between two points by distance, as sometimes it exists indirect edge (an edge passing closer to p2 than p1, but with p1 nevertheless)
        /// Method will create range of edges that go from 1 to closer to 2
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public List<sDtmEdge> GetEdgesBetween(int p1, int p2)
        {
            // SortedPoints must have been built, as the range search below depends on it.
            var verticeP1 = terrainPoints[p1];
            var verticeP2 = terrainPoints[p2];
            // The search box spans p1 to p2, widened by 0.0001.
            var precedingPoints = SortedPoints.findPointsInRange(verticeP1, verticeP2, false, 0.0001);
            var checkLine = new sLine(verticeP1, verticeP2);

            //calculate the individual distances
            var checkTuple = new List<Tuple<int, double>>();
            double totalDistance = verticeP1.DistanceToVector(verticeP2);
            foreach (var ppIndex in precedingPoints)
            {
                // Keeps only vertices that lie on the line from p1 to p2 within the 1E-03
                // tolerance.
                if (checkLine.PointOnWichSide(terrainPoints[ppIndex], 1E-03) == 0)
                {
                    double checkDistance = verticeP1.DistanceToVector(terrainPoints[ppIndex]);  //can't substract, as we're projecting a 2d plane to a 3d line
                    // Excludes p1 itself (distance 0) and anything at or beyond p2's distance.
                    if (checkDistance > 0 && checkDistance < totalDistance)
                    {
                        var checkT = new Tuple<int, double>(ppIndex, checkDistance);
                        checkTuple.Add(checkT);
                    }
                }
            }
            //sort the list by distance from p1, so the chain below runs from p1 to p2
            checkTuple.Sort((x, y) => Comparer<double>.Default.Compare(x.Item2, y.Item2));

            // The sorted points are chained into edges; with p1 = 0, p2 = 9 and points 4 at
            // distance 2 and 7 at distance 5, the edges are (0,4), (4,7), (7,9).
            var resultT = new List<sDtmEdge>();
            if (checkTuple.Count > 0)
            {
                resultT.Add(new sDtmEdge(p1, checkTuple[0].Item1));
                for (int i = 0; i <= checkTuple.Count - 2; i++)
                {
                    resultT.Add(new sDtmEdge(checkTuple[i].Item1, checkTuple[i + 1].Item1));
                }
                resultT.Add(new sDtmEdge(checkTuple[checkTuple.Count - 1].Item1, p2));
            }
            else //Single edge
            {
                resultT.Add(new sDtmEdge(p1, p2));
            }

            return resultT;
        }

        /// <summary>
        /// Each polyline vertex is matched to an existing point id by x and y within 0.0001;
        /// vertices with no match are skipped, so the points found on either side of a miss are
        /// joined directly. Closed polylines repeat their first found point to close the ring.
        /// </summary>
        public void GenerateBreaklinesFromSource(bool flagIncludePointsBetween)
        {
            Breaklines.Clear();
            foreach (var breakEnt in BreaklineEntitiesSource)
            {
                var prevPointsList = new List<int>();
                foreach (var v2d in breakEnt.Polyline)
                {
                    int prevPtIndex = SortedPoints.findPointID(v2d.x, v2d.y, 0.0, false, 0.0001);
                    if (prevPtIndex > -1)
                    {
                        prevPointsList.Add(prevPtIndex);
                    }
                }

                if (breakEnt.isClosed)
                {
                    if (prevPointsList.Count > 0)
                    {
                        prevPointsList.Add(prevPointsList[0]);
                    }
                }

                //Create edge list of breaklines that point to existing points in the dtm
                for (int i = 0; i < prevPointsList.Count - 1; i++)
                {
                    // With the flag, each segment is divided at every existing point lying on it,
                    // via GetEdgesBetween; otherwise the two matched points are joined directly.
                    if (flagIncludePointsBetween)
                    {
                        var edges = GetEdgesBetween(prevPointsList[i], prevPointsList[i + 1]);
                        foreach (var edge in edges)
                        {
                            var k = edge.getKey();
                            if (!Breaklines.ContainsKey(k))
                            {
                                Breaklines.Add(k, edge);
                            }
                        }
                    }
                    else
                    {
                        var edge = new sDtmEdge(prevPointsList[i], prevPointsList[i + 1]);
                        var k = edge.getKey();
                        if (!Breaklines.ContainsKey(k))
                        {
                            Breaklines.Add(k, edge);
                        }
                    }

                }

            }

            //Extra Edges that are not part of a breakline string, but create sudden height changes (for sudden narrow water sideways )
            foreach (var e in BreaklinePairsSource)
            {
                var edge = new sDtmEdge(e.v0, e.v1);
                var k = edge.getKey();
                if (!Breaklines.ContainsKey(k))
                {
                    Breaklines.Add(k, edge);
                }
            }
        }

        /// <summary>
        /// Sets the flag on every breakline; GetAffectedEdges only sets it to true, so passing
        /// false here is needed before a new pass.
        /// </summary>
        public void ResetEdgeSatisfaction(bool value)
        {
            foreach (var kvp in Breaklines)
            {
                var edge = kvp.Value;
                edge.isSatisfied = value;
            }
        }

        /// <summary>
        /// First marks breaklines that already exist as mesh edges as satisfied, then tests every
        /// mesh edge against every unsatisfied breakline; a crossed mesh edge is flagged isAffected
        /// and its key added, once for each breakline that crosses it.
        /// </summary>
        public List<edgeKey> GetAffectedEdges()
        {
            var result = new List<edgeKey>();
            //1)Check which edges are direct matches

            foreach (var kvp in Breaklines)
            {
                var edge = kvp.Value;
                if (edgeDictionary.ContainsKey(edge.getKey()))
                {
                    edge.isSatisfied = true;
                }
            }

            foreach (var kvpDtm in edgeDictionary)
            {
                var edgeDtm = kvpDtm.Value;
                var lineDtm = edgeDtm.GetEdgeLine(terrainPoints);
                foreach (var kvp in Breaklines)
                {
                    var edge = kvp.Value;
                    if (!edge.isSatisfied)
                    {
                        var line = edge.GetEdgeLine(terrainPoints);
                        // Breaklines for which GetEdgeLine gives null are skipped.
                        if (line != null)
                        {
                            //If the lines intersect, they break triangles
                            if (line.CalcIntersectionWithLineContained(lineDtm, true, 3) != null)
                            {
                                kvpDtm.Value.isAffected = true;
                                result.Add(kvpDtm.Key);
                            }
                        }
                    }

                }


            }

            return result;
        }


        /// <summary>
        /// Interpolates height linearly along whichever axis spans more of p1 to p2; for p1 (0, 0,
        /// 10), p2 (4, 2, 18) and x = 1, x spans 4 against 2 in y, so the result is 10 + 1/4 * 8 =
        /// 12. When both spans are within 1e-10 the midpoint height is returned. Distances from p1
        /// are absolute, so the fraction is never negative.
        /// </summary>
        public static double GetHtBetween(sDtmVertexL p1, sDtmVertexL p2, double x, double y)
        {
            double totalHt = p2.z - p1.z;
            double totalXt = Math.Abs(p2.x - p1.x);
            double totalYt = Math.Abs(p2.y - p1.y);
            double ptX = Math.Abs(x - p1.x);
            double ptY = Math.Abs(y - p1.y);

            //x is marked as the axis if it is larger than Y
            if (totalXt > totalYt && totalXt > 0.0000000001)
            {
                return p1.z + ((ptX / totalXt) * totalHt);
            }
            else if (totalYt > 0.0000000001)
            {
                return p1.z + ((ptY / totalYt) * totalHt);
            }
            else
            {
                return p1.z + (totalHt / 2);
            }
        }


        /// <summary>
        /// Even-odd ray test: each polygon edge crossing the horizontal line through (x, y) to the
        /// left of x toggles the result. For the triangle (0,0), (4,0), (0,4) and the point (1,1),
        /// only the edge at x = 0 lies left, giving one crossing and true.
        /// </summary>
        public static bool pointInPolygon(double[] polyX, double[] polyY, double x, double y)
        {
            int polySides = polyX.Length;
            int j, i = 0;
            j = polySides - 1;
            var oddNodes = false;

            for (i = 0; i < polySides; i++)
            {
                if (((polyY[i] < y && polyY[j] >= y)
                     || (polyY[j] < y && polyY[i] >= y)) && (polyX[i] <= x || polyX[j] <= x))
                {
                    // The condition above puts one end strictly below y and the other at or above,
                    // so the two y values differ and the division cannot be by zero.
                    if (polyX[i] + (y - polyY[i]) / (polyY[j] - polyY[i]) * (polyX[j] - polyX[i]) < x)
                    {
                        oddNodes = !oddNodes;
                    }
                }
                j = i;
            }

            return oddNodes;
        }

        /// <summary>
        /// Small 2D vector used only by the segment test; * between two vectors is the dot product
        /// and Cross gives the z part of the 3D cross product.
        /// </summary>
        private class Vector2D
        {
            public double X;
            public double Y;

            /// <summary>
            /// Tolerance for IsZero and Equals.
            /// </summary>
            private const double EPSILON = 1e-10;

            public Vector2D(double x, double y)
            {
                X = x;
                Y = y;
            }

            public Vector2D() : this(double.NaN, double.NaN) { }

            public static Vector2D operator -(Vector2D v, Vector2D w)
            {
                return new Vector2D(v.X - w.X, v.Y - w.Y);
            }

            public static Vector2D operator +(Vector2D v, Vector2D w)
            {
                return new Vector2D(v.X + w.X, v.Y + w.Y);
            }

            public static double operator *(Vector2D v, Vector2D w)
            {
                return v.X * w.X + v.Y * w.Y;
            }

            public static Vector2D operator *(Vector2D v, double mult)
            {
                return new Vector2D(v.X * mult, v.Y * mult);
            }

            public static Vector2D operator *(double mult, Vector2D v)
            {
                return new Vector2D(v.X * mult, v.Y * mult);
            }

            public double Cross(Vector2D v)
            {
                return (X * v.Y) - (Y * v.X);
            }

            /// <summary>
            /// Compares within EPSILON per coordinate; the cast throws if obj is not a Vector2D.
            /// </summary>
            public bool Equals(object obj)
            {
                var v = (Vector2D)obj;
                return IsZero(X - v.X) && IsZero(Y - v.Y);
            }

            public static bool IsZero(double d)
            {
                return Math.Abs(d) < EPSILON;
            }
        }

        /// <summary>
        /// Solves p + t r = q + u s with t = (q - p) x s / (r x s) and u = (q - p) x r / (r x s).
        /// For (0,0)-(2,0) against (1,-1)-(1,1): r = (2,0), s = (0,2), r x s = 4, both cross
        /// products are 2, so t = u = 0.5 and the point is (1, 0).
        /// </summary>
        public static bool LineSegementsIntersect(sDtmVertexL pp, sDtmVertexL pp2, sDtmVertexL qq, sDtmVertexL qq2, out sDtmVertexL intersectionV, bool considerCollinearOverlapAsIntersect = false)
        {
            Vector2D p = new Vector2D(pp.x, pp.y);
            Vector2D pplus = new Vector2D(pp2.x, pp2.y);
            Vector2D q = new Vector2D(qq.x, qq.y);
            Vector2D qminus = new Vector2D(qq2.x, qq2.y);


            // A new vertex is handed back on every path; when there is no intersection its
            // coordinates keep their defaults.
            intersectionV = new sDtmVertexL();

            Vector2D intersection = new Vector2D();

            Vector2D r = pplus - p;
            Vector2D s = qminus - q;
            double rxs = r.Cross(s);
            double qpxr = (q - p).Cross(r);

            // If r x s = 0 and (q - p) x r = 0, then the two lines are collinear.
            if (Vector2D.IsZero(rxs) && Vector2D.IsZero(qpxr))
            {
                // 1. If either  0 <= (q - p) * r <= r * r or 0 <= (p - q) * s <= * s
                // then the two lines are overlapping,
                if (considerCollinearOverlapAsIntersect)
                    if ((0 <= (q - p) * r && (q - p) * r <= r * r) || (0 <= (p - q) * s && (p - q) * s <= s * s))
                        return true;


                // 2. If neither 0 <= (q - p) * r = r * r nor 0 <= (p - q) * s <= s * s
                // then the two lines are collinear but disjoint.
                // No need to implement this expression, as it follows from the expression above.
                return false;
            }

            // 3. If r x s = 0 and (q - p) x r != 0, then the two lines are parallel and non-intersecting.
            if (Vector2D.IsZero(rxs) && !Vector2D.IsZero(qpxr))
                return false;

            double t = (q - p).Cross(s) / rxs;
            double u = (q - p).Cross(r) / rxs;

            // 4. If r x s != 0 and 0 <= t <= 1 and 0 <= u <= 1
            // the two line segments meet at the point p + t r = q + u s.
            if (!Vector2D.IsZero(rxs) && (0 <= t && t <= 1) && (0 <= u && u <= 1))
            {
                // We can calculate the intersection point using either t or u.
                intersection = p + t * r;
                intersectionV.x = intersection.X;
                intersectionV.y = intersection.Y;
                // The height comes from the first segment, pp to pp2, which is the mesh edge when
                // GetEdgesAffectedByLine calls this.
                intersectionV.z = GetHtBetween(pp, pp2, intersection.X, intersection.Y);

                // An intersection was found.
                return true;
            }

            // 5. Otherwise, the two line segments are not parallel but do not intersect.
            return false;
        }

    }



}
