/*
 * Keeps an ordered, tag-keyed list of wall segments for one perimeter. Most lookups, adds and
 * removals go through the segmentListManager instance over WallSegments. Index lookup is a plain
 * range check, and tag-to-index uses the static ListManager helper. UpdateSegment merges an
 * incoming segment into the existing one with the same tag, or appends it when allowed.
 * GetBounds3D reads each segment's position and depth to build a box.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    public class WallPerimeterDx : IUniqueKey
    {
        public List<WallSegmentDx> WallSegments = new List<WallSegmentDx>();
        public string Tag;
        public string Name;
        public ListManager segmentListManager = new ListManager();//indica se e stata iniziallizzata o meno la rubrica

        /// <summary>
        /// Out-of-range indexes such as -1 or Count return null instead of throwing.
        /// </summary>
        public WallSegmentDx GetWallSegmentByIndex(int index)
        {
            if (0 <= index && index < WallSegments.Count)
            {
                return WallSegments[index];
            }
            else
            {
                return null;
            }
        }

        public WallSegmentDx GetWallSegmentByTag(string tag)
        {
            return (WallSegmentDx)segmentListManager.GetItemByTag(WallSegments, tag);
        }

        public WallSegmentDx GetWallPerimeterByIndex(int index)
        {
            return (WallSegmentDx)segmentListManager.GetItemByIndex(WallSegments, index);
        }

        public int GetWallPerimeterIndexByTag(string tag)
        {
            return ListManager.GetTagIndex(WallSegments, tag);
        }

        public void AddSegment(WallSegmentDx ws)
        {
            segmentListManager.AddItem(WallSegments, ws);
        }

        /// <summary>
        /// Returns false for a null segment, or for an unknown tag when addIfMissing is false;
        /// otherwise returns true.
        /// </summary>
        public bool UpdateSegment(WallSegmentDx ws, bool addIfMissing)
        {
            if(ws == null)
            {
                return false;
            }
            WallSegmentDx existingSeg = (WallSegmentDx)segmentListManager.GetItemByTag(WallSegments, ws.Tag);
            if(existingSeg == null)
            {
                if (addIfMissing)
                {
                    segmentListManager.AddItem(WallSegments, ws);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Keeps this segment's tag, name, items and brace lines, and copies transform,
                // dimensions, node tags and positioning from ws.
                existingSeg.UpdatePropertiesFrom(ws, true, true, false);
                return true;
            }
        }

        public bool RemoveSegmentByTag(string tag)
        {
            return segmentListManager.RemoveItemByTag(WallSegments, tag);
        }

        public int RemoveSegmentsByList(List<string> lst, bool KeepOnlyItemsInList)
        {
            return segmentListManager.RemoveItemsByList(WallSegments, lst, KeepOnlyItemsInList);
        }

        /// <summary>
        /// In x and y the box spans segment start positions only; in z each segment reaches from
        /// its Position.z down by Dimension.z. With no segments both corners stay as new Vertex()
        /// made them.
        /// </summary>
        public Vertex[] GetBounds3D()
        {
            Vertex minV = new Vertex();
            Vertex maxV = new Vertex();

            if (WallSegments.Count > 0)
            {
                // Seeding from the first segment keeps the origin out of the box; a lone segment
                // at z 5 with depth 10 gives min z -5 and max z 5.
                minV = WallSegments[0].Transform.Position.Clone();
                maxV = WallSegments[0].Transform.Position.Clone();
                minV.z -= WallSegments[0].Dimension.z;

                foreach (WallSegmentDx ws in WallSegments)
                {
                    //set the min value
                    if (ws.Transform.Position.x < minV.x) minV.x = ws.Transform.Position.x;
                    if (ws.Transform.Position.y < minV.y) minV.y = ws.Transform.Position.y;
                    if ((ws.Transform.Position.z - ws.Dimension.z) < minV.z) minV.z = ws.Transform.Position.z - ws.Dimension.z;

                    //set the max value
                    if (ws.Transform.Position.x > maxV.x) maxV.x = ws.Transform.Position.x;
                    if (ws.Transform.Position.y > maxV.y) maxV.y = ws.Transform.Position.y;
                    if (ws.Transform.Position.z  > maxV.z) maxV.z = ws.Transform.Position.z;
                }
            }


            return new Vertex[] { minV, maxV }; 
        }

        public string getTag()
        {
            return Tag;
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
    }
}
