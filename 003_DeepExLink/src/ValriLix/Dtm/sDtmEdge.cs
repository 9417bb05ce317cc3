using System.Collections.Generic;
using ValriLix.Entities;
namespace ValriLix.Dtm
{
    /// <summary>
    /// An edge with up to two adjacent triangle indices. A value of -1 marks an empty slot.
    /// </summary>
    public class sDtmEdge
    {
        public int v0, v1;
        private int[] trig = { -1, -1 }; //triangle index in trig list, only two allowed, an edge should never has freee 2 free sides, except boundary lines
        public bool tagged = true;
        public bool isAffected = false;
        public bool isSatisfied = false;
        public sDtmEdge(int vv0, int vv1)
        {
            this.v0 = vv0;
            this.v1 = vv1;
        }
        public sLine GetEdgeLine(Dictionary<int,sDtmVertexL> terrainPoints)
        {
            if (v0 < 0 || v1 < 0) return null;
            sLine l = new sLine( terrainPoints[v0], terrainPoints[v1] );
            return l;
        }
        public bool HasFreeSide()
        {
            if (trig[0] == -1 || trig[1] == -1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false when the triangle is already linked or both slots are full. Otherwise the
        /// index goes in the first empty slot.
        /// </summary>
        public bool addToTriangle(int index)
        {
            if (this.trig[0] == index || this.trig[1] == index)
            {
                // Triangle is already associated with this edge, return false
                return false;
            }

            // Check if this edge already has two triangles (no more free sides)
            if (this.trig[0] > -1 && this.trig[1] > -1)
            {
                return false; // Edge is already full
            }

            // Assign the triangle index to the free trig slot
            if (this.trig[0] > -1)
            {
                this.trig[1] = index;
            }
            else
            {
                this.trig[0] = index;
            }

            // The triangle was successfully added to this edge
            return true;
        }

        public edgeKey getKey()
        {
            var key = new edgeKey(v0, v1);
            return key;
        }

        /// <summary>
        /// Removing from slot 0 moves slot 1 down, so any remaining neighbour always sits in slot
        /// 0.
        /// </summary>
        public bool removeFromTriangle(int index)
        {
            if (this.trig[0] == index)
            {
                this.trig[0] = this.trig[1];
                this.trig[1] = -1; // Clear the second slot
                return true; // Triangle removed
            }
            else if (this.trig[1] == index)
            {
                this.trig[1] = -1; // Clear the second slot
                return true; // Triangle removed
            }

            // Triangle not found, return false
            return false;
        }
        /// <summary>
        /// Indices 0 and 1 are valid, and 2 or more give -1. A negative index throws.
        /// </summary>
        public int GetTriangleIndex(int index)
        {
            if (index < 2)
            {
                return this.trig[index];
            }
            else
            {
                return -1; // Invalid index
            }
        }
    }
}
