/*
 * Tests for the site model and wall geometry. They cover tag-unique registries of stages,
 * perimeters, supports, wales, footings, buildings and more. They also cover how AutoComplete
 * tiles a wall segment with section panels and chains their positions, how AuditItems and
 * AuditAndFix repair broken references, and segment and support transforms by azimuth. The wale
 * angle calculations come last. ModelFixture supplies a 10 m segment tiled with the 3 m one-item
 * section WS3.
 */
using System.Collections.Generic;
using System.Linq;
using DeepExLink;
using ValriLix.Entities;
using Xunit;

namespace ScientificComputing.Tests.DeepExLink
{
    public class SiteModelTests
    {
        [Fact]
        public void SiteModelHoldsItsPartsByUniqueTag()
        {
            var project = new DeepExProject();
            SiteModelDx model = project.CurrentModel();
            model.CreateNewStage("S1", "Excavation");
            model.CreateNewStage("S2", "Props");
            // Stage indices are zero-based and follow the newest stage, so the second stage gives
            // 1.
            Assert.Equal(1, model.CurrentStageIndex);
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => model.CreateNewStage("S1", "Again"));

            var perimeter = new WallPerimeterDx { Tag = "WP1" };
            model.AddWallPerimeter(perimeter);
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => model.AddWallPerimeter(new WallPerimeterDx { Tag = "WP1" }));
            var segment = new WallSegmentDx { Tag = "SEG1" };
            perimeter.AddSegment(segment);
            Assert.Same(segment, model.FindSegmentByTag("SEG1"));
            Assert.Same(perimeter, model.FindWallPerimeterContainingSegmentByTag("SEG1"));

            var support = new SupportDx { Tag = "SUP1" };
            model.AddSupport(support);
            model.SetSupportActiveStagesByIndex(support, new List<int> { 1, 7 });
            // The lowest listed index, 1, is the first stage in which the support is active.
            Assert.Equal(1, model.SupportFirstActivationStageIndex("SUP1"));
            var wale = new WaleSegmentDx { Tag = "W1" };
            model.AddWale(wale);
            model.SetWaleActiveStagesByIndex(wale, new List<int> { 0 });
            // Index 0 is stage S1, so the wale is active there.
            Assert.True(model.GetStageByTag("S1").isWaleActiveInStage("W1"));

