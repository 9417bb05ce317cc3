/*
 * Unit tests for the smaller DeepExLink model parts: the project reference database, component
 * collections with generated tags, beam and hydraulic section outlines, joining a surface
 * section's soil, graph axes, tunnel and utility networks, tag and list managers, and angle and
 * tag utilities. Every test builds its objects from scratch. Creating a DeepExProject also
 * repoints the static database references, as the XML tests show.
 */
using System.Collections.Generic;
using System.Linq;
using DeepExLink;
using Xunit;

namespace ScientificComputing.Tests.DeepExLink
{
    public class ModelPartsTests
    {
        [Fact]
        public void ReferenceDatabaseAddsUpdatesRemovesAndGets()
        {
            var db = new DeepExProject().GlobalProjectDB;
            db.AddBeamSection(new BeamSectionDx { Tag = "B1", H = 0.3 });
            db.AddBeamSection(new BeamSectionDx { Tag = "B2" });
            // Tags are unique within the list, so adding a second B1 throws
            // DuplicateDefinitionException.
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => db.AddBeamSection(new BeamSectionDx { Tag = "B1" }));
            db.UpdateBeamSection(new BeamSectionDx { Tag = "B1", H = 0.5 });
            Assert.Equal(0.5, db.GetBeamSectionByTag("B1").H);
            // The update replaced B1 with H 0.5, and the updated entry now comes after B2.
            Assert.Equal(new[] { "B2", "B1" }, db.BeamSectionList.Select(b => b.Tag));
            db.RemoveBeamSection("B2");
            Assert.Null(db.GetBeamSectionByTag("B2"));
            // Removing B2 leaves only B1, and lookups of the removed tag give null.
            Assert.Single(db.BeamSectionList);

            db.AddWallSection(new WallSectionDx { Tag = "W1" });
            db.AddNode(new NodeDx(1, 2) { Tag = "N1" });
            Assert.Equal(0, db.GetWallSectionIndexByTag("W1"));
            Assert.Same(db.GetWallSectionByTag("W1"), db.GetWallSectionByIndex(0));
            Assert.Equal(2, db.GetNodeByTag("N1").y);
            db.Reset();
            // Reset clears the nodes along with the other lists, so the lookup returns null.
            Assert.Null(db.GetNodeByTag("N1"));
        }

        [Fact]
        public void ComponentsCollectByTypeAndSectionsGiveTheirOutlines()
        {
            var components = new ComponentCollectionDx();
            components.AddComponent(new BeamTypeDx());
            components.AddComponent(new ConcreteTypeDx { Tag = "C1" });
            // GetBeams filters by component type, so the concrete component is not counted.
            Assert.Equal(1, components.GetBeams().Count);
            components.AddComponent(new BeamTypeDx { Tag = "B2" });
            // The first blank tag got the generated COMP_000, and explicit tags are kept as given.
            Assert.Equal(new[] { "COMP_000", "B2" }, components.GetBeams().Select(b => b.Tag));
            // A blank tag skips a generated tag that an explicit one already took.
            components.AddComponent(new BeamTypeDx { Tag = "COMP_001" });
            components.AddComponent(new BeamTypeDx());
            // COMP_001 was taken explicitly, so the next blank tag skips it and becomes COMP_002.
            Assert.Equal(new[] { "COMP_000", "B2", "COMP_001", "COMP_002" }, components.GetBeams().Select(b => b.Tag));
            // Tag uniqueness spans component types: a lagging component cannot reuse the concrete
            // component's tag.
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => components.AddComponent(new LaggingTypeDx { Tag = "C1" }));
            Assert.IsType<ConcreteTypeDx>(components.GetComponentByTag("C1"));

            var main = new BeamSectionDx { Bf = 0.3 };
            var outer = new BeamSectionDx { Bf = 0.5 };
            var hydraulic = new HydraulicSectionDx { BeamMain = main, BeamOuter = outer, BeamInner = main, BeamTransition = main };
            Assert.Same(outer, hydraulic.GetBeamSectionByType(HydraulicSectionDx.HYD_OUTER));
            // An unknown type code falls back to the main beam section.
            Assert.Same(main, hydraulic.GetBeamSectionByType(9));
            // The widest flange is the outer section's Bf of 0.5.
            Assert.Equal(0.5, hydraulic.GetMaxWidth(false));

