using DeepExLink;

namespace ScientificComputing.Tests.DeepExLink
{
    /// <summary>
    /// A project whose database holds a one-item wall section "WS3" three metres long, built from
    /// template "T1" one metre wide.
    /// </summary>
    public static class ModelFixture
    {
        public static DeepExProject ProjectWithWallSection()
        {
            var project = new DeepExProject();
            project.GlobalProjectDB.AddWallTemplate(new WallTemplateDx { Tag = "T1", Dimension = new Vertex(1, 0.5, 10) });
            var section = new WallSectionDx { Tag = "WS3", DimensionNominal = new Vertex(3, 0.5, 10) };
            section.AddWallItem(new WallSectionItemDx { TemplateTag = "T1" });
            section.AutoPositionItems();
            project.GlobalProjectDB.AddWallSection(section);
            return project;
        }

        /// <summary>
        /// A ten metre segment "SEG1" filled with three WS3 panels, inside perimeter "WP1".
        /// </summary>
        public static WallSegmentDx AddFilledSegment(DeepExProject project)
        {
            var perimeter = new WallPerimeterDx { Tag = "WP1", Name = "Perimeter" };
            project.CurrentModel().AddWallPerimeter(perimeter);
            var segment = new WallSegmentDx { Tag = "SEG1" };
            segment.SetupWallByNodeAndAzimuth(new Vertex(100, 200, 0), 90, 10, 0.5, 12);
            perimeter.AddSegment(segment);
            segment.AutoComplete("WS3", true, false);
            return segment;
        }
    }
}