            model.AddFooting(new FootingsDx { Tag = "F1" });
            model.AddFooting(new FootingsDx { Tag = "F2" });
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => model.AddFooting(new FootingsDx { Tag = "F1" }));
            Assert.True(model.RemoveFootingByTag("F1"));
            // Removing F1 moves F2 down to index 0.
            Assert.Equal(0, model.GetFootingIndexByTag("F2"));
            model.AddBuilding(new BuildingDx { Tag = "B1" });
            // A building may reuse a perimeter's tag, so uniqueness is checked per kind of part.
            model.AddBuilding(new BuildingDx { Tag = "WP1" });
            Assert.Throws<DeepExProject.DuplicateDefinitionException>(() => model.AddBuilding(new BuildingDx { Tag = "B1" }));
            Assert.Equal(1, model.GetBuildingIndexByTag("WP1"));
            model.AddBoring(new BoringDx { Tag = "BH1" });
            model.AddSoil(new SoilTypeDx { Tag = "CLAY" });
            model.AddResultsGraph(new GraphDx { Tag = "G1" });
            model.AddBearingPlate(new BearingPlateDX { Tag = "BP1" });
            model.AddTunnelNetwork(new TunnelNetworkDx { Tag = "TN1" });
            Assert.Equal("BH1", model.GetBoringByTag("BH1").Tag);
            Assert.Equal("CLAY", model.GetSoilByTag("CLAY").Tag);
            Assert.Equal("G1", model.GetResultsGraph("G1").Tag);
            Assert.Equal(0, model.GetBearingPlateTypeIndexByTag("BP1"));

            model.AddTopoPointCollection(new List<sTopoPoint> { new sTopoPoint { Name = "P1", x = 1, y = 2, z = 3 } });
            model.AddTopoPoint(new sTopoPoint { Name = "P2" });
            // The single point is added to the same active collection that AddTopoPointCollection
            // created.
            Assert.Equal(new[] { "P1", "P2" }, model.ActivePoints().Points.Select(p => p.Name));

            model.ResetModel();
            Assert.Empty(model.WallPerimeterList);
            Assert.Empty(model.SupportsList);
            Assert.Equal(-1, model.CurrentStageIndex);
            // Perimeters and supports are emptied and the stage index goes back to -1, but
            // WalesList is expected to keep one entry.
            Assert.Single(model.WalesList);
        }

        [Fact]
        public void AutoCompleteTilesTheSegmentAndUpdatePositionsChainsThePanels()
        {
            DeepExProject project = ModelFixture.ProjectWithWallSection();
            WallSegmentDx segment = ModelFixture.AddFilledSegment(project);

            // A 10 m segment takes three 3 m WS3 panels, and their tags are the segment tag plus
            // an item counter.
            Assert.Equal(new[] { "SEG1_ITEM_1", "SEG1_ITEM_2", "SEG1_ITEM_3" }, segment.ItemList.Select(i => i.Tag));
            Assert.Equal(3, segment.ItemList[1].isRelativeTo);
            Assert.Equal("SEG1_ITEM_1", segment.ItemList[1].RelativeItemTag);
            // Each later panel is chained to the one before it rather than placed absolutely.
            Assert.Equal(2, segment.ItemList[1].RelativePosition.x, 9);

            segment.ItemList[0].RelativePosition.x = 0.5;
            segment.UpdatePositions();
            // Moving the first panel to 0.5 shifts the chained panels too, keeping a 3 m pitch:
            // 0.5, 3.5, 6.5.
            Assert.Equal(new[] { 0.5, 3.5, 6.5 }, segment.ItemList.Select(i => i.Transform.Position.x));
            Assert.Equal(new[] { 0.5, 3.5, 6.5 }, segment.GetAllItemsReferencePoint(new List<int> { 4 }, false, 0, false).Select(v => v.x));
            // The type list filters the reference points: type 4 yields the panel positions and
            // type 1 yields none.
            Assert.Empty(segment.GetAllItemsReferencePoint(new List<int> { 1 }, false, 0, false));

            // Edge offsets of 0.5 leave 9 m: three panels fit and one more is placed.
            segment.AutoComplete_DK("WS3", true, false, 0.5);
            Assert.Equal(4, segment.ItemList.Count);
            Assert.Equal(0.5, segment.ItemList[0].RelativePosition.x, 9);

            segment.SetSingleSection("WS3");
            Assert.True(segment.useSingleSection);
            Assert.Equal("SEG1_ITEM_1", segment.ItemList.Single().Tag);
            // One metre of section items gives one reference point per metre.
            Assert.Equal(10, segment.GetAllItemsReferencePoint(null, false, 0, false).Count);
        }

        [Fact]
        public void IndependentItemsTileAndCopiedSegmentsKeepTheirTagsUnique()
        {
            DeepExProject project = ModelFixture.ProjectWithWallSection();
            // A one-item section has no item 1 to lead with; its items still tile the segment.
            project.GlobalProjectDB.GetWallSectionByTag("WS3").isItemsIndependent = true;
            var single = new WallSegmentDx { Tag = "SEG1", Dimension = new Vertex(10, 0.5, 10) };
            single.AutoComplete("WS3", true, true);
            // Independent items still tile 10 m with three panels of the 3 m section.
            Assert.Equal(new[] { "SEG1_ITEM_1", "SEG1_ITEM_2", "SEG1_ITEM_3" }, single.ItemList.Select(i => i.Tag));

            var pair = new WallSectionDx { Tag = "WS2", DimensionNominal = new Vertex(2, 0.5, 10), isItemsIndependent = true };
            pair.AddWallItem(new WallSectionItemDx { TemplateTag = "T1" });
            pair.AddWallItem(new WallSectionItemDx { TemplateTag = "T1" });
            pair.AutoPositionItems();
            project.GlobalProjectDB.AddWallSection(pair);
            var segment = new WallSegmentDx { Tag = "SEG2", Dimension = new Vertex(4, 0.5, 10) };
            segment.AutoComplete("WS2", true, true);
            var copy = new WallSegmentDx();
            copy.UpdatePropertiesFrom(segment, false, false, false);
            WallItemDx last = copy.ItemList.Last();
            copy.AddSectionItemsIndividualy(new Vertex(4, 0), pair, ref last, true, false);
            // Adding the two-item section WS2 once more appends exactly its two items to the copy.
            Assert.Equal(segment.ItemList.Count + 2, copy.ItemList.Count);
            // The appended items get new tags, so no tag in the copy repeats.
            Assert.Equal(copy.ItemList.Count, copy.ItemList.Select(i => i.Tag).Distinct().Count());
        }

        [Fact]
        public void AuditItemsFreesItemsWhoseReferenceOrSectionIsGone()
        {
            DeepExProject project = ModelFixture.ProjectWithWallSection();
            WallSegmentDx segment = ModelFixture.AddFilledSegment(project);
            // Positions are computed before the removal, so item 3 has an absolute x of 6 (0, 3,
            // 6) to fall back on.
            segment.UpdatePositions();
            segment.itemListManager.RemoveItemByTag(segment.ItemList, "SEG1_ITEM_2");

            // Item 3 was chained to the removed item 2, so one item is repaired.
            Assert.Equal(1, segment.AuditItems());
            WallItemDx orphan = segment.GetItemByTag("SEG1_ITEM_3");
            Assert.Equal(0, orphan.isRelativeTo);
            // Repair turns the item absolute (isRelativeTo 0) and keeps its last computed
            // position, 6.
            Assert.Equal(6, orphan.RelativePosition.x, 9);
            // A second audit finds nothing, so repeated calls are harmless.
            Assert.Equal(0, segment.AuditItems());
        }

        [Fact]
        public void AuditAndFixAuditsEverySegmentOfTheProject()
        {
            DeepExProject project = ModelFixture.ProjectWithWallSection();
            WallSegmentDx segment = ModelFixture.AddFilledSegment(project);
            var second = new WallSegmentDx { Tag = "SEG2", Dimension = new Vertex(7, 0.5, 10) };
            project.CurrentModel().GetWallPerimeter("WP1").AddSegment(second);
            second.AutoComplete("WS3", true, false);
            segment.itemListManager.RemoveItemByTag(segment.ItemList, "SEG1_ITEM_1");
            second.itemListManager.RemoveItemByTag(second.ItemList, "SEG2_ITEM_1");
            // A panel whose section left the database is disabled as well.
            second.ItemList[0].SectionTag = "GONE";

            // AuditAndFix sums its repairs over every segment of the project, and a second run
            // finds nothing left to fix.
            Assert.Equal(3, project.AuditAndFix());
            Assert.True(second.ItemList[0].isDisabled);
            Assert.Equal(0, project.AuditAndFix());
        }

        [Fact]
        public void SegmentTransformsFollowItsAzimuth()
        {
            var segment = new WallSegmentDx();
            segment.SetupWallByNodeAndAzimuth(new Vertex(100, 200, 5), 90, 10, 0.5, 12);
            Vertex end = segment.GetEndPoint();
            // Azimuth 90 points along world +x, so a 10 m wall from (100, 200) ends at (110, 200).
            Assert.Equal(110, end.x, 9);
            Assert.Equal(200, end.y, 9);
            Vertex world = segment.TransformLocalCoordsToWorld(new Vertex(2, 1, 0));
            Assert.Equal(102, world.x, 9);
            // Local x runs along the wall (east here) and local y crosses it, so local (2, 1) maps
            // to (102, 201).
            Assert.Equal(201, world.y, 9);
            Vertex back = segment.TransformWorldCoordsToLocal(world);
            Assert.Equal(2, back.x, 9);
            Assert.Equal(1, back.y, 9);

            segment.SetupWallByNodeAndAzimuth(new Vertex(0, 0, 0), 0, 10, 0.5, 12);
            Assert.Equal(10, segment.GetEndPoint().y, 9);
            // Azimuth 0 points along world +y, so length and local x both turn into y.
            Assert.Equal(3, segment.TransformLocalCoordsToWorld(new Vertex(3, 0, 0)).y, 9);
        }

        static WaleSegmentDx Wale(string tag, double rotation, string next)
        {
            var w = new WaleSegmentDx { Tag = tag, ConnectionTagEnd = next };
            // Rotation.x carries the wale's horizontal angle, and ConnectionTagEnd names the next
            // wale; "NONE" marks the end of the chain.
            w.Transform.Rotation.x = rotation;
            return w;
        }

        [Fact]
        public void WaleAnglesFollowTheConnectedWales()
        {
            var model = new SiteModelDx();
            WaleSegmentDx w1 = Wale("W1", 30, "W2");
            WaleSegmentDx w2 = Wale("W2", 10, "NONE");
            w2.ConnectionTagStart = "W1";
            model.AddWale(w1);
            model.AddWale(w2);

            Assert.Equal(200, model.GetWaleAngleToNext(w1), 9);
            Assert.Equal(200, model.GetWaleAngleFromPrevious(w2), 9);
            Assert.Equal(180, model.GetWaleAngleToNext(w2));
            // The expected values fit these rules: the normalized angle is the next wale's
            // rotation minus this one's (10 − 30 = −20), and the raw angle is 180 minus that, 200.
            Assert.Equal(-20, model.GetWaleAngleToNextNormalized(w1), 9);
            Assert.Equal(-20, model.GetWaleAngleFromPreviousNormalized(w2), 9);
            // Without a next or previous wale, the raw angle is a straight 180 and the normalized
            // angle is 0.
            Assert.Equal(0, model.GetWaleAngleFromPreviousNormalized(w1));
            model.UpdateWaleConnections(w1);
            // UpdateWaleConnections stores the normalized angle to the next wale as AngleEndHor.
            Assert.Equal(-20, w1.AngleEndHor, 9);
        }

        [Fact]
        public void GenerateWaleBeamSetsBackMitredAndButtedEnds()
        {
            var model = new SiteModelDx();
            WaleSegmentDx wale = Wale("W1", 0, "W2");
            wale.Dimension = new Vertex(10, 0.5, 0.4);
            wale.AngleStartHor = 30;
            wale.ConnectionTypeEnd = 1;
            WaleSegmentDx next = Wale("W2", 0, "NONE");
            next.Dimension = new Vertex(5, 0.5, 0.3);
            model.AddWale(wale);
            model.AddWale(next);

            BeamTypeDx beam = model.GenerateWaleBeam(wale);
            Assert.Equal(0.1, beam.Transform.Position.x, 9);
            Assert.Equal(0.2, beam.Transform.Position.y, 9);
            // The expected start offset of 0.1, y offset of 0.2 and length of 9.6 follow from the
            // 30-degree start angle and the butted end against W2.
            Assert.Equal(9.6, beam.Length, 9);
            wale.Type = 1;
            // Wale type 1 produces no beam.
            Assert.Null(model.GenerateWaleBeam(wale));

            var section = new BeamSectionDx { Bf = 0.3 };
            BeamTypeDx hydraulic = model.GenerateHydWaleComponent(section, 1, 2);
            Assert.Same(section, hydraulic.GetSection());
            // The hydraulic wale component is offset by half the flange width, 0.3 / 2 = 0.15, and
            // takes the given length, 2.
            Assert.Equal(0.15, hydraulic.Transform.Position.y, 9);
            Assert.Equal(2, hydraulic.Length);
            // The support component from the same section stays at y 0.
            Assert.Equal(0, model.GenerateHydSuportComponent(section, 1, 2).Transform.Position.y);
        }

        [Fact]
        public void UpdateWalePerimeterAnglesSetsEveryWaleFromItsNext()
        {
            var model = new SiteModelDx();
            model.AddWale(Wale("W1", 0, "W2"));
            model.AddWale(Wale("W2", 30, "W3"));
            model.AddWale(Wale("W3", 90, "NONE"));
            model.UpdateWalePerimeterAngles();
            // Each AngleEndHor is the next rotation minus this one: 30 − 0 = 30 and 90 − 30 = 60.
            // W3 has no next wale and gets 0.
            Assert.Equal(new[] { 30.0, 60.0, 0.0 }, model.WalesList.Select(w => System.Math.Round(w.AngleEndHor, 9)));
        }

        [Fact]
        public void SupportEndPointAndLengths()
        {
            var support = new SupportDx { Lfix = 3 };
            support.SetupSupportByNodesAndAzimuth(new Vertex(10, 20, 5), 90, 8, 0.4, 0.3);
            Vertex end = support.GetEndPoint();
            // Azimuth 90 sends the 8 m support along +x from (10, 20, 5), and z stays at 5.
            Assert.Equal(18, end.x, 9);
            Assert.Equal(20, end.y, 9);
            Assert.Equal(5, end.z);
            // The free length is the total length minus Lfix: 8 − 3 = 5.
            Assert.Equal(5, support.getLfree());
            Assert.Equal(3, support.getLfix());
            support.Type = 1;
            Assert.Equal(8, support.getLfree());
            // For support type 1, both lengths are reported as the full 8.
            Assert.Equal(8, support.getLfix());
        }
    }
}