            var hbeam = new BeamSectionDx { Type = dxTypes.beam.HBEAM, H = 0.3, Bf = 0.2, Tf = 0.02, Tw = 0.01 };
            List<PolylineVertexDx> outline = hbeam.GetSectionGeneratorByType().VertexList;
            // Expected H outline: 12 vertices centred on the origin. ±Bf/2 = ±0.1 in x and ±H/2 =
            // ±0.15 in y. The web face is at Tw/2 = 0.005 and the inner flange face at H/2 − Tf =
            // 0.13.
            Assert.Equal(12, outline.Count);
            Assert.Equal(0.1, outline.Max(v => v.x), 9);
            Assert.Equal(-0.15, outline.Min(v => v.y), 9);
            Assert.Contains(outline, v => System.Math.Abs(v.x - 0.005) < 1e-9 && System.Math.Abs(v.y - 0.13) < 1e-9);
            List<PolylineVertexDx> pipe = hbeam.GetSectionGeneratorByType(dxTypes.beam.PIPE).VertexList;
            Assert.Equal(new[] { -0.15, 0.15 }, pipe.Select(v => v.x));
            // The pipe is two vertices at ±H/2, and each carries bulge 1. In the bulge convention
            // used by polyline arcs, that is two half-circles forming a circle of diameter H.
            Assert.All(pipe, v => Assert.Equal(1, v.GetBulge()));
            Assert.Equal(6, hbeam.GetSectionGeneratorByType(dxTypes.beam.LBEAM).VertexList.Count);
            Assert.Equal(4, hbeam.GetSectionGeneratorByType(dxTypes.beam.RECTANGLE_HOLLOW).VertexList.Count);
            // A custom section has no generator and gives null.
            Assert.Null(hbeam.GetSectionGeneratorByType(dxTypes.beam.CUSTOM));
        }

        [Fact]
        public void SurfaceSectionJoinsItsSoilIntoOneSurface()
        {
            var section = new SurfaceSectionDx();
            // Before any item exists, there is no soil surface to join.
            Assert.Null(section.GetSoilAsSingleSurface());
            foreach (int side in new[] { 2, 0, 1 })
            {
                var item = new SurfaceSectionDx.SurfaceSectionItemDx { Positioning = side };
                item.SurfaceLine.AddVertex(new Vertex(side, 0, 0));
                item.SurfaceLine.AddVertex(new Vertex(side + 0.5, 0, 0));
                section.SectionItems.Add(item);
            }
            var background = new SurfaceSectionDx.SurfaceSectionItemDx { SurfaceCategory = 1, Positioning = 1 };
            background.SurfaceLine.AddVertex(new Vertex(9, 9, 9));
            section.SectionItems.Add(background);
            SurfaceSectionDx.SurfaceSectionItemDx soil = section.GetSoilAsSingleSurface();
            Assert.Equal(0, soil.SurfaceCategory);
            // The items were added in side order 2, 0, 1. The joined line is expected in
            // positioning order 0, 1, 2, and it leaves out the category-1 item.
            Assert.Equal(new[] { 0, 0.5, 1, 1.5, 2, 2.5 }, soil.SurfaceLine.VertexList.Select(v => v.x));
        }

        [Fact]
        public void GraphAxesKeepValuesAndTheirRange()
        {
            var axis = new GraphAxisDx { hasBeforeAfterValues = true };
            axis.SetValues(new double[] { 3, -1, 5 }, new double[] { 2, 7, 0 });
            // In these expectations the flag picks the first value array (true) or the second
            // (false): min of {3, -1, 5} is -1 and max of {2, 7, 0} is 7.
            Assert.Equal(-1, axis.GetMinValue(true));
            Assert.Equal(7, axis.GetMaxValue(false));
            Assert.Equal(7, axis.GetAfterValue(1));
            Assert.Equal(0, axis.GetLastValue());
            axis.hasBeforeAfterValues = false;
            Assert.Equal(5, axis.GetMaxValue(true));
            // With the before/after split turned off, only the first array counts, so the max and
            // the last value are both 5.
            Assert.Equal(5, axis.GetLastValue());

            var graph = new GraphDx();
            // An empty graph has no horizontal axis, so null is returned.
            Assert.Null(graph.GetHorizontalAxis());
            graph.Axes.Add(axis);
            Assert.Same(axis, graph.GetHorizontalAxis());
            var attributes = new GraphAttributes(axis, axis, axis, 1000, 1, 1, true, false, false);
            // Expects the axis's first value, 3, scaled by 1000 and negated under these flags.
            Assert.Equal(-3000, attributes.GetXvalue(0));
        }

        static Polyline3D Square(double size)
        {
            var p = new Polyline3D();
            // Holds three vertices, (0,0), (size,0) and (size,size); the perimeter assertions read
            // vertex 1, (size,0).
            p.AddVertexList(new List<Vertex> { new Vertex(0, 0), new Vertex(size, 0), new Vertex(size, size) });
            return p;
        }

        static TunnelNodeDx Node(double x)
        {
            var node = new TunnelNodeDx { Position = new Vertex(x, 0, -5) };
            var section = new TunnelExtractedSection { OuterPerimeter = Square(10) };
            section.InnerPerimeters.Add(Square(2));
            node.extractedSectionList.Add(section);
            return node;
        }

        [Fact]
        public void TunnelAndUtilityNetworksHoldTheirLines()
        {
            var network = new TunnelNetworkDx { Tag = "TN" };
            // With no tunnel lines there is no node to take a reference from, so null is returned.
            Assert.Null(network.SetPositionReference());
            var line = new TunnelLineDx { Tag = "L1" };
            line.tunnelNodes.Add(Node(0));
            line.tunnelNodes.Add(Node(20));
            network.AddTunnelLine(line);
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => network.AddTunnelLine(new TunnelLineDx { Tag = "L1" }));
            Assert.Same(line, network.GetTunnelLineByTag("L1"));
            // The reference position takes its z from the nodes, all at -5.
            Assert.Equal(-5, network.SetPositionReference().z);
            Assert.Equal(1, line.GetSectionCount());
            List<List<Polyline3D>> perimeters = line.GetAllPerimetersForAllNodesAsList(0);
            Assert.Equal(2, perimeters.Count);
            // One entry per node; within a node, the outer perimeter comes first and then the
            // inner ones. So [1][1] is node 2's inner square, whose vertex 1 has x 2.
            Assert.Equal(2, perimeters[1][1].VertexList[1].x);
            Assert.Equal(10, line.GetAllPerimetersAsList(1, 0)[0].VertexList[1].x);

            var utilities = new UtilitiesNetworkDx { Tag = "UN" };
            var pipe = new UtilityLineDx { Tag = "U1" };
            utilities.AddUtilityLine(pipe);
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => utilities.AddUtilityLine(new UtilityLineDx { Tag = "U1" }));
            Assert.Same(pipe, utilities.GetWallSegmentByTag("U1"));
            Assert.Same(pipe, utilities.GetUtilityLineByIndex(0));
            // An index past the end gives null rather than throwing.
            Assert.Null(utilities.GetUtilityLineByIndex(1));
        }

        [Fact]
        public void KeyManagerNamesAndListManagerKeepsTagsUnique()
        {
            var keys = new KeyManager { KeyPrefix = "P_", NamePrefix = "Pile ", SufixCounterDigits = 3 };
            var first = new WallItemDx();
            keys.SetNextNameAndTagTo(first);
            Assert.Equal("P_001", first.Tag);
            Assert.Equal("Pile 1", first.Name);
            // The tag pads the counter to three digits, while the name uses it unpadded. The
            // counter starts at 1 and has moved on to 2.
            Assert.Equal(2, keys.PeekNextIndex());

            var list = new List<WallItemDx>();
            var manager = new ListManager();
            manager.AddItem(list, first);
            // first was added before the dictionary existed; initializing from the list brings it
            // into tag lookups.
            manager.InitializeDictionary(list);
            manager.AddItem(list, new WallItemDx { Tag = "B" });
            manager.AddItem(list, new WallItemDx { Tag = "C" });
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => manager.AddItem(list, new WallItemDx { Tag = "B" }));
            // With three items, index 3 is rejected and false is returned; index 1 succeeds.
            Assert.False(manager.InsertItem(list, new WallItemDx { Tag = "D" }, 3));
            Assert.True(manager.InsertItem(list, new WallItemDx { Tag = "D" }, 1));
            Assert.Equal(new[] { "P_001", "D", "B", "C" }, ListManager.GetListOfTags(list));
            Assert.Same(list[2], manager.GetItemByTag(list, "B"));

            // The true flag keeps only the listed tags, so P_001 and C are removed, and the count
            // is 2.
            Assert.Equal(2, manager.RemoveItemsByList(list, new List<string> { "B", "D" }, true));
            Assert.Equal(new[] { "D", "B" }, ListManager.GetListOfTags(list));
            Assert.Null(manager.GetItemByTag(list, "C"));
            manager.Reset(list);
            Assert.Empty(list);
            // Reset empties both the list and the manager's tag lookup.
            Assert.Null(manager.GetItemByTag(list, "B"));
        }

        [Fact]
        public void AnglesNormalizeAndTagsPad()
        {
            Assert.Equal(330, Utilities.Calculations.NormalizeAngle0to360(-30), 9);
            Assert.Equal(10, Utilities.Calculations.NormalizeAngle0to360(370), 9);
            Assert.Equal(-170, Utilities.Calculations.NormalizeAngleMinus180to180(190), 9);
            Assert.Equal(20, Utilities.Calculations.AngleDifferenceDegMinus180to180(350, 10), 9);
            Assert.Equal(-20, Utilities.Calculations.AngleDifferenceDegMinus180to180(10, 350), 9);
            // A difference of exactly half a turn comes out as +180, not -180.
            Assert.Equal(180, Utilities.Calculations.AngleDifferenceDegMinus180to180(0, 180), 9);
            Assert.Equal("S007", Utilities.Tags.getTagForIndex("S", 7, 3));
            // An index wider than the digit count is not truncated.
            Assert.Equal("S12345", Utilities.Tags.getTagForIndex("S", 12345, 3));
        }
    }
}
