/*
 * Records which surfaces, surface sections and model elements belong to one stage, keeping each
 * only as a tag string. Surface and section tags are resolved through the static dbRef database,
 * which all stages share and which must be set before GetSurfaces, GetSurfaceTags or
 * GetSurfaceSections is called. Tags with no match are left out of the results. The Set methods
 * add each support, wale, wall element, footing and building tag at most once, and the query
 * methods match tags exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    public class StageDx : IUniqueKey
    {
        public static DeepExRefTypeDatabase dbRef;
        public string Tag, Name;

        public string Index;

        public List<string> SurfaceStateTags = new List<string>();
        public List<string> SurfaceSectionStateTags = new List<string>();
        public List<string> ActiveSupports = new List<string>();
        public List<string> ActiveWales = new List<string>();
        public List<string> ActiveWallElements = new List<string>();
        public List<string> ActiveFootings = new List<string>();
        public List<string> ActiveBuildings = new List<string>();


        public void AddSurface(SurfaceDx newSurface)
        {
            SurfaceStateTags.Add(newSurface.Tag);
        }

        /// <summary>
        /// Replaces the list rather than clearing it, so code still holding the old list keeps its
        /// contents; section tags are not affected.
        /// </summary>
        public void ClearSurfaces()
        {
            SurfaceStateTags = new List<string>();
        }

        public void AddSurfaceSection(SurfaceSectionDx newSurface)
        {
            SurfaceSectionStateTags.Add(newSurface.Tag);
        }


        /// <summary>
        /// Stored order is kept; a tag that dbRef cannot resolve is skipped, so the result can be
        /// shorter than SurfaceStateTags.
        /// </summary>
        public List<SurfaceDx> GetSurfaces()
        {
            List<SurfaceDx> list = new List<SurfaceDx>();
            foreach (string tag in SurfaceStateTags)
            {
                SurfaceDx surf = dbRef.GetSurfaceByTag(tag);
                if (surf != null)
                {
                    list.Add(surf);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the tags that still resolve in dbRef, which can be fewer than the stored tags.
        /// </summary>
        public List<string> GetSurfaceTags()
        {
            List<string> list = new List<string>();
            foreach (string tag in SurfaceStateTags)
            {
                SurfaceDx surf = dbRef.GetSurfaceByTag(tag);
                if (surf != null)
                {
                    list.Add(surf.Tag);
                }
            }
            return list;
        }
        public List<SurfaceSectionDx> GetSurfaceSections()
        {
            List<SurfaceSectionDx> list = new List<SurfaceSectionDx>();
            foreach (string tag in SurfaceSectionStateTags)
            {
                SurfaceSectionDx surf = dbRef.GetSurfaceSectionByTag(tag);
                if (surf != null)
                {
                    list.Add(surf);
                }
            }
            return list;
        }

        /// <summary>
        /// The Contains check keeps the list free of repeats; both this and the query below scan
        /// the list from the start.
        /// </summary>
        public void SetSupportActive(string tag)
        {
            if (!ActiveSupports.Contains(tag))
                ActiveSupports.Add(tag);
        }

        /// <summary>
        /// True only for an exact, case-sensitive match of a tag that was set earlier.
        /// </summary>
        public bool isSupportActiveInStage(string tag)
        {
            if (ActiveSupports.Contains(tag))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public void SetWaleActive(string tag)
        {
            if (!ActiveWales.Contains(tag))
                ActiveWales.Add(tag);
        }

        public bool isWaleActiveInStage(string tag)
        {
            if (ActiveWales.Contains(tag))
            {
                return true;
            }
            else
            {
                return false;
            }

        }



        public void SetFootingActive(string tag)
        {
            if (!ActiveFootings.Contains(tag))
                ActiveFootings.Add(tag);
        }

        public bool isFootingActiveInStage(string tag)
        {
            if (ActiveFootings.Contains(tag))
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        public void SetBuildingActive(string tag)
        {
            if (!ActiveBuildings.Contains(tag))
                ActiveBuildings.Add(tag);
        }

        public bool isbuildingActiveInStage(string tag)
        {
            if (ActiveBuildings.Contains(tag))
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        public void SetWallElementActive(string tag)
        {
            if (!ActiveWallElements.Contains(tag))
                ActiveWallElements.Add(tag);
        }

        public bool isWallElementActiveInStage(string tag)
        {
            if (ActiveWallElements.Contains(tag))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// IUniqueKey accessors over the public Tag and Name fields.
        /// </summary>
        public string getTag()
        {
            return Tag;
        }

        public void setTag(string newKey)
        {
            Tag = newKey;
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


}
