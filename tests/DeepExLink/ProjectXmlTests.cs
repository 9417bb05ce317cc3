/*
 * Round-trip tests for the project XML format and the Utilities.XML helpers. FilledProject builds
 * a project with a tiled wall segment, a stage, a support whose beam has a generated tag, a
 * building with an arc bulge, a topo point and a beam section. AssertSameContent checks that each
 * of these comes back after loading. Import from a missing file, from malformed XML or from a
 * malformed string gives null instead of throwing. A new DeepExProject repoints the static dbRef
 * fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeepExLink;
using ValriLix.Entities;
using Xunit;

namespace ScientificComputing.Tests.DeepExLink
{
    public class ProjectXmlTests
    {
        static DeepExProject FilledProject()
        {
            DeepExProject project = ModelFixture.ProjectWithWallSection();
            ModelFixture.AddFilledSegment(project);
            SiteModelDx model = project.CurrentModel();
            model.Tag = "SITE";
            model.CreateNewStage("S1", "Excavation");
            var support = new SupportDx { Tag = "SUP1", Lfix = 2 };
            support.Components.AddComponent(new BeamTypeDx());
            model.AddSupport(support);
            var building = new BuildingDx { Tag = "BLD1" };
            building.AddPerimeterByVertexList(new List<Vertex> { new Vertex(0, 0, 0), new Vertex(10, 0, 0), new Vertex(10, 5, 0) });
            building.Perimeters[0].VertexList[1].SetBulge(0.5);
            model.AddBuilding(building);
            model.AddTopoPointCollection().AddTopoPoint(new sTopoPoint { Name = "P1", x = 1.5, y = 2.5, z = 3.5 });
            project.GlobalProjectDB.AddBeamSection(new BeamSectionDx { Tag = "HEB300", H = 0.3 });
            return project;
        }

        static void AssertSameContent(DeepExProject loaded)
        {
            Assert.NotNull(loaded);
            // Lookups by tag, such as FindSegmentByTag and GetComponentByTag, run only after the
            // dictionaries are rebuilt from the loaded lists.
            loaded.RegenerateDictionaries();
            SiteModelDx model = Assert.Single(loaded.SiteModelList);
            Assert.Equal("SITE", model.Tag);
            Assert.Equal(3, model.FindSegmentByTag("SEG1").ItemList.Count);
            Assert.Equal(2, model.SupportsList.Single().Lfix);
            Assert.Equal(0.5, model.BuildingsList.Single().Perimeters[0].VertexList[1].GetBulge());
            // The component tag counter comes back too, so the next blank tag is a new one.
            ComponentCollectionDx components = model.SupportsList.Single().Components;
            var added = new BeamTypeDx();
            components.AddComponent(added);
            // The saved support held one blank-tag component, COMP_000, so a restored counter
            // hands out COMP_001.
            Assert.Same(added, components.GetComponentByTag("COMP_001"));
            Assert.Equal(2.5, model.ActivePoints().Points.Single().y);
            Assert.Equal(0.3, loaded.GlobalProjectDB.GetBeamSectionByTag("HEB300").H);
            Assert.Equal(3, loaded.GlobalProjectDB.GetWallSectionByTag("WS3").DimensionNominal.x);
        }

        [Fact]
        public void ProjectSavesAndLoadsAsXml()
        {
            // A fresh GUID name keeps runs from colliding in the shared temp folder.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            Assert.True(FilledProject().ExportToXML(file));
            AssertSameContent(DeepExProject.ImportFromXML(file));
            using (var stream = File.OpenRead(file))
            {
                AssertSameContent(DeepExProject.ImportFromXMLstream(stream));
            }
            File.Delete(file);
            // Once the file is deleted, import reports failure by returning null.
            Assert.Null(DeepExProject.ImportFromXML(file));

            // A new project takes over every static database reference, and a file that fails to
            // parse leaves them on it.
            var open = new DeepExProject();
            Assert.Same(open.GlobalProjectDB, ComponentCollectionDx.dbRef);
            // The root elements are opened and never closed, so parsing fails partway.
            File.WriteAllText(file, "<DeepExProject><SiteModelList><SiteModelDx>");
            Assert.Null(DeepExProject.ImportFromXML(file));
            using (var stream = File.OpenRead(file))
            {
                Assert.Null(DeepExProject.ImportFromXMLstream(stream));
            }
            Assert.Same(open.GlobalProjectDB, DeepExEntity.dbRef);
            Assert.Same(open.GlobalProjectDB, StageDx.dbRef);
            File.Delete(file);
        }

        [Fact]
        public void XmlHelpersCloneAndCompareThroughSerialization()
        {
            DeepExProject project = FilledProject();
            DeepExProject clone = Utilities.XML.CloneThroughSerialization(project);
            // A deep copy made by serializing and deserializing has to keep every checked part.
            AssertSameContent(clone);

            var section = new BeamSectionDx { Name = "Plate", Tag = "S", Bf = 0.25 };
            BeamSectionDx copy = Utilities.XML.CloneThroughSerialization(section);
            Assert.True(Utilities.XML.CompareThroughSerialization(section, copy));
            copy.Bf = 0.3;
            // The comparison works on serialized text, so a change to one field makes the objects
            // differ.
            Assert.False(Utilities.XML.CompareThroughSerialization(section, copy));
            string text = Utilities.XML.ExportToXMLstring(section, true);
            // The text starts directly with the root element; no XML declaration comes before it.
            Assert.StartsWith("<BeamSectionDx>", text);
            Assert.Equal(0.25, Utilities.XML.ImportFromXMLString<BeamSectionDx>(text).Bf);
            string line = Utilities.XML.ExportToSingleLineXmlString(section);
            // TrimEnd allows a trailing newline; no line break may appear inside.
            Assert.DoesNotContain("\n", line.TrimEnd());
            Assert.Null(Utilities.XML.ImportFromXMLString<BeamSectionDx>("<broken"));
        }
    }
}
