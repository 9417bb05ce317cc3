/*
 * Keeps tunnel lines in a network; each line is a sequence of nodes that carry extracted
 * cross-sections with one outer and several inner perimeters. The network looks lines up by tag
 * with a linear scan and rejects duplicate tags on add. It can take a position reference from the
 * first node of the first line. The per-line helpers assume every node holds the same sections and
 * inner-perimeter counts as the first node, and they regroup perimeters across nodes by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    public class TunnelNetworkDx : IUniqueKey
    {
        public string Tag;    //Unique key for the reference
        public string Name;   //Name for the reference to use it in the UI if desired
        public string Description; //Free description for the reference

        public int TYPE; //0 = Default

        public bool useLocalCoordinates = false;

        /// <summary>
        /// Never switched to dictionary mode here, so tag lookups scan TunnelLines in order and
        /// return the first match.
        /// </summary>
        private ListManager listManager = new ListManager();

        public List<TunnelLineDx> TunnelLines = new List<TunnelLineDx>();
        public Vertex PositionReference;

        public KeyManager keyManager = null;
        /// <summary>
        /// Returns null for an index at or past the end; this lookup is by position, unlike the tag
        /// search below.
        /// </summary>
        public TunnelLineDx GetUtilityLineByIndex(int index)
        {
            if (index < this.TunnelLines.Count)
            {
                return this.TunnelLines[index];
            }
            return null;
        }

        public TunnelLineDx GetTunnelLineByTag(string tag)
        {
            return (TunnelLineDx)listManager.GetItemByTag<TunnelLineDx>(this.TunnelLines, tag);
        }

        /// <summary>
        /// Throws DuplicateDefinitionException when a line with the same tag is already present,
        /// and leaves the list unchanged.
        /// </summary>
        public void AddTunnelLine(TunnelLineDx ul)
        {
            if (GetTunnelLineByTag(ul.Tag) == null)
            {
                this.TunnelLines.Add(ul);
            }
            else
            {
                DeepExProject.DuplicateDefinitionException e = new DeepExProject.DuplicateDefinitionException("Duplicate Tunnel Line Definition");
                throw e;
            }
        }

        /// <summary>
        /// Clones the position so later moves of that node do not shift the reference. With no
        /// lines, or an empty first line, it returns null and leaves any earlier reference
        /// untouched.
        /// </summary>
        public Vertex SetPositionReference()
        {
            if (TunnelLines.Count > 0)
            {
                if (TunnelLines[0].tunnelNodes.Count > 0)
                {
                    this.PositionReference = TunnelLines[0].tunnelNodes[0].Position.Clone();
                    return this.PositionReference;
                }
            }

            return null;
        }

        public string getTag()
        {
            return this.Tag;
        }

        public void setTag(string newKey)
        {
            this.Tag = newKey;
        }

        public string getName()
        {
            return this.Name;
        }

        public void setName(string newName)
        {
            this.Name = newName;
        }

        public string getDescription()
        {
            return this.Description;
        }

        public void setDescription(string newDes)
        {
            this.Description = newDes;
        }

    }

    public class TunnelLineDx : DeepExEntity
    {
        public List<TunnelNodeDx> tunnelNodes = new List<TunnelNodeDx>();

        /// <summary>
        /// Returns -1 for a line with no nodes; otherwise it returns the section count of the first
        /// node only.
        /// </summary>
        public int GetSectionCount()
        {
            if(tunnelNodes.Count == 0)
            {
                return -1;
            }
            return tunnelNodes[0].extractedSectionList.Count();
        }

        public int GetInnerPerimetersCount(int sectionIndex)
        {
            if (tunnelNodes.Count == 0)
            {
                return -1;
            }
            return tunnelNodes[0].extractedSectionList[sectionIndex].InnerPerimeters.Count();
        }

        /// <summary>
        /// The outer perimeter comes first, then the inner ones in stored order; the same polyline
        /// objects are returned, not copies.
        /// </summary>
        public List<Polyline3D> GetAllPerimetersAsList(int nodeIndex, int sectionIndex)
        {
            var res = new List<Polyline3D>();
            res.Add(tunnelNodes[nodeIndex].extractedSectionList[sectionIndex].OuterPerimeter);
            foreach(var item in tunnelNodes[nodeIndex].extractedSectionList[sectionIndex].InnerPerimeters)
            {
                res.Add(item);
            }
            return res;
        }

        //Collect the extracted sections per perimeter
        public List<List<Polyline3D>> GetAllPerimetersForAllNodesAsList(int sectionIndex)
        {
            // Transposes node-major data into perimeter-major lists: with 3 nodes and 2 inner
            // perimeters, the result is 3 lists of 3 polylines, with the outer list first. With no
            // nodes the inner count is -1, so only one empty list is returned.
            var res = new List<List<Polyline3D>>();
            var outerPerimeters = new List<Polyline3D>();
            //First collect all outer perimeters on all nodes
            for(int i=0; i< this.tunnelNodes.Count; i++)
            {
                outerPerimeters.Add(tunnelNodes[i].extractedSectionList[sectionIndex].OuterPerimeter);
            }
            res.Add(outerPerimeters);

            //Then for each inner perimeter collect it at the specific index across all nodes
            for(int i = 0; i < GetInnerPerimetersCount(sectionIndex); i++)
            {
                var innerPerimeters = new List<Polyline3D>();
                for (int j = 0; j < this.tunnelNodes.Count; j++)
                {
                    innerPerimeters.Add(tunnelNodes[j].extractedSectionList[sectionIndex].InnerPerimeters[i]);
                }
                res.Add(innerPerimeters);
            }
            return res;
        }
    }

    public class TunnelNodeDx
    {
        public List<TunnelExtractedSection> extractedSectionList = new List<TunnelExtractedSection>();
        public Vertex Position = Vertex.Zero();

        public TunnelExtractedSection GetFirstSection()
        {
            if(this.extractedSectionList.Count > 0)
            {
                return this.extractedSectionList[0];
            }
            return null;
        }
    }

    public class TunnelExtractedSection
    {
        public Polyline3D OuterPerimeter;
        public List<Polyline3D> InnerPerimeters = new List<Polyline3D>();
    }
}
