/*
 * Holds terrain surfaces and cross-section surfaces, each named by a tag. A section is a list of
 * polyline items, each marked with a category and a left, middle or right position.
 * GetSoilAsSingleSurface joins the soil items of a section into one polyline.
 */
using System.Collections.Generic;
using ValriLix.Dtm;

namespace DeepExLink
{
    public class SurfaceDx : IUniqueKey
    {
        public string Name = " ";
        public string Tag = " ";
        public int SurfaceCategory = 0; //0=Soil 1=Backgroud

        public sDtmLite Terrain;
        


        public string getTag()
        {
            return Tag;
        }

        public void setTag(string newKey)
        {
            Tag =  newKey;
        }

        public string getName()
        {
            return Name;
        }

        public void setName(string newName)
        {
            Name = newName;
        }
    }


    public class SurfaceSectionDx
    {
        public string Name = " ";
        public string Tag = " ";
        public List<SurfaceSectionItemDx> SectionItems = new List<SurfaceSectionItemDx>();

        public double WallDepthLeft = 0;
        public double WallDepthRight = 0;


        /// <summary>
        /// New items start with CapStart and CapEnd set to true, and the merged soil item keeps
        /// those defaults.
        /// </summary>
        public class SurfaceSectionItemDx
        {

            public string Tag;

            public Polyline3D SurfaceLine = new Polyline3D();
            public int SurfaceCategory = 0; //0=Soil 1=Backgroud
            public int Positioning = 0; // 0 left     1 centre     2 right


            public bool CapStart = true;
            public bool CapEnd = true;




        }

        /// <summary>
        /// Only category 0 items count, and when two soil items share a position the later one in
        /// SectionItems wins. Example: a left item with 3 vertices, a right item with 2 and no
        /// middle item give a merged line of 5 vertices. The merged item has no tag and keeps the
        /// default positioning.
        /// </summary>
        public SurfaceSectionItemDx GetSoilAsSingleSurface()
        {


            SurfaceSectionItemDx soilLeft = null;
            SurfaceSectionItemDx soilCenter = null;
            SurfaceSectionItemDx soilRight = null;

            foreach (var s in SectionItems)
            {
                if(s.SurfaceCategory == 0)
                {
                    if(s.Positioning == dxTypes.positioning.LEFT)
                    {
                        soilLeft = s;
                    }
                    else if(s.Positioning == dxTypes.positioning.MIDDLE)
                    {
                        soilCenter = s;
                    }
                    else if (s.Positioning == dxTypes.positioning.RIGHT)
                    {
                        soilRight = s;
                    }

                }
            }

            // One soil item whose line holds the left, centre and right soil vertices in that
            // order, skipping a missing side; null when the section holds no soil item.
            if (soilLeft == null && soilCenter == null && soilRight == null)
                return null;
            SurfaceSectionItemDx soil = new SurfaceSectionItemDx { SurfaceCategory = 0 };
            foreach (var s in new[] { soilLeft, soilCenter, soilRight })
                if (s != null)
                    soil.SurfaceLine.VertexList.AddRange(s.SurfaceLine.VertexList);
            return soil;

        }
    }
}
